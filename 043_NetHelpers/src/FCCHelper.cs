using System;

namespace NetHelpers
{
    public static class FCCHelper
    {
        // fcc is 4 byte encoding(FourCC) at the begining of a file

        // it will take 4 characters and turn it into 4 bytes
        public static UInt32 ToFourCC(string four_cc)
        {
            // Basic checks
            if ((string.IsNullOrEmpty(four_cc)) || (four_cc.Length != 4))
            {
                throw new ArgumentException(
                    $"Invalid length for FCC(\"{four_cc}\". Must be be 4 characters long ",
                    nameof(four_cc));
            }
            var res = (UInt32)0;
            for (var i = 0; i < 4; i++)
            {
                var ch = (UInt32)four_cc[i];
                // Codes up to 127 are allowed; each code fits in one byte, so the shifted values
                // never overlap or carry.
                if (ch > 127)
                {
                    throw new ArgumentException(
                        "Invalid symbols in. All char codes should be less than 127 i.e. ASCII letters",
                        nameof(four_cc));
                }
                // this allows for first character will be least significant event
                res += ch << i * 8;
            }
            return res;
        }
    }
}
