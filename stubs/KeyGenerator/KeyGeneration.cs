// Stand-in for the KeyGenerator library that 002_iClass calls. It identifies this machine: the two
// hardware strings name its processor and the machine itself, and the system key is derived from
// both, the same on every call on one machine and different between machines. It makes no licence
// or order key.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace KeyGenerator
{
    public class KeyGeneration
    {
        public string GetSystemHardward1()
        {
            string model = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER")
                ?? (File.Exists("/proc/cpuinfo")
                    ? File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"))?.Split(':')[1].Trim()
                    : null);
            return (model ?? "unknown processor") + " x" + Environment.ProcessorCount;
        }

        public string GetSystemHardward2()
        {
            string machineId = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null) as string
                ?? (File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : null);
            return machineId ?? Environment.MachineName;
        }

        public string GetSystemKey()
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(GetSystemHardward1() + "|" + GetSystemHardward2()));
                string hex = BitConverter.ToString(hash, 0, 10).Replace("-", string.Empty);
                return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
            }
        }
    }
}
