using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace iClass.Lib
{
    static class AesString
    {  

        /// <summary>
        /// AesManaged defaults to CBC with PKCS7 padding; Key must be 16, 24 or 32 bytes and IV 16
        /// bytes, or creating the transform throws.
        /// </summary>
        public static string Encrypt(string plainText, byte[] Key, byte[] IV)
        {
            string encryptedRes;

            // Create AesManaged    
           using (AesManaged aes = new AesManaged())
                
            {
                // Create encryptor    
                ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV);
                // Create MemoryStream    
                using (MemoryStream ms = new MemoryStream())
                {
                    // Create crypto stream using the CryptoStream class. This class is the key to encryption    
                    // and encrypts and decrypts data from any given stream. In this case, we will pass a memory stream    
                    // to encrypt    
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        // Create StreamWriter and write data to a stream    
                        using (StreamWriter sw = new StreamWriter(cs))
                            sw.Write(plainText);
                        // Read only after the writer is disposed, because that flushes the final
                        // padded block into ms; ToArray still works on a closed MemoryStream.
                        // Base64 keeps every cipher byte, so Decrypt gets them back through
                        // Convert.FromBase64String.
                        encryptedRes = Convert.ToBase64String(ms.ToArray());
                    }
                   
                }
            }
            // Return encrypted data    
            return encryptedRes;
        }

        /// <summary>
        /// Key, IV and mode must match those used to encrypt; otherwise padding removal usually
        /// throws CryptographicException.
        /// </summary>
        public static string Decrypt(byte[] cipherText, byte[] Key, byte[] IV)
        {
           
            string plaintext = null;    
            
            // Create AesManaged    
            using (AesManaged aes = new AesManaged())
            
            {
                // Create a decryptor    
                ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV);
                // Create the streams used for decryption.    
                using (MemoryStream ms = new MemoryStream(cipherText))
                {
                    // Create crypto stream    
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        // Read crypto stream    
                        using (StreamReader reader = new StreamReader(cs))
                            plaintext = reader.ReadToEnd();
                    }
                }
            }
          
            return plaintext;
        }
       
    }
}
