using System.Security.Cryptography;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// Makes a new API key: 32 random bytes from the system's cryptographic generator, as hex.
    /// </summary>
    public static class ApiKeyGenerator
    {
        public static string Generate()
        {
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            var key = new System.Text.StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
                key.Append(b.ToString("x2"));
            return key.ToString();
        }
    }
}
