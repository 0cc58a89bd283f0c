using pelteRa;
using System;

namespace example
{
    /// <summary>
    /// Usage: example.exe NUMBER FILE. Prints the number in words, the file's size and its size
    /// zipped, and checks that the zip unpacks to the same bytes.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: example.exe NUMBER FILE");
                return 1;
            }
            Console.WriteLine(CoreClass.NumberToText(int.Parse(args[0])));

            byte[] original = CoreClass.ReadFile(args[1]);
            if (original == null)
            {
                Console.WriteLine("cannot read " + args[1]);
                return 1;
            }
            byte[] zipped = CoreClass.GetCompressedData(args[1]);
            Console.WriteLine("size: " + CoreClass.GetFriendlyDriveSizeString(original.Length) +
                ", zipped: " + CoreClass.GetFriendlyDriveSizeString(zipped.Length));
            byte[] unzipped = CoreClass.GetUncompressedData(zipped);
            Console.WriteLine("unzipped matches: " + (Convert.ToBase64String(unzipped) == Convert.ToBase64String(original)));
            return 0;
        }
    }
}
