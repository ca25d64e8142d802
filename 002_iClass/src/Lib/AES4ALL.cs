using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace iClass.Lib
{
    /// <summary>
    /// Decrypts the content files (videos, board-work images, PDFs). Their format: a 16-byte IV,
    /// then the content in AES-256-CBC with PKCS7 padding, keyed by the SHA-256 of
    /// License.EncryptionPassword in UTF-8.
    /// </summary>
    public class AES4ALL
    {
        /// <summary>
        /// Decrypts each file of inFiles into the file at the same index of outFiles.
        /// </summary>
        public void DecryptFile(string[] inFiles, string[] outFiles)
        {
            for (int i = 0; i < inFiles.Length; i++)
            {
                using (FileStream output = File.Create(outFiles[i]))
                {
                    Decrypt(inFiles[i], output);
                }
            }
        }

        /// <summary>
        /// The decrypted bytes of the files, one after another, in memory; null when a file can't
        /// be read or is not in the content format.
        /// </summary>
        public MemoryStream DecryptMemStream(string[] files)
        {
            try
            {
                var result = new MemoryStream();
                foreach (string file in files)
                {
                    Decrypt(file, result);
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void Decrypt(string inFile, Stream output)
        {
            using (FileStream input = File.OpenRead(inFile))
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                byte[] iv = new byte[16];
                if (input.Read(iv, 0, iv.Length) != iv.Length)
                {
                    throw new CryptographicException("The file is shorter than its IV.");
                }
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(iClass.Key.License.EncryptionPassword));
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                using (var crypto = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
                {
                    crypto.CopyTo(output);
                }
            }
        }
    }
}
