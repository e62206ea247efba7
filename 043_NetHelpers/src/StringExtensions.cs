/*
 * Encodes a string as ASCII bytes; characters outside ASCII become '?'.
 */
using System.Text;

namespace NetHelpers
{
    public static class StringExtensions
    {
        public static byte[] ToByteArray(this string T) => Encoding.ASCII.GetBytes(T);
    }
}
