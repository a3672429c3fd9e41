/*
 * Models context menu items as a tree for permission editing and keeps the root items in a
 * repository. Top-level items are added by key; sub-items are attached by searching the tree for
 * the parent key. Equality and hashing use only Key and Name.
 */
using System;
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HContextMenuItemPermission
    {
        public HContextMenuItemPermission(string key, string name, string parentKey, params HContextMenuItemPermission[] children)
        {
            Key = key;
            Name = name;
            ParentKey = parentKey;

            // Copies the params array into a new list, so calling it with no children gives an
            // empty list, never null.
            Children = new List<HContextMenuItemPermission>(children);
        }

        public void AddChild(HContextMenuItemPermission child)
        {
            Children.Add(child);
        }

        public string ParentKey { get; private set; }
        
        public string Key { get; private set; }

        public string Name { get; private set; }

        public List<HContextMenuItemPermission> Children { get; private set; }

        /// <summary>
        /// ParentKey and Children are ignored, so two items with the same key and name compare
        /// equal wherever they sit in the tree.
        /// </summary>
        public override bool Equals(object other)
        {
            HContextMenuItemPermission o = other as HContextMenuItemPermission;
            if (o == null)
            {
                return false;
            }
            return (Key == o.Key && Name == o.Name);
        }

        public override int GetHashCode()
        {
            // Throws NullReferenceException if Key or Name is null.
            return (Key.GetHashCode() + Name.GetHashCode());
        }

        public override string ToString()
        {
            return (Name + " [" + Key + "]");
        }
    }

    public class HContextMenuPermissionRepository
    {
        private static readonly HContextMenuPermissionRepository _default = new HContextMenuPermissionRepository();

        /// <summary>
        /// Static, so each constructor call resets it for every instance, Default included.
        /// </summary>
        private static List<HContextMenuItemPermission> _list;

        public HContextMenuPermissionRepository()
        {
            _list = new List<HContextMenuItemPermission>();
        }

        public static HContextMenuPermissionRepository Default
        {
            get
            {
                return _default;
            }
        }

        public void AddMainMenuItem(string key, string name)
        {
            // Roots get an empty ParentKey.
            HContextMenuItemPermission item = new HContextMenuItemPermission(key, name, "");
            _list.Add(item);
        }

        public void AddSubMenuItem(string parent_key, string key, string name)
        {
            AddSubMenuItem(parent_key, key, name, _list);
        }
        /// <summary>
        /// Searches depth-first. A match ends the loop only at its own level, while callers above
        /// keep scanning their later siblings. If no item has parent_key, nothing is added and no
        /// error is raised.
        /// </summary>
        public void AddSubMenuItem(string parent_key, string key, string name, List<HContextMenuItemPermission> list)
        {
            foreach (HContextMenuItemPermission item in list)
            {
                if (item.Key.Equals(parent_key))
                {
                    HContextMenuItemPermission cItem = new HContextMenuItemPermission(key, name, parent_key);
                    item.AddChild(cItem);
                    return;
                }
                else
                {
                    // Recurses into each non-matching item's children before moving on to its next
                    // sibling.
                    AddSubMenuItem(parent_key, key, name, item.Children);
                }
            }
        }

        public List<HContextMenuItemPermission> GetAll()
        {
            // Returns the live root list, not a copy.
            return _list;
        }
    }
}
