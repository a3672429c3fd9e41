// Licence web service stand-in (stubs/LicenseWeb): the licence server is not called; every activation and every
// use of a licence is answered with a refusal (invalid serial key). Its settings are kept as set.
using LicenseWeb.Enums;
using LicenseWeb.Models;

namespace LicenseWeb
{
    public static class WebManager
    {
        public static string BaseUrl { get; set; }
        public static bool UseDevelopmentDatabase { get; set; }
        public static bool UseTimeOutProperty { get; set; }

        public static WSResponse ActivateLicense(string serialKey, string firstname, string lastname, string email,
            string computerIds, int productId, string mode, string exeVersion, string databaseVersion,
            string patchNumber1, string patchNumber2, string exePlateform) => refusal(serialKey);

        public static WSResponse UseLicense(string serialKey, string computerIds, int productId, string mode,
            string exeVersion, string databaseVersion, string patchNumber1, string patchNumber2,
            string exePlateform) => refusal(serialKey);

        private static WSResponse refusal(string serialKey) =>
            new WSResponse { Result = (int)eResult.LicenseInvalidSerialKey, SerialKey = serialKey };
    }
}
