/*
 * API-side counterpart of KnownApplicationType with the same two properties.
 */
namespace pelteRa.ApiModels
{
    public class KnownApplicationApiModel
    {
        public string ApplicationName { get; set; }
        public Enums.ApplicationTypeEnum applicationType { get; set; }
    }
}
