/*
 * Static record of the super user name and the current user name; IsSuperUser() checks whether the
 * two match, and HPermissionRepository uses it to skip data-type and token checks.
 */
namespace HPermissionManagement.Base
{
    public static class HSuperUser
    {

        static string superUserName = "";
        static string currentUser = "";
        public static void SetSuperUser(string userName)
        {
            // Empty names are ignored, so the earlier value stays in place.
            if (userName != string.Empty)
                superUserName = userName;
        }

        public static void SetCurrentUser(string userName)
        {
            if (userName != string.Empty)
                currentUser = userName;
        }

        public static bool IsSuperUser(string userName)
        {
            // Until a non-empty super user name has been set, this returns false for every name.
            return superUserName != string.Empty && superUserName == userName;
        }

        public static bool IsSuperUser()
        {
            return IsSuperUser(currentUser);
        }


    }
}
