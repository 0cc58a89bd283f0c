/*
 * Serializable model pairing an application name with its exempted or blacklisted type; Course
 * keeps a list of these.
 */
using pelteRa.ApiModels;
using System;

namespace pelteRa.Models
{
    [Serializable]
    public class KnownApplicationType
    {
        public string ApplicationName { get; set; }
        public Enums.ApplicationTypeEnum applicationType { get; set; }
    }
}
