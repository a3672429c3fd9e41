/*
 * Holds the name of the library definition file, the icons folder name and the header node names.
 * XmlReader uses each header name both as a node name in its XPath and as the key of the header
 * dictionary it fills.
 */
namespace Welnevan.LibraryManager
{
    static class Constants
    {
        public const string LIBRARIES_PATH = @"\Libraries.xml";
        public const string ICONS_PATH = "Icons";

        // Header loaded from xml file
        public const string RENVIREN_VERSION = "RenviRen_Version";
        public const string APPLICATION_VERSION = "Application_Version";
        public const string CONTENT_VERSION = "Content_Version";
        public const string PRODUCT_INFO = "Product_Information";
        public const string MANUFACTURER_INFO = "Manufacturer_Info";
        public const string APPLICATION_INFO = "Application_Info";
    }
}
