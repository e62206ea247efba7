/*
 * Tells whether an existing file's name, once its last extension is removed, still contains a
 * period. For example, "a.b.mp4" gives true and "ab.mp4" gives false.
 */
using System;
using System.IO;

namespace PodCasts.Infrastructure.Domain
{
    public static class FilenameChecker
    {
        public static bool HasPeriod(string filename)
        {
            // A missing file throws rather than returning false.
            if (!File.Exists(filename))
            {
                throw new ArgumentException("Not exists", nameof(filename));
            }

            var only_name = Path.GetFileNameWithoutExtension(filename);
            if (string.IsNullOrEmpty(only_name))
            {
                throw new ArgumentNullException(nameof(only_name));
            }

            return only_name.Contains(".");
        }
    }
}
