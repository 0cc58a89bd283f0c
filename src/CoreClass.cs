/*
 * Static helpers shared across the app: images to and from Base64 and byte arrays, zipping one
 * file's bytes into an in-memory ZIP and unpacking the first entry back, DataContract XML round
 * trips, friendly size and number-to-words text, and machine identifiers read from WMI.
 * GetCompressedData reads its input through ReadFile, and GetUncompressedData reverses it. Most
 * helpers catch errors and fall back to null, a placeholder image or the input bytes instead of
 * throwing. The two static fields keep the logged-in user and current company for the whole
 * process.
 */
using pelteRa.Interfaces;
using pelteRa.Models;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

namespace pelteRa
{
    public class CoreClass
    {
        #region Public Fields
       

        /// <summary>
        /// This is intended to be set when an user has logged into the app
        /// </summary>
        public static LoginStruct loggedInUserDetail;
        /// <summary>
        /// Static, so one value is shared by all code in the process.
        /// </summary>
        public static ApiModels.Company currentCompanyDetail;
        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// Empty or whitespace input, bad Base64 and bytes that GDI+ cannot decode all give the
        /// no_image resource instead of throwing.
        /// </summary>
        public static Image Base64ToImage(string base64String)
        {
            if (string.IsNullOrWhiteSpace(base64String)) return Properties.Resources.no_image;
            // Convert Base64 String to byte[]
            try
            {
                byte[] imageBytes = Convert.FromBase64String(base64String);
                // Left open: a GDI+ Image needs its source stream for as long as the image is used.
                var ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
                // Convert byte[] to Image
                return Image.FromStream(ms, true);
            }
            catch
            {
                return Properties.Resources.no_image;                
            }
        }

        /// <summary>
        /// Null gives null, but unlike Base64ToImage there is no placeholder, so undecodable bytes
        /// throw from Image.FromStream; the stream stays open for the image's lifetime.
        /// </summary>
        public static System.Drawing.Image byteArrayToImage(byte[] byteArrayIn)
        {
            if (byteArrayIn == null)
                return null;
            MemoryStream ms = new MemoryStream(byteArrayIn);
            return System.Drawing.Image.FromStream(ms);
        }

        /// <summary>
        /// Counterpart of SerializeToXml: the string is taken as UTF-8 bytes and read back as the
        /// given type, which the caller must cast; XML not matching that type's data contract
        /// throws.
        /// </summary>
        public static object DeserializeXml(string xml, Type type)
        {
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xml));
            DataContractSerializer dcs = new DataContractSerializer(type);
            return dcs.ReadObject(ms);
        }

        /// <summary>
        /// Wraps the file's bytes in one ZIP entry named by fileName at level 9. A missing or
        /// unreadable file gives null, and any failure while zipping returns the raw bytes
        /// unzipped.
        /// </summary>
        public static byte[] GetCompressedData(string fileName)
        {
            byte[] value = ReadFile(fileName);
            try
            {
                if ((value == null) || string.IsNullOrEmpty(fileName))
                    return value;
                using (MemoryStream memoryStreamOut = new MemoryStream())
                {
                    using (
                        ZipOutputStream zipStream = new ZipOutputStream(memoryStreamOut))
                    {
                        zipStream.SetLevel(9);
                        // 0-9, 9 being the highest level of compression

                        zipStream.PutNextEntry(new ZipEntry(fileName));
                        zipStream.Write(value, 0, value.Length);
                        // Finish writes the ZIP trailer before the bytes are taken; ToArray still
                        // works after Close disposes the MemoryStream.
                        zipStream.Finish();
                        zipStream.Close();

                        return memoryStreamOut.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                // error ha.... return back the same value
                return value;
            }
        }

        /// <summary>
        /// Steps up in 1024s and rounds to two decimals in the current culture's format: 1536 gives
        /// 1.5 KB, and 5,368,709,120 gives 5 GB. Values under 1024, negatives included, are shown
        /// as bytes.
        /// </summary>
        public static string GetFriendlyDriveSizeString(long sizeinbytes)
        {
            if (sizeinbytes < 1024)//bytes
            {
                return sizeinbytes.ToString() + " bytes";
            }
            else if (sizeinbytes >= 1024 && sizeinbytes < 1048576)//kb
            {
                return Math.Round((sizeinbytes / 1024.0), 2).ToString() + " KB";
            }
            else if (sizeinbytes >= 1048576 && sizeinbytes < 1073741824)//MB
            {
                return Math.Round((sizeinbytes / 1048576.0), 2).ToString() + " MB";
            }
            else if (sizeinbytes >= 1073741824)//GB
            {
                return Math.Round((sizeinbytes / 1073741824.0), 2).ToString() + " GB";
            }
            else
            {
                return "unknown";
            }
        }

        /// <summary>
        /// Returns motherboard serial numbers, then processor IDs, from WMI. Each query has its own
        /// try, so if one fails the other still adds its values; a null property ends only that
        /// query, and the list can be empty.
        /// </summary>
        public static List<string> GetPCID()
        {
            List<string> PCID = new List<string>();

            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                for (int i = 0; i < nics.Length; i++)
                {
                    NetworkInterfaceType nif = nics[i].NetworkInterfaceType;
                }
            }
            catch
            {
            }

            try
            {
                using (var searcher = new ManagementObjectSearcher("Select * From Win32_BaseBoard"))
                {
                    foreach (ManagementObject share in searcher.Get())
                    {
                        PCID.Add(share["SerialNumber"].ToString());
                    }
                }
            }
            catch
            {
            }

            try
            {
                using (var searcher = new ManagementObjectSearcher("Select * From Win32_processor"))
                {
                    foreach (ManagementObject share in searcher.Get())
                    {
                        PCID.Add(share["ProcessorID"].ToString());
                    }
                }
            }
            catch
            {
            }

            return PCID.ToList();
        }

       

        /// <summary>
        /// Unpacks only the first entry of an in-memory ZIP, copying it in 2 KB chunks. Null input
        /// or an archive with no entry gives null, and any exception returns the input unchanged.
        /// </summary>
        public static byte[] GetUncompressedData(byte[] value)
        {
            try
            {
                if (value != null)
                {
                    using (ZipInputStream zipStream = new ZipInputStream(new MemoryStream(value)))
                    {
                        if (zipStream.GetNextEntry() != null)
                        {
                            using (var outPut = new MemoryStream())
                            {
                                byte[] buffer = new byte[2048];
                                while (true)
                                {
                                    var bytesRead = zipStream.Read(buffer, 0, buffer.Length);

                                    if (bytesRead <= 0)
                                    {
                                        break;
                                    }

                                    outPut.Write(buffer, 0, bytesRead);
                                }
                                outPut.Close();
                                return outPut.ToArray();
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception)
            {
                // error ha.... return back the same value
                return value;
            }
        }

        /// <summary>
        /// Null gives null; the image is always encoded as GIF, whatever its source format, so
        /// colours are limited to a 256-colour palette.
        /// </summary>
        public static byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            if (imageIn == null)
                return null;
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
            return ms.ToArray();
        }

        /// <summary>
        /// Spells the number in words, adding "and" after hundreds and before a lower group.
        /// Tracing 1,234,567: the groups are 567, 234 and 1, first is 2, and the result is "One
        /// Million Two Hundred and Thirty Four Thousand Five Hundred and Sixty Seven".
        /// </summary>
        public static string NumberToText(int number)
        {
            if (number == 0)
                return "Zero";

            string prefixAnd = "and ";

            // Spelled out directly, because negating Int32.MinValue overflows back to itself and
            // would break the group split below.
            if (number == Int32.MinValue)
                return "Minus Two Billion One Hundred " +
                        prefixAnd +
                        "Forty Seven Million Four Hundred " +
                        prefixAnd +
                        "Eighty Three Thousand Six Hundred " +
                        prefixAnd +
                        "Forty Eight";

            int[] parts = new int[4];
            int first = 0;
            StringBuilder builder = new StringBuilder();

            if (number < 0)
            {
                builder.Append("Minus ");
                number = -number;
            }

            string[] unitWords = new string[] { "", "One ", "Two ", "Three ", "Four ", "Five ", "Six ", "Seven ", "Eight ", "Nine " };
            string[] teenWords = new string[] { "Ten ", "Eleven ", "Twelve ", "Thirteen ", "Fourteen ", "Fifteen ", "Sixteen ", "Seventeen ",
            "Eighteen ", "Nineteen " };
            string[] tenWords = new string[] { "Twenty ", "Thirty ", "Forty ", "Fifty ", "Sixty ", "Seventy ", "Eighty ", "Ninety " };
            string[] groupWords = new string[] { "Thousand ", "Million ", "Billion " };

            // Splits the value into base-1000 groups; each division gives a running total, and
            // subtracting 1000 times the next group up leaves that group's own three digits.
            parts[0] = number % 1000;

            parts[1] = number / 1000;
            parts[2] = number / 1000000;
            parts[1] = parts[1] - 1000 * parts[2];
            parts[3] = number / 1000000000;
            parts[2] = parts[2] - 1000 * parts[3];

            // Finds the highest non-zero group; it stays 0 when only the lowest group has digits,
            // so no "and" comes first.
            for (int i = 3; i > 0; i--)
            {
                if (parts[i] != 0)
                {
                    first = i;
                    break;
                }
            }
            for (int i = first; i >= 0; i--)
            {
                if (parts[i] == 0) continue;
                int units = parts[i] % 10;
                // For 234, tens starts as 23; subtracting 10 times hundreds leaves the tens digit,
                // 3.
                int tens = parts[i] / 10;
                int hundreds = parts[i] / 100;
                tens -= 10 * hundreds;

                if (hundreds > 0)
                    builder.Append(unitWords[hundreds] + "Hundred ");
                if (units > 0 || tens > 0)
                {
                    // Inside a lower group, "and" is added even without hundreds, so 1005 reads
                    // "One Thousand and Five".
                    if (hundreds > 0 || i < first) builder.Append(prefixAnd);

                    // teenWords is indexed by the units digit, so 17 picks Seventeen.
                    if (tens == 0)
                        builder.Append(unitWords[units]);
                    else if (tens == 1)
                        builder.Append(teenWords[units]);
                    else
                        builder.Append(tenWords[tens - 2] + unitWords[units]);
                }
                // Zero groups were skipped by the continue above, so 1,000,005 gives "One Million
                // and Five" with no Thousand.
                if (i != 0)
                    builder.Append(groupWords[i - 1]);
            }
            return builder.ToString().TrimEnd();

        }

        /// <summary>
        /// Returns null when the file is missing or any read error occurs; FileShare.Read lets
        /// others read the file while it is open.
        /// </summary>
        public static byte[] ReadFile(string sourceFileName)
        {
            if (!File.Exists(sourceFileName))
                return null;
            try
            {
                using (FileStream reader = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    byte[] value = new byte[(int)reader.Length];
                    reader.Read(value, 0, value.Length);
                    reader.Close();
                    return value;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// value must not be null, since its runtime type selects the contract. The stream is
        /// rewound because WriteObject leaves it at the end, where ReadToEnd would find nothing.
        /// </summary>
        public static string SerializeToXml(object value)
        {
            MemoryStream stream = new MemoryStream();
            DataContractSerializer dcs = new DataContractSerializer(value.GetType());
            dcs.WriteObject(stream, value);
            stream.Position = 0;
            StreamReader sr = new StreamReader(stream);
            return sr.ReadToEnd();
        }

        #endregion Public Methods
    }
}
