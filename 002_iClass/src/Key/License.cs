/*
 * Static front over one shared KeyGeneration instance: the three internal methods pass straight
 * through and return its strings unchanged. EncryptionPassword is a public, writable static
 * string.
 */
using System.Security.Cryptography;
using System.Data.SQLite;
using System.Diagnostics.Eventing.Reader;

namespace iClass.Key
{
    class License
    {
        static KeyGenerator.KeyGeneration key = new KeyGenerator.KeyGeneration();
        public static string EncryptionPassword = "ENCRYPTION_PASSWORD_PLACEHOLDER";

        internal static string GetSystemHardward1()
        {
            return key.GetSystemHardward1();
        }
        internal static string GetSystemHardward2()
        {
            return key.GetSystemHardward2();
        }
        internal static string GetSystemKey()
        {
            return key.GetSystemKey();
        }
    }


}
