/*
 * Converts 16- and 32-bit integers to and from bytes in a chosen byte order. GetBytes builds on
 * BitConverter and reverses its host-order output when the requested order differs; SetBytes
 * writes into a caller's buffer through pointers; ToInt16 and ToInt32 validate the index and
 * assemble bytes with shifts. The unsigned overloads reinterpret the same bits.
 */
using System;
using System.Text;

namespace NetHelpers.Unix
{
    /// <summary>
    /// This class provides network oriented byte converter functions
    ///     Depending on parameter isLittleEndian, buffers (etc etc) are reversed accordingly
    /// </summary>
    public class BitConverterEx
    {
        /// <summary>
        /// Example: 0x01020304 with isLittleEndian false on a little-endian host comes back as 01
        /// 02 03 04.
        /// </summary>
        public static unsafe byte[] GetBytes(int value, bool isLittleEndian)
        {
            var bytes = BitConverter.GetBytes(value);
            if (isLittleEndian != BitConverter.IsLittleEndian)
                ReverseBytes(bytes);
            return bytes;
        }
        public static byte[] GetBytes(uint value, bool isLittleEndian)
        {
            return GetBytes((int)value, isLittleEndian);
        }

        /// <summary>
        /// Swaps element i with Length-1-i for the first half; an odd-length array keeps its middle
        /// byte.
        /// </summary>
        private unsafe static void ReverseBytes(byte[] bytes)
        {
            fixed (byte* pointer = bytes)
            {
                for (var i = 0; i < bytes.Length / 2; i++)
                {
                    var indl = i;
                    var indr = bytes.Length - 1 - i;
                    var t = *(pointer + indl);
                    *(pointer + indl) = *(pointer + indr);
                    *(pointer + indr) = t;
                }
            }
        }

        /// <summary>
        /// The buffer must hold two bytes from offset, since pointer writes are not range checked.
        /// The little-endian branch stores the value in the host's native order; the other branch
        /// writes the high byte first, so 0x1234 becomes 12 34.
        /// </summary>
        public  unsafe static void SetBytes(ushort value, bool is_little_endian, byte[] buffer, int offset)
        {
            fixed (byte* p = buffer)
            {
                var cur = p + offset;
                if (is_little_endian)
                {
                    *(short*)(cur) = (short)value;
                }
                else
                {
                    unchecked
                    {
                        *(cur++) = (byte)(value >> 8);
                        *cur = (byte)value;
                    }
                }
            }
        }
        /// <summary>
        /// Same layout as the ushort overload with four bytes: big-endian 0x0A0B0C0D becomes 0A 0B
        /// 0C 0D.
        /// </summary>
        public unsafe static void SetBytes(uint value, bool is_little_endian, byte[] buffer, int offset)
        {
            fixed (byte* p = buffer)
            {
                var cur = p + offset;
                if (is_little_endian)
                {
                    *(int*)(cur) = (int)value;
                }
                else
                {
                    unchecked
                    {
                        *(cur++) = (byte)(value >> 24);
                        *(cur++) = (byte)(value >> 16);
                        *(cur++) = (byte)(value >> 8);
                        *cur = (byte)value;
                    }
                }
            }
        }
        public static byte[] GetBytes(ushort value, bool isLittleEndian)
        {
            var bytes = BitConverter.GetBytes(value);
            if (isLittleEndian != BitConverter.IsLittleEndian)
                ReverseBytes(bytes);
            return bytes;
        }


        public static uint ToUInt32(byte[] value, int startIndex, bool isLittleEndian)
        {
            return (uint)ToInt32(value, startIndex, isLittleEndian);
        }
        /// <summary>
        /// The unsigned compare rejects a negative or past-end startIndex in one test; the second
        /// check throws when fewer than four bytes remain, e.g. length 6 with startIndex 3.
        /// Little-endian 01 02 03 04 reads as 0x04030201.
        /// </summary>
        public static unsafe int ToInt32(byte[] value, int startIndex, bool isLittleEndian)
        {
            if((uint)startIndex >= value.Length)
                throw new ArgumentOutOfRangeException();
            if (startIndex > value.Length - 4) 
                throw new ArgumentException();

            fixed (byte* ptr = &value[startIndex])
            {
                if (isLittleEndian)
                    return ptr[0]
                        | (ptr[1] << 8)
                        | (ptr[2] << 16)
                        | (ptr[3] << 24);
                else
                    return (ptr[0] << 24)
                        | (ptr[1] << 16)
                        | (ptr[2] << 8)
                        | ptr[3];
            }
        }
        public static ushort ToUInt16(byte[] value, int startIndex, bool isLittleEndian)
        {
            return (ushort) ToInt16(value, startIndex, isLittleEndian);
        }
        /// <summary>
        /// Same checks with two bytes; the result is truncated to short, so big-endian FF FE gives
        /// -2.
        /// </summary>
        public static unsafe short ToInt16(byte[] value, int startIndex, bool isLittleEndian)
        {
            if ((uint)startIndex >= value.Length)
                throw new ArgumentOutOfRangeException();
            if (startIndex > value.Length - 2)
                throw new ArgumentException();

            fixed (byte* ptr = &value[startIndex])
            {
                if (isLittleEndian)
                    return (short)(ptr[0] | (ptr[1] << 8));
                else
                    return (short)((ptr[0] << 8) | (ptr[1]));
            }
        }
    }
}
