/*
 * Pairs a role key and its name, held as a LanguageItemListWrapper, with the role's permission
 * set; only the constructor sets key and name, while the permission set can be replaced later.
 */
using Presentation.Winforms.Translation;

namespace HPermissionManagement.Base
{
    public class HRole
    {
        #region Properties
        public string Key { get; private set; }
        public LanguageItemListWrapper Name { get; private set; }
        public HPermission permission { get; set; }
        #endregion

        #region Ctors
        public HRole(string key, LanguageItemListWrapper languageItemList, HPermission permission)
        {
            this.permission = permission;
            Key = key;
            Name = languageItemList;
        }

		#endregion
    }
}
