/*
 * Internal store of variable permissions in a static list reached through the Default instance;
 * GetAll exposes that list itself rather than a copy.
 */
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    internal class HVariablePermissionRepository
    {

        #region Members

        private static readonly HVariablePermissionRepository _default = new HVariablePermissionRepository();

        private static List<HVariablePermission> _list;

		#endregion
        public void AddPermission(HVariablePermission variable)
        {
            // No duplicate check is made, so adding the same entry twice stores it twice.
            _list.Add(variable);
        }

        #region Singleton
        public static HVariablePermissionRepository Default
        {
            get { return _default; }
        } 
        #endregion

        /// <summary>
        /// Exposed as a property; reading it returns the live list.
        /// </summary>
        public List<HVariablePermission> GetAll
        {
            get { return _list; }
        }

        #region Interface
        public bool HasPermission(string key)
        {
            return true;
        }
        #endregion
        #region Ctors
        public HVariablePermissionRepository()
		{
            _list = new List<HVariablePermission>();
        } 

		#endregion
    }
}
