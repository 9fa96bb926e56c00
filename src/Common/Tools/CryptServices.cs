using System;
using System.Security.Cryptography;
using System.Text;

namespace Mars.Common.Tools
{
    /// <summary>
    /// Reversible protection of short secrets (the stored admin password) for the current user.
    /// </summary>
    public static class CryptServices
    {
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// The empty string, as stored before any password was set, gives the empty string.
        /// </summary>
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
