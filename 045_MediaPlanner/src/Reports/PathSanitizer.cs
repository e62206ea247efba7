using System;
using System.Collections.Generic;
using System.IO;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Makes a report name usable as a file name.
    /// </summary>
    public static class PathSanitizer
    {
        /// <summary>
        /// The name with each character that a file name may not hold replaced.
        /// </summary>
        public static string SanitizeFilename(string filename, char replacement)
        {
            char[] chars = filename.ToCharArray();
            char[] invalid = Path.GetInvalidFileNameChars();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                    chars[i] = replacement;
            }
            return new string(chars);
        }
    }
}
