/*
 * Extension method that turns on TCP keep-alive for a socket and sets its idle time and probe
 * interval through the Windows KeepAliveValues IOControl. It returns false when the socket call
 * throws.
 */
using System;
using System.Net.Sockets;

namespace GalroTor.Connection
{
    public static class KeepAliveControl
    {
        private const int BytesPerLong = 4; // 32 / 8
        private const int BitsPerByte = 8;
        public static bool Set(this Socket socket, ulong time, ulong interval)
        {
            try
            {
                // Array to hold input values.
                var input = new []{(time == 0 || interval == 0) ? 0 : (ulong)1, time, interval };

                // Pack input into byte struct.
                var inValue = new byte[3 * 4];
                // Each value is written as 4 little-endian bytes and only its low 32 bits are
                // kept. For example, 5000 (0x1388) becomes 88 13 00 00.
                for (var i = 0; i < input.Length; i++)
                {
                    inValue[i*4+3] = (byte)(input[i] >> ((4-1) * 8) & 0xff);
                    inValue[i*4+2] = (byte)(input[i] >> ((4-2) * 8) & 0xff);
                    inValue[i*4+1] = (byte)(input[i] >> ((4-3) * 8) & 0xff);
                    inValue[i*4] = (byte)(input[i] & 0xff);
                }

                // Create bytestructure.
                var outValue = BitConverter.GetBytes(0);

                // Write SIO_VALS to Socket IOControl.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                socket.IOControl(IOControlCode.KeepAliveValues, inValue, outValue);
            }
            catch (SocketException e)
            {
                Console.WriteLine("Failed to set keep-alive: {0} {1}", e.ErrorCode, e);
                return false;
            }

            return true;
        }
    }
}
