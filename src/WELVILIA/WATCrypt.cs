/*
 * Encrypts and decrypts text with DES, using the ASCII bytes of the constructor string as both key
 * and IV, and passes ciphertext around as Base64. Text is encoded as UTF-8 before encryption and
 * decoded as UTF-8 after decryption.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
namespace WELVILIA
{
    class WATCrypt
    {
        /// <summary>
        /// The constructor replaces this array, so the key length is whatever the ASCII length of
        /// the given string is.
        /// </summary>
        private byte[] Skey = new byte[8];
        public WATCrypt(string strKey)
        {
            this.Skey = Encoding.ASCII.GetBytes(strKey);
        }

        public string Encrypt(string p_data)
        {
            // Only Encrypt checks the length. Decrypt relies on the DES key setter rejecting a key
            // that is not 8 bytes.
            if (this.Skey.Length != 8)
            {
                throw new Exception("Invalid key. Key length must be 8 byte.");
            }
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = this.Skey;
            // Because the IV equals the key, equal plaintexts under the same key always give equal
            // Base64 output.
            des.IV = this.Skey;
            MemoryStream ms = new MemoryStream();
            CryptoStream cryStream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            byte[] btByteArray = Encoding.UTF8.GetBytes(p_data.ToCharArray());
            cryStream.Write(btByteArray, 0, btByteArray.Length);
            // Writes the padded final block. For example, 5 bytes of UTF-8 input become 8 bytes of
            // ciphertext, which is 12 Base64 characters.
            cryStream.FlushFinalBlock();
            return Convert.ToBase64String(ms.ToArray());
        }

        public string Decrypt(string p_data)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = this.Skey;
            des.IV = this.Skey;
            MemoryStream ms = new MemoryStream();
            CryptoStream cryStream = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            // Throws FormatException if the input is not valid Base64.
            byte[] btByteArray = Convert.FromBase64String(p_data);
            cryStream.Write(btByteArray, 0, btByteArray.Length);
            // Strips the padding here, so a wrong key or altered data usually fails at this point
            // rather than returning text.
            cryStream.FlushFinalBlock();

            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
