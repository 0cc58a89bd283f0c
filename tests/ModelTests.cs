/*
 * Checks model behaviour with in-memory objects only: the totals of a balance sheet, the date
 * range of a financial year, deep copying of a course tree and two string extensions. Each fact
 * builds its objects, calls the member and asserts exact values, including empty and null cases.
 */
using pelteRa;
using pelteRa.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using telroZo;
using Xunit;

namespace pelteRa.Tests
{
    public class ModelTests
    {
        [Fact]
        public void BalanceSheet_SumsHeadedListsAndTreatsMissingAsZero()
        {
            // Received is 100 + 50 from Rooms plus 0 from the empty Bar list, so 150. Expenses are
            // 200, and the net is 150 − 200 = −50.
            var sheet = new BalanceSheet
            {
                ReceivedList = new Dictionary<string, List<BalanceSheetItem>>
                {
                    { "Rooms", new List<BalanceSheetItem> { new BalanceSheetItem { Amount = 100 }, new BalanceSheetItem { Amount = 50 } } },
                    { "Bar", new List<BalanceSheetItem>() }
                },
                ExpensesList = new Dictionary<string, List<BalanceSheetItem>>
                {
                    { "Staff", new List<BalanceSheetItem> { new BalanceSheetItem { Amount = 200 } } }
                }
            };
            Assert.Equal(150d, sheet.TotalReceived);
            Assert.Equal(200d, sheet.TotalExpenses);
            Assert.Equal(-50d, sheet.NetProfitLoss);

            // ReceivedList is left unset and ExpensesList is empty, yet every total must come out
            // 0 rather than throw.
            var empty = new BalanceSheet { ExpensesList = new Dictionary<string, List<BalanceSheetItem>>() };
            Assert.Equal(0d, empty.TotalExpenses);
            Assert.Equal(0d, empty.TotalReceived);
            Assert.Equal(0d, empty.NetProfitLoss);
        }

        [Fact]
        public void FinancialYear_RunsAprilToMarchWithLeapDuration()
        {
            // 1 April 2023 to 31 March 2024 23:59:59 spans 365 days plus that time, because 29
            // February 2024 falls inside. The 2024 year has no leap day and gives 364.
            var year = new FinancialYearStruct(2023, 5);
            Assert.Equal(new DateTime(2023, 4, 1), year.FromYear);
            Assert.Equal(new DateTime(2024, 3, 31, 23, 59, 59), year.ToYear);
            Assert.Equal(new TimeSpan(365, 23, 59, 59), year.Duration);
            Assert.Equal(new TimeSpan(364, 23, 59, 59), new FinancialYearStruct(2024, 6).Duration);
        }

        [Fact]
        public void CourseClone_IsDeepCopy()
        {
            var topic = new Topic { Title = "Algebra", Quizes = { 3 } };
            topic.Sessions.Add(new Session { Title = "Lesson 1" });
            // OnlineContents is null on the source, but the clone must hold an empty collection.
            // The watermark joins student name and contact number with @.
            var course = new Course { Title = "Maths", StudentName = "Asha", StudentContactNumber = "9876", OnlineContents = null };
            course.Subjects.Add(new Subject { Title = "Numbers", Topics = { topic }, Quizes = { 1 } });
            course.Quizes.Add(9);
            course.applications.Add(new KnownApplicationType { ApplicationName = "calc" });

            Course clone = course.Clone();
            Assert.Equal("Asha@9876", clone.WatermarkText);
            Assert.Empty(clone.OnlineContents);
            // Each change below hits a different level of the clone, and the asserts after it show
            // that none reaches the original, so every nested list is copied rather than shared.
            clone.Subjects[0].Topics[0].Sessions[0].Title = "changed";
            clone.Subjects[0].Topics[0].Sessions.Add(new Session());
            clone.Subjects[0].Topics[0].Quizes.Add(4);
            clone.Subjects[0].Quizes.Add(2);
            clone.Subjects.Add(new Subject());
            clone.Quizes.Add(10);
            clone.applications.Clear();

            Assert.Equal("Lesson 1", course.Subjects.Single().Topics.Single().Sessions.Single().Title);
            Assert.Equal(new[] { 3 }, course.Subjects[0].Topics[0].Quizes);
            Assert.Equal(new[] { 1 }, course.Subjects[0].Quizes);
            Assert.Equal(new[] { 9 }, course.Quizes);
            Assert.Single(course.applications);
            Assert.Equal("Numbers", clone.Subjects[0].Title);
        }

        [Fact]
        public void StringExtensions_TreatNAAndCountWords()
        {
            // Null, whitespace, NA in any letter case and the single digit 0 all count as empty;
            // 00 does not.
            Assert.True(((string)null).IsNullOrWhiteSpaceOrNA());
            Assert.True(" ".IsNullOrWhiteSpaceOrNA());
            Assert.True("nA".IsNullOrWhiteSpaceOrNA());
            Assert.True("0".IsNullOrWhiteSpaceOrNA());
            Assert.False("00".IsNullOrWhiteSpaceOrNA());
            Assert.Equal(2, "Hi. Ok?".WordCount());
            // The double space adds no empty word, and the punctuation after Hi and Ok does not
            // split them any further.
            Assert.Equal(3, "one  two three".WordCount());
        }
    }
}
