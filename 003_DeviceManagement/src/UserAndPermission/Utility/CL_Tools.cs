using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace DeviceManagement.UserAndPermission.Utility
{
    /// <summary>
    /// Encrypt/Decrypt protect permission masks with the owner's id as key, Encrypt1 is the
    /// one-way part of a stored password, Encrypt2/Decrypt2 protect the database password kept in
    /// the settings. Outputs are Base64 (a stream cipher over SHA-256 of the key), so a mask
    /// fits 100 characters and a password of up to 20 characters fits 50. Decrypt reads a value
    /// not in that form (one this class did not write) as a mask with no permissions, "0".
    /// </summary>
    public static class CL_Tools
    {
        private const string SettingsKey = "DeviceManagement.Settings";

        public static string Encrypt(string text, string key)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text ?? string.Empty), key));
        }

        public static string Decrypt(string text, string key)
        {
            if (!Regex.IsMatch(text ?? string.Empty, "^([A-Za-z0-9+/]{4})*([A-Za-z0-9+/]{2}==|[A-Za-z0-9+/]{3}=)?$"))
            {
                return "0";
            }
            return Unprotect(text, key);
        }

        /// <summary>
        /// One-way and deterministic, so a login can recompute it.
        /// </summary>
        public static string Encrypt1(string text)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                return Convert.ToBase64String(hash, 0, 12);
            }
        }

        public static string Encrypt2(string text)
        {
            return Encrypt(text, SettingsKey);
        }

        public static string Decrypt2(string text)
        {
            return Unprotect(text, SettingsKey);
        }

        private static string Unprotect(string text, string key)
        {
            return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text ?? string.Empty), key));
        }

        private static byte[] Xor(byte[] data, string key)
        {
            var result = new byte[data.Length];
            using (var sha = SHA256.Create())
            {
                byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? string.Empty);
                byte[] block = null;
                for (int i = 0; i < data.Length; i++)
                {
                    if (i % 32 == 0)
                    {
                        var seed = new byte[keyBytes.Length + 4];
                        Buffer.BlockCopy(keyBytes, 0, seed, 0, keyBytes.Length);
                        Buffer.BlockCopy(BitConverter.GetBytes(i / 32), 0, seed, keyBytes.Length, 4);
                        block = sha.ComputeHash(seed);
                    }
                    result[i] = (byte)(data[i] ^ block[i % 32]);
                }
            }
            return result;
        }
    }
}
