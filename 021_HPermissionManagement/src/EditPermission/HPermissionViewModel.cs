/*
 * Edits the permission set of one role for a WinForms screen. The constructor takes the role and
 * builds child view models for menu items, data types, dialogs, context menus, toolbars and system
 * variables, drawing on repositories and on the role's existing permission. The UI changes those
 * child view models. Reading Permission then walks them and gathers their state back into an
 * HPermission, either by refilling the role's existing object or by building a new one. Setters
 * raise a change notification only when the value really changes. Name text goes through a
 * language item list with a flag that depends on whether Key starts with "K".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HPermissionManagement.Base;
using Presentation.Winforms.Translation;

namespace HPermissionManagement.EditPermission
{
    public class HPermissionViewModel : ViewModelBase
    {
        private HRole _role;
        private List<HDataTypePermissionViewModel> _dataTypePermissions;
        /// <summary>
        /// Null when the role has no permission yet. This decides IsEditable and whether the
        /// Permission getter fills this object or creates a new one.
        /// </summary>
        private HPermission _permission;
        private string _key;
        private LanguageItemListWrapper _name;
        private bool isActive;
        private List<HMenuItemPermissionViewModel> _menuItemPermissions;
        private List<HDialogPermissionViewModel> _dialogPermissions;
        private HDialogPermissionViewModel _selectedDialogPermission;
        private List<HVariablePermissionViewModel> _systemVariablePermissions;
        private List<HContextMenuItemPermissionViewModel> _contextMenuPermissions;
        private List<HToolbarPermissionViewModel> _toolbarPermissions;
        private string _notes;

        /// <summary>
        /// Key is assigned first because the Name getter reads _key. Key must have at least one
        /// character, since Substring(0, 1) throws on an empty string.
        /// </summary>
        public HPermissionViewModel(HRole role)
        {
            Key = role.Key;
            _name = role.Name;
            Name = _name.GetTextInCurrentLanguage(Key.Substring(0, 1) == "K");
            _role = role;
            _permission = role.permission;

            // Menu items, dialogs, context menus and toolbars list every item their repository
            // knows. Each is paired with _permission, which may be null. Data types and system
            // variables come only from an existing permission.
            MenuItemPermissions = HMenuItemPermissionRepository.Default.GetAll().Select(mip => new HMenuItemPermissionViewModel(_permission, mip)).ToList();
            // With no permission the list starts empty, so AddOrUpdateDataTypePermission can still
            // add to it later.
            DataTypePermissions = _permission != null ? _permission.DataTypePermissions.Select(perm => new HDataTypePermissionViewModel(perm, false)).ToList() : new List<HDataTypePermissionViewModel>();
            DialogPermissions = HApplicationDialogRepository.Default.GetAll().Select(ad => new HDialogPermissionViewModel(_permission, ad)).ToList();
            ContextMenuPermissions = HContextMenuPermissionRepository.Default.GetAll().Select(cm => new HContextMenuItemPermissionViewModel(_permission, cm)).ToList();
            ToolbarPermissions = HToolbarPermissionRepository.Default.GetAll().Select(cm => new HToolbarPermissionViewModel(_permission, cm)).ToList();

            if (_permission != null)
            {
                Notes = _permission.Notes;
                SystemVariablePermissions = _permission.SystemVariables.Select(sv => new HVariablePermissionViewModel(_permission, sv)).ToList();
            }
            else

                SystemVariablePermissions = new List<HVariablePermissionViewModel>();
        }

        /// <summary>
        /// Matches on DataTypeId. The first match keeps its view model and only gets the new access
        /// values. A data type not yet listed gets a new view model built with true, whereas the
        /// constructor builds existing ones with false.
        /// </summary>
        public void AddOrUpdateDataTypePermission(HDataTypePermission dataTypePermission)
        {
            HDataTypePermissionViewModel oldPermission = _dataTypePermissions.FirstOrDefault(item => item.DataTypePermission.DataTypeId == dataTypePermission.DataTypeId);
            if (oldPermission == null)
                _dataTypePermissions.Add(new HDataTypePermissionViewModel(dataTypePermission, true));
            else
                oldPermission.UpdatePermissionAccess(dataTypePermission.DataTypePermissions);
        }

        public List<HDataTypePermissionViewModel> DataTypePermissions
        {
            get { return _dataTypePermissions; }
            set
            {
                _dataTypePermissions = value;
            }
        }

        /// <summary>
        /// Every read rebuilds all lists from the current view-model state. When a permission
        /// already exists, each read also overwrites that object's lists and notes as a side
        /// effect.
        /// </summary>
        public HPermission Permission
        {
            get
            {
                List<HDataTypePermission> dataTypePermissions = new List<HDataTypePermission>();
                foreach (HDataTypePermissionViewModel dp in DataTypePermissions)
                {
                    // A data type whose CollectRestrictions returns null is left out of the
                    // result.
                    HDataTypePermission permission = dp.CollectRestrictions();
                    if (permission != null)
                        dataTypePermissions.Add(permission);
                }

                List<HMenuItemPermission> menuItemPermissions = new List<HMenuItemPermission>();
                // A breadth-first queue reaches menu items at every depth. Only unchecked items
                // are recorded. For example, a checked root with one unchecked child yields just
                // the child's permission.
                Queue<HMenuItemPermissionViewModel> pending = new Queue<HMenuItemPermissionViewModel>();
                MenuItemPermissions.ForEach(p => pending.Enqueue(p));
                while (pending.Count > 0)
                {
                    HMenuItemPermissionViewModel menuitem = pending.Dequeue();
                    menuitem.Children.ForEach(p => pending.Enqueue(p));
                    if (!menuitem.IsChecked)
                        menuItemPermissions.Add(menuitem.MenuItemPermission);
                }

                // Dialogs use the opposite test to menus, context menus and toolbars: here the
                // checked entries are collected.
                List<HDialogPermission> dialogPermissions = DialogPermissions.Where(p => p.IsChecked).Select(p => p.DialogPermission).ToList();
                // Every system variable is carried over regardless of any check state.
                List<HVariablePermission> systemVariablePermissions = SystemVariablePermissions.Select(p => p.SystemVariablePermission).ToList();

                // A top-level context menu item is added if unchecked, followed by its unchecked
                // descendants at any depth, which SelectContextMenuNodes gathers.
                List<HContextMenuItemPermissionViewModel> pendingContexMenus = new List<HContextMenuItemPermissionViewModel>();
                foreach (var contexmMenuItem in ContextMenuPermissions)
                {
                    if (!contexmMenuItem.IsChecked)
                        pendingContexMenus.Add(contexmMenuItem);
                    pendingContexMenus.AddRange(SelectContextMenuNodes(contexmMenuItem));
                }

                List<HContextMenuItemPermission> contextMenuPermissions = pendingContexMenus.Select(p => p.ContextMenuItemPermission).ToList();
                List<HControlPermission> toolbarPermissions = ToolbarPermissions.Where(p => !p.IsChecked).Select(p => p.Permission).ToList();

                // A new permission is only built when both Key and Name are non-empty. Otherwise
                // the getter returns null, so callers must handle a null result.
                if (_permission == null)
                {
                    if (!String.IsNullOrEmpty(Key) && !String.IsNullOrEmpty(Name))
                        return new HPermission
                        {
                            MenuItemPermissions = menuItemPermissions,
                            DataTypePermissions = dataTypePermissions,
                            DialogPermissions = dialogPermissions,
                            SystemVariables = systemVariablePermissions,
                            ContextMenuPermissions = contextMenuPermissions,
                            ToolbarPermissions = toolbarPermissions,
                            Notes = Notes,
                        };
                    return null;
                }

                // The role's existing permission object is changed in place and returned, so the
                // role sees the new lists without any further assignment.
                _permission.MenuItemPermissions = menuItemPermissions;
                _permission.DataTypePermissions = dataTypePermissions;
                _permission.DialogPermissions = dialogPermissions;
                _permission.SystemVariables = systemVariablePermissions;
                _permission.ContextMenuPermissions = contextMenuPermissions;
                _permission.ToolbarPermissions = toolbarPermissions;
                _permission.Notes = Notes;
                return _permission;
            }
        }

        /// <summary>
        /// Only a role that had no permission at construction counts as editable. The value never
        /// changes afterwards because _permission is not reassigned.
        /// </summary>
        public bool IsEditable { get { return _permission == null; } }

        public string Key
        {
            get { return _key; }
            set
            {
                if (_key != value)
                {
                    _key = value;
                    OnPropertyChanged("Key");
                }
            }
        }

        /// <summary>
        /// Raises the notification only when the language item list reports that an edit took
        /// place.
        /// </summary>
        public void EditName()
        {
            if (_name.EditLanguageItemList())
                OnPropertyChanged("Name");
        }

        public string Name
        {
            // The "K" flag is worked out from _key on every access, so changing Key can change
            // which text Name reads and writes.
            get { return _name.GetTextInCurrentLanguage(_key.Substring(0, 1) == "K"); }
            set
            {
                // The text is written and announced only when it differs from what is currently
                // stored under the same flag.
                if (_name.GetTextInCurrentLanguage(_key.Substring(0, 1) == "K") != value)
                {
                    _name.SetTextInCurrentLanguage(value, _key.Substring(0, 1) == "K");
                    OnPropertyChanged("Name");
                }
            }
        }

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive != value)
                {
                    isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        public List<HMenuItemPermissionViewModel> MenuItemPermissions
        {
            get { return _menuItemPermissions; }
            set
            {
                if (_menuItemPermissions != value)
                {
                    _menuItemPermissions = value;
                    OnPropertyChanged("MenuItemPermissions");
                }
            }
        }

        public List<HDialogPermissionViewModel> DialogPermissions
        {
            get { return _dialogPermissions; }
            set
            {
                if (_dialogPermissions != value)
                {
                    _dialogPermissions = value;
                    OnPropertyChanged("DialogPermissions");
                }
            }
        }

        public HDialogPermissionViewModel SelectedDialogPermission
        {
            get { return _selectedDialogPermission; }
            set
            {
                if (_selectedDialogPermission != value)
                {
                    _selectedDialogPermission = value;
                    // CanEditDialogPermissions is derived from the selection, so it is announced
                    // together with it.
                    OnPropertyChanged("SelectedDialogPermission");
                    OnPropertyChanged("CanEditDialogPermissions");
                }
            }
        }


        public List<HVariablePermissionViewModel> SystemVariablePermissions
        {
            get { return _systemVariablePermissions; }
            // Private, so the list is only replaced inside this class. Callers can still add to or
            // change the list they get back.
            private set
            {
                if (_systemVariablePermissions != value)
                {
                    _systemVariablePermissions = value;
                    OnPropertyChanged("SystemVariablePermissions");
                }
            }
        }

        public List<HContextMenuItemPermissionViewModel> ContextMenuPermissions
        {
            get { return _contextMenuPermissions; }
            set
            {
                if (_contextMenuPermissions != value)
                {
                    _contextMenuPermissions = value;
                    OnPropertyChanged("ContextMenuPermissions");
                }
            }
        }

        public List<HToolbarPermissionViewModel> ToolbarPermissions
        {
            get { return _toolbarPermissions; }
            set
            {
                if (_toolbarPermissions != value)
                {
                    _toolbarPermissions = value;
                    OnPropertyChanged("ToolbarPermissions");
                }
            }
        }

        public bool CanEditDialogPermissions { get { return SelectedDialogPermission != null; } }

        public string Notes
        {
            get { return _notes; }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }

        /// <summary>
        /// Returns the unchecked descendants of a node, not the node itself. Each level's unchecked
        /// children come first, then the results of recursing into every child, whether checked or
        /// not. For example, if A has children B (unchecked) and C (checked), and C has child D
        /// (unchecked), the result is [B, D].
        /// </summary>
        private List<HContextMenuItemPermissionViewModel> SelectContextMenuNodes(HContextMenuItemPermissionViewModel contexmMenuItem)
        {
            List<HContextMenuItemPermissionViewModel> pendingContexMenus = new List<HContextMenuItemPermissionViewModel>();
            // The unchecked test applies only to what is added. Recursion still goes into checked
            // children, so unchecked grandchildren below a checked parent are collected too.
            pendingContexMenus.AddRange(contexmMenuItem.Children.Where(cm => !cm.IsChecked).ToList());
            foreach (var child in contexmMenuItem.Children)
            {
                pendingContexMenus.AddRange(SelectContextMenuNodes(child));
            }
            return pendingContexMenus;
        }
    }
}
