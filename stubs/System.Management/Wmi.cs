// Stand-in for the WMI classes of System.Management that 001_part's CustomActions calls (Mono's own
// System.Management throws NotImplementedException). It answers Win32_PhysicalMemory and
// Win32_Processor from the machine's proc/meminfo, proc/cpuinfo and sys cpufreq files, read below
// the folder that the environment variable WMI_ROOT names ("/" when it is not set).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class SelectQuery
    {
        public SelectQuery(string className)
        {
            ClassName = className;
        }

        internal string ClassName { get; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// A property the object lacks throws KeyNotFoundException in this stub, unlike WMI, which
        /// throws ManagementException.
        /// </summary>
        public object this[string propertyName] => properties[propertyName];
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementObject> GetEnumerator() => objects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly SelectQuery query;

        public ManagementObjectSearcher(SelectQuery query)
        {
            this.query = query;
        }

        private static string Root => Environment.GetEnvironmentVariable("WMI_ROOT") ?? "/";

        private static string MachineFile(string relativePath) => Path.Combine(Root, relativePath);

        public ManagementObjectCollection Get()
        {
            switch (query.ClassName)
            {
                case "Win32_PhysicalMemory":
                    // This gives one object holding MemTotal, unlike WMI, which gives one
                    // Win32_PhysicalMemory object per installed memory module. MemTotal is the
                    // memory the kernel can use, so it can be below the installed total.
                    return new ManagementObjectCollection(PhysicalMemory());
                case "Win32_Processor":
                    return new ManagementObjectCollection(Processors());
                default:
                    // An unknown class throws NotSupportedException in this stub, unlike WMI,
                    // which throws ManagementException for an invalid class.
                    throw new NotSupportedException("Invalid class " + query.ClassName);
            }
        }

        // MemTotal is given in kB; Capacity is in bytes, as WMI gives it.
        private static List<ManagementObject> PhysicalMemory()
        {
            var result = new List<ManagementObject>();
            foreach (string line in File.ReadAllLines(MachineFile("proc/meminfo")))
            {
                if (line.StartsWith("MemTotal:"))
                {
                    ulong kilobytes = ulong.Parse(line.Substring(9).Trim().Split(' ')[0], CultureInfo.InvariantCulture);
                    result.Add(new ManagementObject(new Dictionary<string, object> { ["Capacity"] = kilobytes * 1024UL }));
                }
            }
            return result;
        }

        // One object per physical processor ("physical id"), each logical processor being a block of
        // "key : value" lines in cpuinfo.
        private static List<ManagementObject> Processors()
        {
            var blocks = new List<Dictionary<string, string>>();
            var block = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(MachineFile("proc/cpuinfo")).Concat(new[] { "" }))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    block[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                else if (line.Trim().Length == 0 && block.ContainsKey("processor"))
                {
                    blocks.Add(block);
                    block = new Dictionary<string, string>();
                }
            }

            var result = new List<ManagementObject>();
            foreach (var socket in blocks.GroupBy(b => Value(b, "physical id") ?? "0"))
            {
                var first = socket.First();
                string cores = Value(first, "cpu cores");
                int coreCount = cores != null
                    ? int.Parse(cores, CultureInfo.InvariantCulture)
                    : socket.Select(b => Value(b, "core id") ?? Value(b, "processor")).Distinct().Count();
                result.Add(new ManagementObject(new Dictionary<string, object>
                {
                    ["Name"] = Value(first, "model name") ?? string.Empty,
                    ["NumberOfCores"] = (uint)coreCount,
                    ["MaxClockSpeed"] = MaxClockSpeed(first)
                }));
            }
            return result;
        }

        // The cpufreq maximum (kHz) where the system has one, else the speed cpuinfo reports (MHz).
        private static uint MaxClockSpeed(Dictionary<string, string> processor)
        {
            string maxFreq = MachineFile("sys/devices/system/cpu/cpu" + processor["processor"] + "/cpufreq/cpuinfo_max_freq");
            if (File.Exists(maxFreq))
            {
                return uint.Parse(File.ReadAllText(maxFreq).Trim(), CultureInfo.InvariantCulture) / 1000;
            }
            string mhz = Value(processor, "cpu MHz");
            return mhz == null ? 0 : (uint)Math.Round(double.Parse(mhz, CultureInfo.InvariantCulture));
        }

        private static string Value(Dictionary<string, string> block, string key)
        {
            return block.TryGetValue(key, out string value) ? value : null;
        }

        public void Dispose()
        {
        }
    }
}
