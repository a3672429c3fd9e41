/*
 * A node in a tree of menu permissions, each with a key, a display name and a list of child nodes.
 * CopyUniqueItems merges another tree into this one by adding new branches and recursing into
 * branches whose key already exists. Equality and hashing use Key and Name.
 */
using System;
using System.Collections.Generic;
using Presentation.Winforms.Translation;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HMenuItemPermission
    {
        #region Properties
        public string Key { get; private set; }
        public string Name { get; private set; }
        public List<HMenuItemPermission> Children { get; set; }
        #endregion

        #region Ctors
        public HMenuItemPermission(string key, string name)
        {
            Key = key;
            Name = name;
            Children = new List<HMenuItemPermission>();
        }

        public HMenuItemPermission(string key, string name, params HMenuItemPermission[] children)
        {
            Key = key;
            Name = name;
            Children = new List<HMenuItemPermission>(children);
        }
        #endregion

        #region Interface
        public void AddChild(HMenuItemPermission itm)
        {
            Children.Add(itm);
        }

        public override bool Equals(object other)
        {
            HMenuItemPermission objType = other as HMenuItemPermission;
            if (objType == null)
            {
                return false;
            }
            return (this.Key == objType.Key) && (this.Name == objType.Name);
        }

        /// <summary>
        /// Looks only among this node's direct children for one with the source's key. With no
        /// match the whole source subtree is added as is, sharing its objects; with a match only
        /// the source's children are merged into that child. Example: merging File{Open} into a
        /// node whose children are [File{Save}] finds File, then adds Open under it, giving
        /// File{Save, Open}.
        /// </summary>
        public void CopyUniqueItems(HMenuItemPermission srcPermission)
        {

            var itemFirst = Children.Find(delegate(HMenuItemPermission item) { return item.Key == srcPermission.Key; });
            if (itemFirst == null)
            {
                Children.Add(srcPermission);
                return;
            }
            foreach (var dst in srcPermission.Children)
                    itemFirst.CopyUniqueItems(dst);
        }

        public override int GetHashCode()
        {
            return this.Key.GetHashCode() + this.Name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name + " [" + this.Key + "]";
        } 
        #endregion
    }
}
