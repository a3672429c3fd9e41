/*
 * Describes access to one variable: its key, an expression type number, and whether it may be
 * edited and shown. The values come only from the constructor and are read through the properties.
 * ToString shows the key together with the editable and visible flags.
 */
using System;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HVariablePermission
    {
        #region Fields
        private String key;
        private bool edit;
        private bool visible;
        private int expType;
        #endregion;

        #region Properties
        public String Key
        {
            get { return key; }
            private set { }
        }
        public bool Editable
        {
            get { return edit; }
            private set { }
        }
        public bool Visible
        {
            get { return visible; }
            private set { }
        }
        public int ExpressionType
        {
            get { return expType; }
            private set { }
        }
        #endregion

        #region Ctors
        public HVariablePermission(String key, int expType, bool edit, bool visible)
		{
            this.key = key; 
            this.edit = edit;
            this.visible = visible;
            this.expType = expType;
        } 
        #endregion

        #region comarer
        public override bool Equals(object other)
        {
            HVariablePermission objType = other as HVariablePermission;
            if (objType == null)
            {
                return false;
            }
            // Two permissions are equal only when key, expression type and both flags all match,
            // so the same key with different flags counts as a different entry.
            return (this.Key == objType.Key) && (this.expType == objType.expType) && (this.edit == objType.edit) && (this.visible == objType.visible);
        }

        public override int GetHashCode()
        {
            return this.Key.GetHashCode() + this.edit.ToString().GetHashCode()*10 + this.expType+this.edit.ToString().GetHashCode()*11;
        }

        public override string ToString()
        {
            return key + " [editable: "+ this.edit.ToString() + ", visible: " + this.visible.ToString() + "]";
        }
        #endregion
    }
}
