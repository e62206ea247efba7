/*
 * Checks for a dotted IPv4 address with octets 0 to 255 and no leading zeros, optionally followed
 * by a colon and one to five digits.
 */
using System.Text.RegularExpressions;

namespace MatrixConfigurator.Helper
{
    public static class Validators
    {
        private static string IpRegExpPattern = @"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])(?::(?:\d{1,5}))?$";

        public static bool IsValidIP(string value)
        {
            return Regex.IsMatch(value, IpRegExpPattern);
        }
    }
}
