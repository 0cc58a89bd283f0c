/*
 * Serializable course content tree. A Subject holds Topics, a Topic holds Sessions, and Subject
 * and Topic also keep lists of quiz ids through IQuizes. Each Clone builds an independent copy
 * down the tree: Subject.Clone calls Topic.Clone, and Topic.Clone calls Session.Clone, while quiz
 * ids are copied by value into the fresh lists the constructors create. The constructors give
 * Topic and Session an Order of int.MaxValue and Session a UTC AddedOn; a Subject's Order defaults
 * to 0.
 */
using pelteRa.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace pelteRa.Models
{
    /// <summary>
    /// Hierarchy
    /// subjects -> Topics -> Contents (Session)
    /// contribute sections does not follow this rule
    /// they follow general hierarchy items
    /// Videos -> Quiz
    /// </summary>
    [Serializable]
    public class Session
    {
        #region Public Constructors

        /// <summary>
        /// Order starts at int.MaxValue, above any normally assigned order, and AddedOn is the UTC
        /// creation time; Clone overwrites both with the source's values.
        /// </summary>
        public Session()
        {
            Order = int.MaxValue;
            AddedOn = DateTime.UtcNow;
        }

        #endregion Public Constructors

        /// <summary>
        /// Copies all eleven properties; each is a value type or an immutable string, so the copy
        /// shares nothing mutable with the source.
        /// </summary>
        public Session Clone()
        {
            return new Session
            {
                Id = this.Id,
                AddedOn = this.AddedOn,
                ContentID = this.ContentID,
                ContentType = this.ContentType,
                Description = this.Description,
                ImageBase64 = this.ImageBase64,
                Order = this.Order,
                Title = this.Title,
                ContentPlayedCount = this.ContentPlayedCount,
                videoTotalDuration = this.videoTotalDuration,
                ContentChecksum = this.ContentChecksum
            };
        }

        #region Public Properties
        public DateTime AddedOn { get; set; }

        public string ContentChecksum { get; set; }        

        public string ContentID { get; set; }
        
        public int ContentPlayedCount { get; set; }

        public ContentTypeEnum ContentType { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }

        public string ImageBase64 { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }

        public int videoTotalDuration { get; set; }

        #endregion Public Properties
    }

    /// <summary>
    /// Hierarchy
    /// subjects -> Topics -> Contents (Session)
    /// contribute sections does not follow this rule
    /// they follow general hierarchy items
    /// Videos -> Quiz
    /// </summary>
    [Serializable]
    public class Subject : IQuizes
    {
        #region Public Constructors

        /// <summary>
        /// Both lists start empty rather than null. Clone depends on this, since it reads
        /// this.Topics and this.Quizes and adds to the new object's Quizes.
        /// </summary>
        public Subject()
        {
            Topics = new List<Topic>();
            Quizes = new List<int>();
        }

        #endregion Public Constructors

        /// <summary>
        /// Deep copy: each Topic is cloned, and quiz ids are added to the list the constructor
        /// made, because the initializer does not set Quizes. Changing the copy's tree leaves the
        /// source untouched.
        /// </summary>
        public Subject Clone()
        {
            var retValue = new Subject
            {
                AddedOn = this.AddedOn,
                Description = this.Description,
                ImageBase64 = this.ImageBase64,
                Order = this.Order,
                Topics = new List<Topic>(),
                Title = this.Title,
            };
            foreach (var topic in this.Topics)
            {
                retValue.Topics.Add(topic.Clone());
            }
            foreach (var quiz in this.Quizes)
            {
                retValue.Quizes.Add(quiz);
            }
            return retValue;
        }

        #region Public Properties
        public DateTime AddedOn { get; set; }
        public string Description { get; set; }
        public string ImageBase64 { get; set; }
        public int Order { get; set; }
        public List<int> Quizes { get; set; }
        public string Title { get; set; }
        public IList<Topic> Topics { get; set; }

        #endregion Public Properties
    }

    /// <summary>
    /// Hierarchy
    /// subjects -> Topics -> Contents (Session)
    /// contribute sections does not follow this rule
    /// they follow general hierarchy items
    /// Videos -> Quiz
    /// </summary>
    [Serializable]
    public class Topic : IQuizes
    {
        #region Public Constructors

        public Topic()
        {
            Sessions = new List<Session>();
            Order = int.MaxValue;
            Quizes = new List<int>();
        }
        #endregion Public Constructors

        /// <summary>
        /// Mirrors Subject.Clone one level down: each Session is cloned, and quiz ids go into the
        /// constructor-made Quizes list.
        /// </summary>
        public Topic Clone()
        {
            var retValue = new Topic
            {
                AddedOn = this.AddedOn,
                Description = this.Description,
                Order = this.Order,
                Sessions = new List<Session>(),
                Title = this.Title
            };
            foreach (var session in this.Sessions)
            {
                retValue.Sessions.Add(session.Clone());
            }
            foreach (var quiz in this.Quizes)
            {
                retValue.Quizes.Add(quiz);
            }
            return retValue;
        }

        #region Public Properties
        public DateTime AddedOn { get; set; }

        public string Description { get; set; }
        public int Order { get; set; }
        public List<int> Quizes { get; set; }
        public IList<Session> Sessions { get; set; }
        public string Title { get; set; }

        #endregion Public Properties
    }
}
