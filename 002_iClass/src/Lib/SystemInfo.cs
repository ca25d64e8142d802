using System;
using System.Runtime.InteropServices;

namespace iClass.Lib
{
    /// <summary>
    /// What GetSysInfo posts to the licence server about this computer.
    /// </summary>
    public class SystemDetails
    {
        public string ComputerName { get; set; }
        public string OSVersion { get; set; }
        public ArchitectureType Architecture { get; set; }
        public int ProcessorCount { get; set; }
        public string OrderId { get; set; }
        public string SiteKey { get; set; }
        public int ClientId { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This computer's name, OS version, processor architecture and processor count; the
        /// caller fills in the licence's order, site key and client.
        /// </summary>
        public static SystemDetails GetSystemDetails()
        {
            ArchitectureType architecture;
            switch (RuntimeInformation.OSArchitecture)
            {
                case Architecture.X64:
                    architecture = ArchitectureType.x64;
                    break;
                case Architecture.X86:
                    architecture = ArchitectureType.x86;
                    break;
                default:
                    architecture = ArchitectureType.ARM;
                    break;
            }
            return new SystemDetails
            {
                ComputerName = Environment.MachineName,
                OSVersion = Environment.OSVersion.VersionString,
                Architecture = architecture,
                ProcessorCount = Environment.ProcessorCount
            };
        }
    }
}
