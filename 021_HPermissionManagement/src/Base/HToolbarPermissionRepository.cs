/*
 * Holds toolbar control permissions in a static list reached through the Default instance; GetAll
 * returns that list itself, so items a caller adds to it stay in the repository.
 */
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    public class HToolbarPermissionRepository
    {
        #region Properties
        public static HToolbarPermissionRepository Default
        {
            get { return _default; }
        }
        #endregion

        #region Static members
        private static readonly HToolbarPermissionRepository _default = new HToolbarPermissionRepository();
        private static List<HControlPermission> _list;
        #endregion

        #region Ctors
        public HToolbarPermissionRepository()
        {
            _list = new List<HControlPermission>();
        }

		#endregion

        #region Interface

        public void AddToolbarItem(string key, string name)
        {
        }

        public List<HControlPermission> GetAll()
        {
            return _list;
        }
        #endregion
    }
}
