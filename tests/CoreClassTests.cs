/*
 * Exercises the static helpers of CoreClass through xUnit facts: image conversion from Base64 and
 * to and from bytes, XML round trips of nested course and company models, zipping a file on disk
 * and unzipping it back, and size and number formatting. Each fact builds its input in memory or
 * in a temporary file. It checks the normal result and also what the helper returns on null,
 * missing or malformed input.
 */
using pelteRa;
using pelteRa.ApiModels;
using pelteRa.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace pelteRa.Tests
{
    public class CoreClassTests
    {
        [Fact]
        public void Base64ToImage_DecodesPngAndFallsBackToPlaceholder()
        {
            var ms = new MemoryStream();
            // A 3 by 2 bitmap saved as PNG gives real image bytes to encode, so the decoded image
            // can be checked by its size alone.
            new Bitmap(3, 2).Save(ms, ImageFormat.Png);
            Assert.Equal(new Size(3, 2), CoreClass.Base64ToImage(Convert.ToBase64String(ms.ToArray())).Size);

            // A blank string and a string with characters outside the Base64 alphabet both come
            // back as the same 64 by 64 placeholder, not null and not an exception.
            var placeholder = CoreClass.Base64ToImage(" ");
            Assert.Equal(new Size(64, 64), placeholder.Size);
            Assert.Equal(placeholder.Size, CoreClass.Base64ToImage("not base64!").Size);
        }

        [Fact]
        public void ImageToByteArray_RoundTripsAsGif()
        {
            // The bytes are written as GIF, so the first three bytes hold the ASCII signature
            // checked below. A null image or a null array yields null in both directions.
            byte[] bytes = CoreClass.imageToByteArray(new Bitmap(5, 4));
            Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(bytes, 0, 3));
            Assert.Equal(new Size(5, 4), CoreClass.byteArrayToImage(bytes).Size);
            Assert.Null(CoreClass.imageToByteArray(null));
            Assert.Null(CoreClass.byteArrayToImage(null));
        }

        [Fact]
        public void SerializeToXml_RoundTripsCourseAndCompany()
        {
            // The course nests subjects, topics and sessions, with an enum field and lists of quiz
            // numbers, so one round trip covers nested lists, enums and value lists together.
            var course = new Course { Title = "Maths", StudentName = "Asha" };
            var topic = new Topic { Title = "Algebra" };
            topic.Sessions.Add(new Session { Title = "Lesson 1", ContentType = ContentTypeEnum.Video });
            course.Subjects.Add(new Subject { Title = "Numbers", Topics = { topic } });
            course.Quizes.Add(7);

            var back = (Course)CoreClass.DeserializeXml(CoreClass.SerializeToXml(course), typeof(Course));
            Assert.Equal("Maths", back.Title);
            Assert.Equal(new[] { 7 }, back.Quizes);
            Session session = back.Subjects.Single().Topics.Single().Sessions.Single();
            Assert.Equal("Lesson 1", session.Title);
            Assert.Equal(ContentTypeEnum.Video, session.ContentType);

            // The company adds a nested struct, an int list, an enum list and a dictionary keyed
            // by an enum; the entry BurnDrive to 3 must survive, so dictionaries have to serialize
            // as well.
            var company = new Company
            {
                name = "Acme",
                Login = new LoginStruct { UserName = "asha", isActive = true, accessableForms = new List<int> { 1, 2 } },
                SubscribedModules = new List<Enums.EduDriveModuleEnum> { Enums.EduDriveModuleEnum.Mock },
                UsageLimits = new Dictionary<Enums.EduDriveFeatureEnum, int> { { Enums.EduDriveFeatureEnum.BurnDrive, 3 } }
            };
            var copy = (Company)CoreClass.DeserializeXml(CoreClass.SerializeToXml(company), typeof(Company));
            Assert.Equal("Acme", copy.name);
            Assert.Equal("asha", copy.Login.UserName);
            Assert.True(copy.Login.isActive);
            Assert.Equal(new[] { 1, 2 }, copy.Login.accessableForms);
            Assert.Equal(new[] { Enums.EduDriveModuleEnum.Mock }, copy.SubscribedModules);
            Assert.Equal(3, copy.UsageLimits[Enums.EduDriveFeatureEnum.BurnDrive]);
        }

        [Fact]
        public void GetCompressedData_ZipsFileAndUnzipsBack()
        {
            string file = Path.GetTempFileName();
            // 5000 repeated letters plus three more give 5003 highly repetitive bytes, which is
            // why the zipped array must come out shorter than the input.
            byte[] content = System.Text.Encoding.UTF8.GetBytes(new string('a', 5000) + "end");
            File.WriteAllBytes(file, content);
            try
            {
                Assert.Equal(content, CoreClass.ReadFile(file));
                byte[] zipped = CoreClass.GetCompressedData(file);
                // Zip archives begin with the two letters PK, so this checks that the output is a
                // zip archive.
                Assert.Equal("PK", System.Text.Encoding.ASCII.GetString(zipped, 0, 2));
                Assert.True(zipped.Length < content.Length);
                Assert.Equal(content, CoreClass.GetUncompressedData(zipped));
            }
            finally
            {
                // Deleting in finally removes the temporary file even when an assertion fails, and
                // the null checks after it rely on the file being gone.
                File.Delete(file);
            }
            Assert.Null(CoreClass.ReadFile(file));
            Assert.Null(CoreClass.GetCompressedData(file));
            Assert.Null(CoreClass.GetUncompressedData(null));
            byte[] notZip = System.Text.Encoding.UTF8.GetBytes("plain text, not an archive");
            // Assert.Same compares references, so input that is not an archive must come back as
            // the very same array, not as a copy.
            Assert.Same(notZip, CoreClass.GetUncompressedData(notZip));
        }

        [Fact]
        public void GetFriendlyDriveSizeString_PicksUnit()
        {
            Assert.Equal("1023 bytes", CoreClass.GetFriendlyDriveSizeString(1023));
            // 1536 / 1024 = 1.5, and building the expected text with 1.5.ToString() makes it use
            // the current culture's decimal separator.
            Assert.Equal(1.5.ToString() + " KB", CoreClass.GetFriendlyDriveSizeString(1536));
            Assert.Equal("1 MB", CoreClass.GetFriendlyDriveSizeString(1048576));
            // 3L makes the product 3221225472 a long, since that value exceeds Int32.MaxValue.
            Assert.Equal("3 GB", CoreClass.GetFriendlyDriveSizeString(3L * 1073741824));
        }

        [Fact]
        public void NumberToText_WritesWords()
        {
            Assert.Equal("Zero", CoreClass.NumberToText(0));
            Assert.Equal("One Hundred and Twenty Three", CoreClass.NumberToText(123));
            Assert.Equal("One Thousand and Five", CoreClass.NumberToText(1005));
            Assert.Equal("Two Million and Fifty", CoreClass.NumberToText(2000050));
            Assert.Equal("Minus Forty Two", CoreClass.NumberToText(-42));
            // -Int32.MaxValue is -2147483647 and Int32.MinValue is -2147483648, whose magnitude
            // does not fit in an int, yet its words must still end in Forty Eight.
            Assert.Equal("Minus Two Billion One Hundred and Forty Seven Million Four Hundred and Eighty Three Thousand Six Hundred and Forty Seven",
                CoreClass.NumberToText(-Int32.MaxValue));
            Assert.Equal("Minus Two Billion One Hundred and Forty Seven Million Four Hundred and Eighty Three Thousand Six Hundred and Forty Eight",
                CoreClass.NumberToText(Int32.MinValue));
        }

        [Fact]
        public void GetPCID_ReturnsListUnderMono()
        {
            // Only a non-null result is checked here, not its contents.
            Assert.NotNull(CoreClass.GetPCID());
        }
    }
}
