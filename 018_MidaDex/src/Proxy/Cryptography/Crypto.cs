using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace MidaDex.Proxy.Cryptography
{
    /// <summary>
    /// This class takes a string of plaintext and encrypts it with a key
    /// returning a corresponding string of nonsense. To decrypt that nonsense
    /// use the same key and you will get your orginal plain text back.
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// Hashed with MD5 to form the 16-byte IV. The IV is fixed, so the same plaintext and key
        /// always encrypt to the same text.
        /// </summary>
        const string IV = "7884FB86-6D6E-4E2B-87EA-F46ADE9EEAAB";
        /// <summary>
        /// This function encrypts a plaintext string according to a key.
        /// </summary>
        /// <param name="plaintext">The text to be encrypted</param>
        /// <param name="key">The key to use for the encryption</param>
        /// <returns>Encrypted text</returns>
        public static string Encrypt(string plaintext, string key)
        {
            // Blank input is rejected before any cipher object is created.
            if (plaintext == null || plaintext.Length == 0)
                throw new ArgumentNullException("plaintext", "plaintext cannot be blank.");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key", "key cannot be blank.");

            byte[] plain = Encoding.UTF8.GetBytes(plaintext);
            RijndaelManaged rj = new RijndaelManaged();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // MD5 always yields 16 bytes, so the cipher runs with a 128-bit key whatever the
            // length of the key string.
            rj.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(key));
            rj.IV = md5.ComputeHash(Encoding.ASCII.GetBytes(IV));
            rj.Mode = CipherMode.CBC;
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, rj.CreateEncryptor(), CryptoStreamMode.Write);

            try
            {
                cs.Write(plain, 0, plain.Length);
                // The final block adds PKCS7 padding, so output is always whole 16-byte blocks: 5
                // bytes in give 16 out, and 16 bytes in give 32.
                cs.FlushFinalBlock();
            }
            finally
            {
                cs.Close();
                ms.Close();
                md5.Clear();
                rj.Clear();
            }

            // ToArray still works on a closed MemoryStream.
            byte[] encrypted = ms.ToArray();
            StringBuilder hexString = new StringBuilder();
            foreach (byte b in encrypted)
                hexString.AppendFormat("{0:X2}", b);
            return hexString.ToString();
        }

        /// <summary>
        /// This function decrypts a string of encrypted text according to a key.
        /// </summary>
        /// <param name="encryptedText">The text to be decrypted.</param>
        /// <param name="key">The key to use to decrypt the text.</param>
        /// <returns>Decrypted text.</returns>
        public static string Decrypt(string encryptedText, string key)
        {
            // These checks sit outside the try, so blank input throws ArgumentNullException rather
            // than the wrapped exception.
            if (encryptedText == null || encryptedText.Length == 0)
                throw new ArgumentNullException("encryptedText", "encryptedText cannot be blank.");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key", "key cannot be blank.");

            
            try
            {
                RijndaelManaged rj = new RijndaelManaged();
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                rj.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(key));
                rj.IV = md5.ComputeHash(Encoding.ASCII.GetBytes(IV));
                rj.Mode = CipherMode.CBC;
                // An odd trailing hex character is ignored. A pair that is not hex throws and is
                // wrapped below.
                byte[] encrypted = new byte[encryptedText.Length / 2];
                //Convert the hex text back to be bytes.
                for (int i = 0; i <= (encryptedText.Length / 2 - 1); i++)
                {
                    string tempstring = encryptedText.Substring(i * 2, 2);
                    Int32 intvalue = Convert.ToInt32(tempstring, 16);
                    byte b = Convert.ToByte(intvalue);
                    encrypted[i] = b;
                }
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, rj.CreateDecryptor(), CryptoStreamMode.Write);

                try
                {
                    cs.Write(encrypted, 0, encrypted.Length);
                    cs.FlushFinalBlock();
                }
                finally
                {
                    cs.Close();
                    ms.Close();
                    md5.Clear();
                    rj.Clear();
                }

                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (Exception e)
            {
                // Every decoding, key or padding failure surfaces as this one exception, with the
                // cause kept as InnerException.
                throw new Exception("Unable to decrypt, encryptedText may be incomplete or the key may be invalid.", e);
            }
        }
    }
}
