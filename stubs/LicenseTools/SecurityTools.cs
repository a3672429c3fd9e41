// Licence tools stand-in (stubs/LicenseTools): licence-file encryption. It always refuses: no licence file is
// written or decrypted here, so no file ever gives a licence.
using System;
using System.Security.Cryptography;

namespace LicenseTools
{
    public static class SecurityTools
    {
        public static void Encrypt(string text, string filePath, string key)
        {
            throw new NotSupportedException("Licence files cannot be written by this stand-in.");
        }

        public static string Decrypt(string filePath, string key)
        {
            throw new CryptographicException("Licence file '" + filePath + "' cannot be decrypted here.");
        }
    }
}
