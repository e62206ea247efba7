/*
 * Copies structs to and from byte arrays and streams through unmanaged memory with Marshal, always
 * moving Marshal.SizeOf(T) bytes.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace NetHelpers.Serialization
{
    public static class StructHelper
    {
        /// <summary>
        /// Copies the marshaled bytes of msg into dst starting at pos, so dst needs at least pos
        /// plus SizeOf(T) bytes. Example: a struct of two Int32 fields has size 8, so pos 4 needs a
        /// 12-byte array.
        /// </summary>
        public static void StructToByte<T>(T msg, Byte[] dst, int pos)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr buff = Marshal.AllocHGlobal(size);

            // false because the freshly allocated buffer holds no earlier structure whose contents
            // would need freeing.
            Marshal.StructureToPtr(msg, buff, false);
            Marshal.Copy(buff, dst, pos, size);
            Marshal.FreeHGlobal(buff);
        }

        public static Byte[] StructToByte<T>(T msg)
        {
            int size = Marshal.SizeOf(typeof(T));
            var res = new Byte[size];
            StructToByte(msg, res, 0);
            return res;
        }

        /// <summary>
        /// Pins the array so the garbage collector cannot move it while PtrToStructure reads
        /// SizeOf(T) bytes from its start. The array should hold at least that many bytes.
        /// </summary>
        public static T ByteToStruct<T>(Byte[] dst) where T : struct
        {
            var gch = GCHandle.Alloc(dst, GCHandleType.Pinned);
            var res = (T)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(T));
            gch.Free();
            return res;
        }

        public static T ReadStruct<T>(this System.IO.Stream stream) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] buffer = new byte[size];

            // Stream.Read may return fewer bytes than requested, so read until the buffer is full.
            int read = 0;
            // A source that ends before size bytes arrive raises EndOfStreamException instead of
            // returning a partly filled struct.
            while (read < size)
            {
                int n = stream.Read(buffer, read, size - read);
                if (n <= 0)
                    throw new EndOfStreamException();
                read += n;
            }

            var gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            var res = (T)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(T));
            gch.Free();
            return res;
        }

        /// <summary>
        /// Unlike the BinaryWriter overload, this one has no struct constraint on T.
        /// </summary>
        public static void WriteStruct<T>(this Stream stream, T obj) 
        {
            var buffer = StructToByte(obj);
            stream.Write(buffer, 0, buffer.Length);
        }

        public static void WriteStruct<T>(this BinaryWriter stream, T obj) where T : struct
        {
            var buffer = StructToByte(obj);
            stream.Write(buffer);
        }
    }
}
