/*
 * Holds an application's name, organization and version as plain public fields.
 */
namespace ConstructionExport.IFC
{
    public class ApplicationInfo
    {
        public string ApplicationName;
        public string ApplicationOrganization;
        public string ApplicationVersion;
    }
}
