/*
 * Turns on TCP keep-alive for a socket and sets its timing through the Windows keep-alive I/O
 * control. Set, an extension method, packs an on/off flag, the idle time and the probe interval
 * into a 12-byte buffer, enables the KeepAlive socket option, then issues the control call,
 * returning false only on a SocketException.
 */
using System;
using System.Net.Sockets;

namespace GalroTor.Connection
{
    public static class KeepAliveControl
    {
        public static bool Set(this System.Net.Sockets.Socket socket, ulong time, ulong interval)
        {
            try
            {
                //Resulting structure
                ulong[] vals = { (time == 0 || interval == 0) ? 0UL : 1UL, time, interval };
                //Array to store the result
                byte[] result = new byte[12];
                // Each value fills four bytes, low byte first, using shifts of 24, 16, 8 and 0
                // bits, so bits above 32 are dropped; for time 5000 (0x1388) bytes 4 to 7 become
                // 0x88, 0x13, 0, 0.
                for (int i = 0; i < vals.Length; i++)
                {
                    result[(i * 4) + 3] = (byte)((vals[i] >> (BytesPerLong - 1) * BitsPerByte) & 0xff);
                    result[(i * 4) + 2] = (byte)((vals[i] >> (BytesPerLong - 2) * BitsPerByte) & 0xff);
                    result[(i * 4) + 1] = (byte)((vals[i] >> (BytesPerLong - 3) * BitsPerByte) & 0xff);
                    result[(i * 4) + 0] = (byte)((vals[i] >> (BytesPerLong - 4) * BitsPerByte) & 0xff);
                }
                //Apply SIO_KEEPALIVE_VALS, only Int32 bit mask is supported for the second parameter, so there is a hack with byte[] return value and conversion
                byte[] keepaliveValues = BitConverter.GetBytes(0);
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                socket.IOControl(IOControlCode.KeepAliveValues, result, keepaliveValues);
            }
            catch (SocketException ex)
            {
                // Other exception types are not caught and reach the caller.
                Console.WriteLine("Failed to set keep-alive: {0} {1}", ex.ErrorCode, ex.ToString());
                return false;
            }
            return true;
        }

        private const int BytesPerLong = 4; // 32 / 8
        private const int BitsPerByte = 8;
    }
}
