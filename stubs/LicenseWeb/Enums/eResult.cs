// Licence web service stand-in (stubs/LicenseWeb): the result codes of the service, as the callers name them.
// The numbers follow the messages of VELRANEX's licence dialog (3 invalid key, 7 blocked, 8 expired).
namespace LicenseWeb.Enums
{
    public enum eResult
    {
        OK = 0,
        ServerDown = 1,
        LicenseEmpty = 2,
        LicenseInvalidSerialKey = 3,
        LicenseBlacklisted = 7,
        LicenseExpired = 8,
        ProductExpired = 15,
        ProductDisabled = 16,
        LicenseNoSeatAvailable = 17,
        LicenseFileCorrupted = 18,
    }
}
