// Licence tools stand-in (stubs/LicenseTools): serial-key check. It always refuses: no key is valid here.
namespace LicenseTools
{
    public static class LicenseGeneration
    {
        /// <summary>What a valid key carries; a refused key gives an empty one.</summary>
        public class ExtractedData
        {
            public bool IsOnline { get; set; }
        }

        /// <summary>Always false: no serial key is accepted by this stand-in.</summary>
        public static bool IsSerialKeyValid(string serialKey, string computerId, out ExtractedData extractedData)
        {
            extractedData = new ExtractedData();
            return false;
        }
    }
}
