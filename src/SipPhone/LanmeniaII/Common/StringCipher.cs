/*
 * Turns strings into Base64 ciphertext and back with Rijndael in CBC mode. It uses a 256-bit key
 * derived from a pass phrase and an initialization vector fixed in the code, so the same text and
 * pass phrase always give the same output. Encrypt and Decrypt reverse each other for the same
 * pass phrase. EncryptPath runs the same encryption and then rewrites the Base64 text so it can be
 * used as a file name. Each call builds its own key, cipher and streams, so no state is shared.
 */
using System;
using System.Linq;
using System.Web;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace SipPhone.LanmeniaII.Common
{
    public static class StringCipher
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncryptPath(string plainText, string passPhrase)
        {
            byte[] initVectorBytes = Encoding.UTF8.GetBytes("tu89geji340t89u2");
            
            
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            

            var password = new PasswordDeriveBytes(passPhrase, null);
            // With no salt the derived bytes depend only on the pass phrase, and that is what lets
            // Decrypt rebuild the same 32-byte key.
            byte[] keyBytes = password.GetBytes(32);
            

            var symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;

            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);


            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

            // Writes the padded final block; without it that block would be missing from the array
            // read below. With the default PKCS7 padding, 5 plaintext bytes become 16 cipher bytes
            // and 24 Base64 characters.
            cryptoStream.FlushFinalBlock();



            byte[] cipherTextBytes = memoryStream.ToArray();

            memoryStream.Close();
            cryptoStream.Close();

            char[] invalid = System.IO.Path.GetInvalidFileNameChars();
            string ret = Convert.ToBase64String(cipherTextBytes);
            int removed = 0;
            for (int n = 0; n < invalid.Length; n++)
            {
                // Each invalid character found is replaced everywhere by its code between
                // underscores; where '/' is invalid, "ab/c" becomes "ab_47_c". removed counts
                // distinct characters replaced, not occurrences.
                if (ret.Contains(invalid[n]))
                {
                    removed++;
                    ret = ret.Replace(invalid[n].ToString(), "_" + ((int)invalid[n]).ToString() + "_");
                }

            }
            

            // The count is appended only when something was replaced, so "ab/c" ends as
            // "ab_47_c1"; with no replacement the result matches Encrypt's output.
            if (removed > 0)
            {
                ret = ret + removed.ToString();
            }
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Encrypt(string plainText, string passPhrase)
        {
        
            byte[] initVectorBytes = Encoding.UTF8.GetBytes("tu89geji340t89u2");
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            var password = new PasswordDeriveBytes(passPhrase, null);
            byte[] keyBytes = password.GetBytes(32);
            var symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

            cryptoStream.FlushFinalBlock();

            byte[] cipherTextBytes = memoryStream.ToArray();

            memoryStream.Close();
            cryptoStream.Close();

            return Convert.ToBase64String(cipherTextBytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decrypt(string cipherText, string passPhrase)
        {
        
            byte[] initVectorBytes = Encoding.ASCII.GetBytes("tu89geji340t89u2");
            // Input that is not valid Base64, which includes EncryptPath output with replacements,
            // throws FormatException here.
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

            var password = new PasswordDeriveBytes(passPhrase, null);
            byte[] keyBytes = password.GetBytes(32);

            var symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            // Removing padding never makes the plaintext longer than the ciphertext, so this
            // buffer is large enough, and decryptedByteCount trims the unused tail before
            // decoding.
            var plainTextBytes = new byte[cipherTextBytes.Length];

            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            memoryStream.Close();
            cryptoStream.Close();

            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }



}
