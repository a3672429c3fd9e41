/*
 * Holds a complete permission set: menu, data-type, dialog, system variable, context menu and
 * toolbar permissions, plus free-text notes. HPermisionToken pairs a token type with a code and an
 * optional parent code. The constructor creates every list empty, Clear empties all six lists in
 * place, and CopyFrom points this object at another object's lists.
 */
using System;
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    public enum HPermissionTokenType
    {
        CONTROL_PERMISSION_TOKEN
    }

    public class HPermisionToken
    {
        public HPermissionTokenType TokenType { get; set; }
        public string Code { get; set; }
        public string ParentCode { get; set; }

        public HPermisionToken(HPermissionTokenType tokenType, string code, string parentCode)
        {
            Code = code;
            TokenType = tokenType;
            this.ParentCode = parentCode;
        }

        /// <summary>
        /// ParentCode stays null when this constructor is used.
        /// </summary>
        public HPermisionToken(HPermissionTokenType tokenType, string code)
        {
            Code = code;
            TokenType = tokenType;
        }
    }

    [Serializable]
    public class HPermission
    {
        #region Properties
        public List<HMenuItemPermission> MenuItemPermissions { get; set; }
        public List<HDataTypePermission> DataTypePermissions { get; set; }
        public List<HDialogPermission> DialogPermissions { get; set; }
        public List<HVariablePermission> SystemVariables { get; set; }
        public List<HContextMenuItemPermission> ContextMenuPermissions { get; set; }
        public List<HControlPermission> ToolbarPermissions { get; set; } 
        public string Notes { get; set; }
        #endregion

        #region Ctors
        public HPermission()
        {
            MenuItemPermissions = new List<HMenuItemPermission>();
            DataTypePermissions = new List<HDataTypePermission>();
            DialogPermissions = new List<HDialogPermission>();
            SystemVariables = new List<HVariablePermission>();
            ContextMenuPermissions = new List<HContextMenuItemPermission>();
            ToolbarPermissions = new List<HControlPermission>();
        }
        #endregion
        #region Interface

        /// <summary>
        /// Empties the existing list objects instead of replacing them, so any other holder of the
        /// same lists sees them emptied too; Notes keeps its value.
        /// </summary>
        public void Clear()
        {
            MenuItemPermissions.Clear();
            DataTypePermissions.Clear();
            DialogPermissions.Clear();
            SystemVariables.Clear();
            ContextMenuPermissions.Clear();
            ToolbarPermissions.Clear();

        }

        /// <summary>
        /// Assigns references, not copies, so afterwards both objects share the same lists; passing
        /// the object itself returns at once.
        /// </summary>
        public void CopyFrom(HPermission permission)
        {
            if (this == permission) return;
            MenuItemPermissions = permission.MenuItemPermissions;
            DataTypePermissions = permission.DataTypePermissions;
            DialogPermissions = permission.DialogPermissions;
            SystemVariables = permission.SystemVariables;
            ContextMenuPermissions = permission.ContextMenuPermissions;
            ToolbarPermissions = permission.ToolbarPermissions;


        }


        #endregion
    }
}
