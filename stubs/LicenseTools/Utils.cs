// Licence tools stand-in (stubs/LicenseTools): machine ids (the network adapters' addresses, else the machine
// name) and the licence data directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace LicenseTools
{
    public static class Utils
    {
        public static List<string> GetComputerIds()
        {
            var ids = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .Where(a => a.Length > 0 && a.Trim('0').Length > 0)
                .Distinct().OrderBy(a => a).ToList();
            if (ids.Count == 0) ids.Add(Environment.MachineName);
            return ids;
        }

        public static string ConcatStringList(List<string> values) => string.Join(";", values);

        /// <summary>The licence data folder, for the current user or for all users of the machine.</summary>
        public static string GetApplicationDataDirectory(bool currentUser)
        {
            var root = Environment.GetFolderPath(currentUser
                ? Environment.SpecialFolder.ApplicationData
                : Environment.SpecialFolder.CommonApplicationData);
            return Path.Combine(root, "LicenseTools");
        }
    }
}
