/*
 * Resolves the application's base directory, or any absolute path or URI, to a normalized full
 * local path.
 */
using System;
using System.Security.Cryptography;

namespace D23Common
{
    public sealed class PathUtils
    {
        public static string GetStartFolder()
        {
            var startFolder = AppDomain.CurrentDomain.BaseDirectory;
            return NormalizePath(startFolder);
        }

        public static string NormalizePath(string path)
        {
            return System.IO.Path.GetFullPath(new Uri(path).LocalPath);
        }

    }

}
