/*
 * Creates a random base64 salt from 64 non-zero bytes and derives a 64-byte PBKDF2 hash over 10000
 * iterations. The same salt string must be passed again to reproduce a hash.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace UtilitiesCore
{
    public  class PasswordHasher
    {
        readonly private static int hastSaltLength = 64;

        public static string CreateSalt()
        {
            var buf = new byte[hastSaltLength];
            new RNGCryptoServiceProvider().GetNonZeroBytes(buf);
            return Convert.ToBase64String(buf);
        }

        public static string HashPassword(string salt, string password)
        {

            // The salt string's own characters are encoded, not its base64-decoded bytes.
            var pbkdf2 = new Rfc2898DeriveBytes(password, ASCIIEncoding.Default.GetBytes(salt), 10000);

            return Convert.ToBase64String(pbkdf2.GetBytes(hastSaltLength));
        }
    }
}
