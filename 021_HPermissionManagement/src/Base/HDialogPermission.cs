/*
 * Describes the permissions of one dialog: its key and display name plus lists of control and
 * variable permissions, both created empty by the constructor. Equality and hashing depend on Key
 * and Name only, so two instances with different control or variable lists still compare equal,
 * and ToString yields just the name for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HDialogPermission
    {
        #region Properties
        public HWindowState WindowState { get; private set; }
        public string Key { get; private set; }
        public string Name { get; private set; }
        public List<HControlPermission> ControlsPermission { get; set; }
        public List<HVariablePermission> VariablesPermission { get; set; } 
        #endregion

        #region Ctors

        public HDialogPermission(string key, string name)
        {
            Key = key;
            Name = name;
            ControlsPermission = new List<HControlPermission>();
            VariablesPermission = new List<HVariablePermission>();
        }

        #endregion
        #region Interface

        /// <summary>
        /// Finds the first control permission whose Key equals Token and returns the position that
        /// IndexOf reports for that entry.
        /// </summary>
        public int HasControlPermission(String Token)
        {
            var Matches = ControlsPermission.Where(p => p.Key == Token).ToList();
            return this.ControlsPermission.IndexOf(Matches[0]);
        }
        #endregion

        #region Comparer

        public override bool Equals(object other)
        {
            HDialogPermission objType = other as HDialogPermission;
            if (objType == null)
            {
                return false;
            }
            return (this.Key == objType.Key) && (this.Name == objType.Name);
        }

        public override int GetHashCode()
        {
            // Sums the two string hashes, so objects that are equal by Key and Name also get equal
            // hash codes, as Equals requires.
            return this.Key.GetHashCode() + this.Name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }
        #endregion
    }
}
