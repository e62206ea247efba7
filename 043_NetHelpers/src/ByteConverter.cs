using System;

namespace NetHelpers
{
    public static class ByteConverter
    {
        /// <summary>
        /// Hex digits without separators, e.g. { 0x0A, 0xFF } gives "0AFF".
        /// </summary>
        public static string ToCompactHexString(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
