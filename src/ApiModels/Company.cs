/*
 * Serializable data holder describing a client company: storage bucket and key names, branding
 * colors kept as ints, a logo both as a URL and as a System.Drawing Image, contact details, the
 * login session, a status flag with its message, subscribed modules and themes. It has no
 * behaviour; callers fill and read the properties directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace pelteRa.ApiModels
{
    [Serializable]
    public class Company
    {
        public string Amazon_AccessKeyName { get; set; }
        public string Amazon_BucketName { get; set; }
        public string Amazon_SecretKeyName { get; set; }
        public int brandBackColor { get; set; }
        public int brandForeColor { get; set; }
        public string brandLogoURL { get; set; }
        public string brandName { get; set; }
        public string city { get; set; }
        public Enums.ClientColorTheme ColorThemes { get; set; }
        public Image companyLogo { get; set; }
        public string contactNumber { get; set; }
        public LoginStruct Login { get; set; }
        public string message { get; set; }
        public string name { get; set; }
        public bool status { get; set; }
        public IEnumerable<Enums.EduDriveModuleEnum> SubscribedModules { get; set; }
        public Enums.ClientTheme Themes { get; set; }
        /// <summary>
        /// Integer limit per feature, keyed by EduDriveFeatureEnum; a feature absent from the
        /// dictionary has no entry rather than a zero.
        /// </summary>
        public IDictionary<Enums.EduDriveFeatureEnum, int> UsageLimits { get; set; }
    }
}
