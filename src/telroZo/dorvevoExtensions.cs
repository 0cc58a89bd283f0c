/*
 * String extension helpers: one treats blank text, "na" in any letter case, or "0" as no value;
 * the other counts words.
 */
using System;

namespace telroZo
{
    public static class dorvevoExtensions
    {
        public static bool IsNullOrWhiteSpaceOrNA(this string str)
        {
            if (string.IsNullOrWhiteSpace(str)) return true;
            if (str.ToLower().Equals("na")) return true;
            if (str.Equals("0")) return true;
            return false;
        }

        public static int WordCount(this String str)
        {
            // Splits on spaces, periods and question marks and drops empty pieces, so "Hi. How are
            // you?" gives 4; a null string throws.
            return str.Split(new char[] { ' ', '.', '?' },
                             StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}
