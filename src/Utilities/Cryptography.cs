/*
 * Encrypts and decrypts text with TripleDES in ECB mode with PKCS7 padding, carrying the
 * ciphertext as Base64. The one-argument overloads use the instance's default key, so a round trip
 * needs the same key on both sides.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QUAVILIO.Products.Mobile.Utilities
{
    internal class Cryptography
    {
        /// <summary>
        /// Sixteen bytes, which TripleDES takes as a two-part key; the Key setter rejects lengths
        /// other than 16 or 24 bytes.
        /// </summary>
        public byte[] pPhrase = new Byte[16] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10 };

        public String EncryptBase64(String message, byte[] passPhrase)
        {
            byte[] retVal;

            var ue = new UTF8Encoding();
            var triDesCryptoServiceProvider = new TripleDESCryptoServiceProvider();

            triDesCryptoServiceProvider.Key = passPhrase;
            triDesCryptoServiceProvider.Mode = CipherMode.ECB;
            triDesCryptoServiceProvider.Padding = PaddingMode.PKCS7;

            // PKCS7 always adds padding, so a 5-byte message becomes 8 bytes of ciphertext (12
            // Base64 characters) and an 8-byte message becomes 16 bytes (24 characters).
            var data = ue.GetBytes(message);
            try
            {
                var ct = triDesCryptoServiceProvider.CreateEncryptor();
                retVal = ct.TransformFinalBlock(data, 0, data.Length);
            }
            finally
            {
                // Runs even if the transform throws, releasing the provider and the key it holds.
                triDesCryptoServiceProvider.Clear();
            }

            return (Convert.ToBase64String(retVal));
        }

        public String EncryptBase64(String message)
        {
            return (EncryptBase64(message, pPhrase));
        }

        public String DecryptBase64(String message)
        {
            return (DecryptBase64(message, pPhrase));
        }

        public String DecryptBase64(String message, byte[] passPhrase)
        {
            byte[] Results;
            var UTF8 = new UTF8Encoding();

            var triDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();

            triDESCryptoServiceProvider.Key = passPhrase;
            triDESCryptoServiceProvider.Mode = CipherMode.ECB;
            triDESCryptoServiceProvider.Padding = PaddingMode.PKCS7;

            // Invalid Base64 throws FormatException here, before the try block; a wrong key or
            // altered data may instead fail the padding check in TransformFinalBlock.
            var DataToDecrypt = Convert.FromBase64String(message);
            try
            {
                var ct = triDESCryptoServiceProvider.CreateDecryptor();
                Results = ct.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
            }
            finally
            {

                triDESCryptoServiceProvider.Clear();
            }

            return (UTF8.GetString(Results));
        }
    }
}
