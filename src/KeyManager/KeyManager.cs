/*
 * Derives license keys by hashing a fixed prefix plus the trimmed first name, last name and email
 * with MD5 and returning the digest as uppercase hex. Trial and full keys differ only in that the
 * full key puts a separator character before each part, so the same user gets two unrelated
 * hashes.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace KeyManager
{
    public enum LicenseStatus
    {
        Not_registered,
        Trial,
        Trial_ended,
        Purchased
    }

    public static class KeyManager
    {
        private const string _keyPrefix = "AntiDupe";
        private const char _fullKeySeparator = '㩹';

        public static string genTrialKey(string firstName, string lastName, string company, string email)
        {
            // A null first name, last name or email throws from Trim before any hashing starts.
            return GenerateMD5Hash(_keyPrefix + firstName.Trim() + lastName.Trim() + email.Trim());
        }

        public static string genFullKey(string firstName, string lastName, string company, string email)
        {
            return GenerateMD5Hash(_keyPrefix + _fullKeySeparator + firstName.Trim() + _fullKeySeparator + lastName.Trim() + _fullKeySeparator + email.Trim());
        }

        private static string GenerateMD5Hash(string str)
        {
            if (str == null)
                throw new Exception("Error: Can't create hash for null string");

            // UTF-16 encodes every char as exactly two bytes, so this buffer holds the whole
            // encoded string.
            byte[] source = new byte[str.Length * 2];
            Encoder encoder = Encoding.Unicode.GetEncoder();
            encoder.GetBytes(str.ToCharArray(), 0, str.Length, source, 0, true);
            MD5 md5Hasher = new MD5CryptoServiceProvider();
            byte[] hash = md5Hasher.ComputeHash(source);
            StringBuilder strBuilder = new StringBuilder();

            // Each of the 16 MD5 bytes becomes two uppercase hex digits, giving a 32-character
            // key.
            for (int i = 0; i < hash.Length; i++)
            {
                strBuilder.Append(hash[i].ToString("X2"));
            }
            return strBuilder.ToString();
        }
    }
}
