// Licence web service stand-in (stubs/LicenseWeb): the licence data a seat server keeps per product.
using System.Collections.Generic;

namespace LicenseWeb.Models
{
    public class LicenseFile
    {
        public string SerialKey { get; set; }
        public bool AutomaticallyRenewed { get; set; }
        public uint AvailableSeats { get; set; }
        public string ExpirationDate { get; set; }
        public string OfflineDateLimit { get; set; }
        public bool IsSpecial { get; set; }
        public bool IsOffline { get; set; }
        public List<int> ModulesActivated { get; set; }

        public LicenseFile Clone()
        {
            var copy = (LicenseFile)MemberwiseClone();
            copy.ModulesActivated = ModulesActivated == null ? null : new List<int>(ModulesActivated);
            return copy;
        }
    }
}
