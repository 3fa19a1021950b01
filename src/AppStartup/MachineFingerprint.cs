/*
 * Builds a hardware fingerprint by joining three values with Delimeter and passing the result to
 * CalculateSHA256Hash: the first processor ID, the first disk serial number and the MAC address of
 * the first network adapter that is up. None of the readers fails when nothing is found. The
 * processor and disk readers return an empty string, and the MAC reader returns only its prefix,
 * so a hash is still produced on a machine that lacks one of the values.
 */
using System.Net.NetworkInformation;
using System.Text;
using static OrdersManager.Tools.Extensions;
using System.Linq;
using System.Management;

namespace AppStartup
{
    class MachineFingerprint
    {
        public static string ComputeFingerprint()
        {
            var hashedProperties = new StringBuilder();
            hashedProperties.Append(GetCpuId())
                .Append(Delimeter)
                .Append(GetDiskSeriak())
                .Append(Delimeter)
                .Append(GetMac());
            return CalculateSHA256Hash(hashedProperties.ToString());
        }

        private static string GetCpuId()
        {
            // This WMI query returns the first processor that reports a non-null ProcessorID, so
            // on a machine with several processors only one of them contributes. It returns an
            // empty string when none reports one.
            using (var searcher = new ManagementObjectSearcher("SELECT ProcessorID FROM Win32_Processor"))
            using (var results = searcher.Get())
                foreach (ManagementObject obj in results)
                    if (obj["ProcessorID"] != null)
                        return obj["ProcessorID"].ToString();
            return string.Empty;
        }

        private static string GetDiskSeriak()
        {
            // Only the first disk drive with a serial number is used, so the result depends on the
            // order in which WMI lists the drives.
            using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_DiskDrive"))
            using (var results = searcher.Get())
                foreach (ManagementObject obj in results)
                    if (obj["SerialNumber"] != null)
                        return obj["SerialNumber"].ToString();
            return string.Empty;
        }

        private static string GetMac()
        {
            // The output starts with Constants.SplittingString and gets the physical address of
            // the first adapter whose status is Up. When no adapter is up, only the prefix is
            // returned.
            string output = Constants.SplittingString;
            // The order of adapters from GetAllNetworkInterfaces decides which MAC is used, so
            // enabling or disabling an adapter can change the fingerprint.
            var interfacesId = NetworkInterface.GetAllNetworkInterfaces().ToList();
            foreach (var adapter in interfacesId)
            {
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    output += adapter.GetPhysicalAddress().ToString();
                    break;
                }
            }
            return output;
        }
    }
}
