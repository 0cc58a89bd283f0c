/*
 * Serializable course record holding student, customer and activation details, app permissions,
 * subjects, online content, application rules and quiz numbers. The constructor leaves every
 * collection empty rather than null, and Clone builds a copy whose lists are new, deep-copying
 * subjects while sharing application and online-content objects with the source.
 */
using pelteRa.Interfaces;
using System;
using System.Collections.Generic;

namespace pelteRa.Models
{
    [Serializable]
    public class Course : IQuizes
    {
        public long ActivationDate { get; set; }
        public bool AllowAndoridApp { get; set; }
        public bool AllowWindowApp { get; set; }
        public IList<KnownApplicationType> applications { get; set; }
        public string CustomerID { get; set; }
        public string CustomerIDAndroid { get; set; }
        public string Description { get; set; }
        public string OfflineSchoolName { get; set; }
        public string OfflineActivationKey { get; set; }
        public string IsOnline { get; set; }
        public int? ExpireDays { get; set; }
        public string ImageBase64 { get; set; }
        public IList<OnlineContent> OnlineContents { get; set; }
        public string PenDriveID { get; set; }
        public List<int> Quizes { get; set; }
        public string SecondCustomerID { get; set; }
        public string StudentContactNumber { get; set; }
        public string StudentName { get; set; }
        public IList<Subject> Subjects { get; set; }
        public string Title { get; set; }
        public string WatermarkText
        {
            get
            {
                return StudentName + "@" + StudentContactNumber;
            }
        }

        /// <summary>
        /// Title, Description and ImageBase64 start as empty strings while the other strings stay
        /// null; the four lists start empty so callers and Clone can iterate without null checks.
        /// </summary>
        public Course()
        {
            this.Title = "";
            this.Description = "";
            this.ImageBase64 = "";


            this.Subjects = new List<Subject>();
            this.Quizes = new List<int>();
            this.applications = new List<KnownApplicationType>();
            this.OnlineContents=new List<OnlineContent>();
        }


        /// <summary>
        /// Every scalar property is copied by value, and each list in the clone is a new list, so
        /// adding to or removing from the clone's lists leaves the source unchanged.
        /// </summary>
        public Course Clone()
        {

            // The parameterless constructor runs before the initializer, so Quizes is already a
            // fresh empty list here; only the other three lists are replaced explicitly.
            Course clone = new Course()
            {
                Subjects = new List<Subject>(),
                applications=new List<KnownApplicationType>(),
                OnlineContents= new List<OnlineContent>(),

                Description = this.Description,
                ImageBase64 = this.ImageBase64,
                PenDriveID = this.PenDriveID,
                Title = this.Title,
                CustomerID = this.CustomerID,
                SecondCustomerID = this.SecondCustomerID,
                ExpireDays = this.ExpireDays,
                StudentName = this.StudentName,


                IsOnline = this.IsOnline,

                OfflineActivationKey=this.OfflineActivationKey,
                OfflineSchoolName=this.OfflineSchoolName,
                StudentContactNumber = this.StudentContactNumber,
                ActivationDate = this.ActivationDate,
                AllowAndoridApp=this.AllowAndoridApp,
                AllowWindowApp=this.AllowWindowApp,
                CustomerIDAndroid = this.CustomerIDAndroid
            };

            // Each subject goes through Subject.Clone, so edits to the clone's subjects don't
            // reach the source's subject objects.
            foreach (var item in this.Subjects)
            {
                clone.Subjects.Add(item.Clone());
            }

            // Only references are copied, so source and clone share the same KnownApplicationType
            // instances.
            foreach(var appType in this.applications)
            {
                clone.applications.Add(appType);
            }

            // A null OnlineContents is replaced with an empty list on the source itself before
            // copying, so the loop below doesn't throw; Subjects, applications and Quizes get no
            // such guard and must be non-null.
            if (OnlineContents == null)
            {
                OnlineContents = new List<OnlineContent>();
            }
            // Shallow copy: both courses hold the same OnlineContent objects.
            foreach (var item in OnlineContents)
            {
                clone.OnlineContents.Add(item);
            }

            // Integers copy by value, so the quiz lists are fully independent.
            foreach (var item in this.Quizes)
            {
                clone.Quizes.Add(item);
            }

            return clone;
        }
    }
}
