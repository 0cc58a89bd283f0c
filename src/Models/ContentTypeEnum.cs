/*
 * Serializable content kinds with fixed values 0 to 3, None being the default.
 */
using System;

namespace pelteRa.Models
{
    [Serializable]
    public enum ContentTypeEnum
    {
        None = 0,
        Video = 1,
        Pdf = 2,
        Ppt = 3
    }  
    
}
