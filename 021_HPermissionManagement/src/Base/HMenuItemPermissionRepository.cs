/*
 * Builds a menu permission tree in a static list reached through the Default instance.
 * AddMainMenuItem appends a top-level entry, while AddSubMenuItem searches only the top two levels
 * for the parent, so the items it adds land on the second or third level. GetAll hands out the
 * list itself.
 */
using System;
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    public class HMenuItemPermissionRepository
    {
        #region Properties
        public static HMenuItemPermissionRepository Default
        {
            get { return _default; }
        }
        #endregion

        #region Static members
        private static readonly HMenuItemPermissionRepository _default = new HMenuItemPermissionRepository();
        private static List<HMenuItemPermission> _list;
        #endregion

        #region Ctors
        public HMenuItemPermissionRepository()
        {
            _list = new List<HMenuItemPermission>();
        }

		#endregion
        #region Interface

        public void AddMainMenuItem(string key, string name)
        {
            var item = new HMenuItemPermission(key, name);
            _list.Add(item);
        }

        /// <summary>
        /// A new child is created for every matching parent, so a parent key found several times
        /// gets a separate child under each; if no parent matches, nothing is added.
        /// </summary>
        public void AddSubMenuItem(string parent_key, string key, string name)
        {
            foreach (HMenuItemPermission item in _list)
            {
                if(item.Key.Equals(parent_key)==true)
                {
                    var childItem = new HMenuItemPermission(key, name);
                    item.AddChild(childItem);
                }
                else
                {
                    foreach (HMenuItemPermission subItem in item.Children)
                    {
                        if (subItem.Key.Equals(parent_key) == true)
                        {
                            var childItem = new HMenuItemPermission(key, name);
                            subItem.AddChild(childItem);
                        }
                    }
                }
            }
        }

        public List<HMenuItemPermission> GetAll()
        {
            // Returns the stored list itself, so changes made by the caller alter the repository's
            // contents.
            return _list;
        }
        #endregion
    }
}
