/*
 * Serializable record for one online content item: its type, title, subject, description, key and
 * URL, with a view count, a last-modification time and an ETag string.
 */
using System;

namespace pelteRa.Models
{
    [Serializable]
    public class OnlineContent
    {
        #region Public Properties

        public ContentTypeEnum ContentType { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// can be used to track update
        /// </summary>
        public string ETag { get; set; }

        public int Id { get; set; }
        public string Key { get; set; }
        public DateTime LastModification { get; set; }

        public string Subject { get; set; }

        public string Title { get; set; }
        public string Url { get; set; }

        public int ViewCount { get; set; }

        #endregion Public Properties
    }
}
