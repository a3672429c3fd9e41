/*
 * Holds a user name and an organization name as plain public fields.
 */
namespace ConstructionExport.IFC
{
    public class UserAndOrganizationInfo
    {
        public string UserName;
        public string OrganizationName;
    }
}
