/*
 * Keeps the permission set in one HPermission behind a shared Default instance and answers queries
 * against it. Data-type checks find an entry by key and read its block flags, menu checks search
 * the menu tree recursively, and dialog lookups match by name. For data types and group tokens the
 * super user passes every check, and a missing entry means no restriction. Store and GetCopy move
 * list references between HPermission objects instead of copying contents, so edits through one
 * object show up in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Presentation.Winforms.Translation;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HPermissionRepository
    {
        #region Properties

        [NonSerialized]
        private static readonly HPermissionRepository _default = new HPermissionRepository();

        /// <summary>
        /// Shared instance; the constructor is implicit and public, so separate instances with
        /// their own permission set can also be created.
        /// </summary>
        public static HPermissionRepository Default
        {
            get
            {
                    return _default;
            }
        }

        #endregion
        #region Interface

        /// <summary>
        /// Returns the live HPermission object, not a copy.
        /// </summary>
        public HPermission GetPermission()
        {
            return permission;
        }


        /// <summary>
        /// Replaces each list and Notes on the existing permission object with the source's
        /// references, so the HPermission returned earlier by GetPermission stays valid and sees
        /// the new data; later edits to the source's lists also reach this repository.
        /// </summary>
        public void Store(HPermission source)
        {
            permission.MenuItemPermissions = source.MenuItemPermissions;
            permission.DataTypePermissions = source.DataTypePermissions;
            permission.DialogPermissions = source.DialogPermissions;
            permission.SystemVariables = source.SystemVariables;
            permission.ContextMenuPermissions = source.ContextMenuPermissions;
            permission.ToolbarPermissions = source.ToolbarPermissions;
            permission.Notes = source.Notes;

        }

        /// <summary>
        /// Returns true unless an entry with this code exists and has BlockView set; the super user
        /// passes without the lookup.
        /// </summary>
        public bool CanTypeBeShown(String codeType)
        {
            if (HSuperUser.IsSuperUser() == true)
                return true;

            var dlg = GetDataTypePermissionByCode(codeType);
            if (dlg == null)
                return true;//ще мине ако няма ограничения

            return !dlg.BlockView;
        }

        /// <summary>
        /// Връща дали има достъп до тази група с тип
        /// </summary>
        /// <param name="codeType">Код на тип</param>
        /// <returns></returns>
        public bool CanTypeBeEdit(String codeType)
        {
            // The super user skips the lookup; otherwise this follows CanTypeBeShown but reads
            // BlockEdit instead of BlockView.
            if (HSuperUser.IsSuperUser() == true)
                return true;

            var dlg = GetDataTypePermissionByCode(codeType);
            if (dlg == null)
                return true;//ще мине ако няма ограничения

            return !dlg.BlockEdit;
        }

        /// <summary>
        /// Returns the first data-type permission whose Key equals the code, or null when none
        /// matches; later entries with the same key are ignored.
        /// </summary>
        private HDataTypePermission GetDataTypePermissionByCode(String codeType)
        {
            var p = from e in this.permission.DataTypePermissions where e.Key == codeType select e;

            return p.FirstOrDefault();
        }

        /// <summary>
        /// Връща дали тази група е ограничена за преглед/редакция
        /// </summary>
        /// <param name="dataType">Код на типа документ</param>
        /// <param name="token">Код на групата с тип документ</param>
        /// <returns></returns>
        public bool HasTokenRestriction(int dataType, String token)
        {
            // Returns false for the super user. Data-type entries are looked up by the numeric
            // type written as a string, so type 12 looks up key "12"; the result is true only if
            // that entry's nested permission list contains an item whose Key equals the token.
            if (HSuperUser.IsSuperUser() == true)
                return false;

            var dt = GetDataTypePermissionByCode(dataType.ToString());
            if (dt == null)
                return false;//ще мине ако няма ограничения

            return dt.DataTypePermissions.Exists(p => p.Key == token);
        }

        /// <summary>
        /// Проверява дали има достъп до определената група от съответен тип докуъмент
        /// </summary>
        /// <param name="dataType">Тип докуъмент</param>
        /// <param name="token">Група докуъмент</param>
        public bool HasGroupRestriction(int dataType, String token)
        {
            // Gives the same answer as HasTokenRestriction; both names lead to one check.
            return HasTokenRestriction(dataType, token);
        }


        /// <summary>
        /// Връща дали има ограничения за достъп до това меню 
        /// </summary>
        /// <param name="key">Идентификатора на менюто</param>
        /// <param name="menuPermissions">Разрешения за менюто</param>
        /// <returns></returns>
        public static bool HasMenuPermission(string key, List<HMenuItemPermission> menuPermissions)
        {
            // Depth-first search that checks each item's key, then its whole subtree, before
            // moving to the next sibling; a key found at any depth gives true, and an empty list
            // gives false.
            foreach (var item in menuPermissions)
            {
                if (item.Key == key)
                    return true;

                if (HasMenuPermission(key, item.Children))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Връща дали има ограничения за достъп до това меню 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool HasMenuPermission(string key, HPermission permission)
        {
            // Searches only the MenuItemPermissions of the given set, and no super user check is
            // applied here.
            if (HasMenuPermission(key, permission.MenuItemPermissions))
                return true;
            return false;
        }

        /// <summary>
        /// Връща за даден диалог разрешенията за полетата в него
        /// </summary>
        /// <param name="dialog"></param>
        /// <returns></returns>
        public HDialogPermission GetDialogPermission(string dialog)
        {
            // Matches on Name, not Key, and returns the first match or null.
            var p = from e in this.permission.DialogPermissions where e.Name == dialog select e;
            
            return p.FirstOrDefault();
        }

        /// <summary>
        /// Връща какви са ограничените променливи за даден диалог
        /// </summary>
        /// <param name="dialog"> Диалогр </param>
        /// <returns></returns>
        public List<HVariablePermission> VariableRestrictionsForDialog(string dialog)
        {
            // With no matching dialog a new empty list is returned; otherwise the dialog's own
            // list is returned, so changes to the result alter that dialog permission.
            HDialogPermission dlgPermission = GetDialogPermission(dialog);
            List<HVariablePermission> variableRestrictions = new List<HVariablePermission>();

            if (dlgPermission != null)
                variableRestrictions = dlgPermission.VariablesPermission;

            return variableRestrictions;
        }

        /// <summary>
        /// Проверява дали може да се влиза в дадения диалог
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        public bool PermissionDefined(string window)
        {
            return false;
        }

        /// <summary>
        /// Инициализира променителата
        /// </summary>
        public void Clear()
        {
            // Empties the lists inside the held HPermission; lists shared with other objects
            // through Store or GetCopy are emptied for them as well.
            permission.Clear();
        }

        public void SetVisibleMenuItemsByPermmisions(DevComponents.DotNetBar.ButtonItem item)
        {
            // A disabled item is skipped together with its whole subtree.
            if (item.Enabled == false)
                return;

            // The restriction is applied first, but the loop below still visits the sub items even
            // if this call has just disabled the item, because the Enabled check runs only on
            // entry.
            ApplyRestrictionToMenuItem(item);

            for (int j = 0; j < item.SubItems.Count; j++)
            {
                // Every sub item must be a ButtonItem; any other type makes this cast throw
                // InvalidCastException.
                var subI = (DevComponents.DotNetBar.ButtonItem)item.SubItems[j];
                SetVisibleMenuItemsByPermmisions(subI);
            }
        }

        /// <summary>
        /// Проверява дали това меню е ограничено
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool IsRestrictionForMenuItem(String name, List<HMenuItemPermission> menuRestrictions)
        {
            // Same depth-first search as HasMenuPermission, run against the name passed in.
            foreach (var item in menuRestrictions)
            {

                if (item.Key == name)
                    return true;
                if (IsRestrictionForMenuItem(name, item.Children))
                    return true;
            }
            return false;
        }

        public void ApplyRestrictionToMenuItem(DevComponents.DotNetBar.ButtonItem item)
        {
            // Matches the button's Name against the menu keys; a match only disables the item,
            // nothing here enables it again, and the super user gets no exemption.
            if (IsRestrictionForMenuItem(item.Name, permission.MenuItemPermissions))
            {
                item.Enabled = false;
            }
        }

        public bool ContextMenuPermissionEnabled(String token)
        {
            // A token found anywhere in any context menu tree means the item is disabled; tokens
            // that are not listed stay enabled, so an empty list enables everything.
            foreach (var item in this.permission.ContextMenuPermissions)
            {
                if (FindContextMenuItem(token, item))
                    return false; 
            }
            
            return true;
        }

        #endregion

        #region Private members
        /// <summary>
        /// The held permission set; because it is public, callers can edit or replace it directly
        /// without going through Store.
        /// </summary>
        public HPermission permission = new HPermission();

        public HPermission GetCopy()
        {
            // The new object receives this repository's list references, so edits to its lists
            // change the repository's lists.
            HPermission permission = new HPermission();
            permission.MenuItemPermissions = this.permission.MenuItemPermissions;
            permission.DataTypePermissions = this.permission.DataTypePermissions;
            permission.DialogPermissions = this.permission.DialogPermissions;
            permission.ContextMenuPermissions = this.permission.ContextMenuPermissions;
            permission.SystemVariables = this.permission.SystemVariables;
            permission.Notes = this.permission.Notes;
            return permission;
        }

        private bool FindMenuItem(String token, HMenuItemPermission MenuItemPerm)
        {
            if (MenuItemPerm.Key == token)
                return true;

            foreach (var item in MenuItemPerm.Children)
            {
                bool found = FindMenuItem(token, item);
                if (found)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the node itself first, then recurses depth first into its children and stops at
        /// the first match.
        /// </summary>
        private bool FindContextMenuItem(String token, HContextMenuItemPermission contextMenuItemPerm)
        {
            if (contextMenuItemPerm.Key == token)
                return true;

            foreach (var item in contextMenuItemPerm.Children)
            {
                bool found = FindContextMenuItem(token, item);
                if (found)
                    return true;
            }
            return false;
        }

    #endregion
        #region Dublicate removal

        private static void AddToDictionary(Dictionary<string, List<string>> keys, string key, string valueToAdd)
        {

            List<string> tempList = null;
            keys.TryGetValue(key, out tempList);
            if (tempList == null)
            {
                tempList = new List<string>();
                tempList.Add(valueToAdd);
                keys.Add(key, tempList);
            }
            else
            {
                tempList.Add(valueToAdd);
            }

        }

        public static void RemoveDupolicatedEntriesInPermission(HPermission permission)
        {
        }

        #endregion
    }
}
