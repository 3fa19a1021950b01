// Stand-in for ManagementObjectSearcher and ManagementObject of Windows' management service (System.Management),
// whose Mono copy throws NotImplementedException. It answers MachineFingerprint's two queries from this machine:
// Win32_Processor's ProcessorID from /proc/cpuinfo, Win32_DiskDrive's SerialNumber from /sys/block (or the
// machine id, or else the host name, where no disk tells its serial).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly string[] ProcessorKeys =
            { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };

        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            // "SELECT <property> FROM <class>"
            var words = query.Split(' ');
            return new ManagementObjectCollection((words[3] == "Win32_Processor" ? ProcessorIds() : DiskSerials())
                .Select(value => new ManagementObject(words[1], value)).ToList());
        }

        public void Dispose()
        {
        }

        private static IEnumerable<string> ProcessorIds()
        {
            // The first processor's identifying lines; the others describe the same model.
            var lines = File.ReadLines("/proc/cpuinfo").TakeWhile(line => line.Trim().Length > 0)
                .Select(line => line.Split(new[] { ':' }, 2)).Where(pair => pair.Length == 2 && ProcessorKeys.Contains(pair[0].Trim()));
            yield return string.Concat(lines.Select(pair => pair[1].Trim()));
        }

        private static IEnumerable<string> DiskSerials()
        {
            var serials = Directory.GetDirectories("/sys/block")
                .SelectMany(disk => new[] { Path.Combine(disk, "serial"), Path.Combine(disk, "device", "serial") })
                .Where(File.Exists).Select(file => File.ReadAllText(file).Trim()).Where(serial => serial.Length > 0).ToList();
            if (!serials.Any())
                serials.Add(File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName);
            return serials;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public ManagementObjectCollection(IEnumerable<ManagementObject> objects) : base(objects)
        {
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        private readonly string property;
        private readonly string value;

        public ManagementObject(string property, string value)
        {
            this.property = property;
            this.value = value;
        }

        public object this[string name] => name == property && value.Length > 0 ? value : null;
    }
}
