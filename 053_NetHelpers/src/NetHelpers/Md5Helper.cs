using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NetHelpers
{
    /// <summary>
    /// MD5 of a file (FileSystem.FilesAreEqual) or of several strings (InlineCompiler cache key).
    /// </summary>
    public static class Md5Helper
    {
        public static byte[] ComputeHash(string file_name)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(file_name))
                return md5.ComputeHash(stream);
        }

        /// <summary>
        /// Each string is hashed as UTF-8 followed by a zero byte, so ("ab", "c") and ("a", "bc")
        /// differ.
        /// </summary>
        public static byte[] ComputeHashOfStrings(params string[] strings)
        {
            using (var md5 = MD5.Create())
            using (var stream = new MemoryStream())
            {
                foreach (var s in strings)
                {
                    var bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
                    stream.Write(bytes, 0, bytes.Length);
                    stream.WriteByte(0);
                }
                return md5.ComputeHash(stream.ToArray());
            }
        }
    }
}
