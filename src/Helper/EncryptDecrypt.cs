/*
 * Serializes any object to indented JSON and encrypts it with AES-256 under a caller-supplied
 * string key and a fixed IV, returning Base64 text. Decrypt reverses these steps and deserializes
 * the result into T, so both sides must use the same key string and a matching type. Because the
 * IV never changes, the same key and input always give the same output.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Shared.Helper
{
    public class EncryptDecrypt : IEncryptDecrypt
    {
        /// <summary>
        /// The key's ASCII bytes are copied into a zero-filled buffer: a shorter key is padded with
        /// zeros and a longer one is cut off, so with size 32 a 10-character key gives 10 key bytes
        /// followed by 22 zeros.
        /// </summary>
        static byte[] GetKey(string key, int size = 32)
        {
            var buffer = new byte[size];
            Array.Copy(Encoding.ASCII.GetBytes(key), buffer, Math.Min(size, key.Length));
            return buffer;
        }

        private static byte[] IvValue
        {
            get { return GetKey("IV_PLACEHOLDER_VALUE", 16); }
        }

        public string EncryptString(string key, object input)
        {
            byte[] encrypted;
            using (Aes myAes = Aes.Create())
            {
                // A key size of 256 bits matches the 32-byte buffer returned by GetKey.
                myAes.KeySize = 256;
                myAes.Key = GetKey(key);
                myAes.IV = IvValue;
                ICryptoTransform encryptor = myAes.CreateEncryptor(myAes.Key, myAes.IV);

                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    using (var swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(JsonConvert.SerializeObject(input, Formatting.Indented));
                    }
                    // The array is read only after the writer and crypto stream are disposed,
                    // which flushes the final padded block; reading it earlier would lose that
                    // block.
                    encrypted = msEncrypt.ToArray();
                }
            }
            return Convert.ToBase64String(encrypted);
        }

        public T Decrypt<T>(string key, string cipherText)
        {
            byte[] encrypted = Convert.FromBase64String(cipherText);
            using (Aes myAes = Aes.Create())
            {
                // KeySize is not set here; assigning a 32-byte key sets it to 256 bits.
                myAes.Key = GetKey(key);
                myAes.IV = IvValue;
                ICryptoTransform decryptor = myAes.CreateDecryptor(myAes.Key, myAes.IV);
                using (var msDecrypt = new MemoryStream(encrypted))
                using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                using (var srDecrypt = new StreamReader(csDecrypt))
                {
                    string json = srDecrypt.ReadToEnd();
                    // The decrypted text is the JSON written by EncryptString, so T must fit the
                    // shape of the object that was encrypted.
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
        }
    }
}
