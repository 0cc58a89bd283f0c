/*
 * Result shape carrying a success flag and a message text.
 */
using pelteRa.Interfaces;
using pelteRa.Models;

namespace pelteRa.ApiModels
{
    public class DriveStatusApiModel 
    {
        public string Message { get; set; }
        public bool Status { get; set; }      
    }
}
