using System;
using System.Security.Cryptography;
using System.Text;

namespace BringItBackSuite
{
    // Trustware: the code is derived from the registered name
    public static class LicenseHelper
    {
        public static string GenerateKey(string name)
        {
            using var sha = SHA256.Create();
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(name.Trim()));
            string hex = BitConverter.ToString(hash, 0, 8).Replace("-", "");
            return $"{hex.Substring(0, 4)}-{hex.Substring(4, 4)}-{hex.Substring(8, 4)}-{hex.Substring(12, 4)}";
        }

        public static bool ValidateKey(string name, string key)
        {
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(key))
            {
                return false;
            }

            return GenerateKey(name) == key;
        }
    }
}
