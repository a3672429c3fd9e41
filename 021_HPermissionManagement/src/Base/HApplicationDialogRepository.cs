/*
 * Builds the catalogue of dialogs that permissions can be set on. GetAll loads six dialog types by
 * assembly-qualified name, instantiates each one, and asks it for its name and variables flag
 * through HIPermission. It then appends six fixed MFC entries whose values are written out
 * directly. Callers reach it through the Default instance.
 */
using System;
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    public class HApplicationDialogRepository
    {
        /// <summary>
        /// Shared instance returned by Default; GetAll works on it without any setup call first.
        /// </summary>
        private static readonly HApplicationDialogRepository _default = new HApplicationDialogRepository();
        /// <summary>
        /// Only holds the list built by the latest GetAll call; each call replaces it.
        /// </summary>
        private List<HApplicationDialog> list;

        public static HApplicationDialogRepository Default
        {
            get
            {
                return _default;
            }
        }
        public List<HApplicationDialog> GetAll()
        {
            // A new list per call, so a list returned earlier is not changed by later calls.
            list = new List<HApplicationDialog>();

            Type type;
            object dialog;

            // Type.GetType returns null if the assembly or type cannot be resolved, and
            // Activator.CreateInstance then throws ArgumentNullException, so one missing dialog
            // stops the whole catalogue from being built.
            type = Type.GetType("Velranex.Dlg_WF_StaticsGlobalConfig, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            // Needs a public parameterless constructor; the cast below throws InvalidCastException
            // if the type does not implement HIPermission.
            dialog = Activator.CreateInstance(type);
            // The stored Type is the same assembly-qualified string used to load the dialog, so it
            // can be resolved again later; name and variables flag come from the live instance
            // before ClearLanguageText runs on it.
            list.Add(new HApplicationDialog("Velranex.Dlg_WF_StaticsGlobalConfig, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ((HIPermission)dialog).GetDialogName(), ((HIPermission)dialog).HasVariables(), PermControlType.Form));
            ((HIPermission)dialog).ClearLanguageText();

            type = Type.GetType("Velranex.Dlg_WU_Job, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            dialog = Activator.CreateInstance(type);
            list.Add(new HApplicationDialog("Velranex.Dlg_WU_Job, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ((HIPermission)dialog).GetDialogName(), ((HIPermission)dialog).HasVariables(), PermControlType.UserControl));
            ((HIPermission)dialog).ClearLanguageText();

            type = Type.GetType("Velranex.Dlg_WU_Role, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            dialog = Activator.CreateInstance(type);
            list.Add(new HApplicationDialog("Velranex.Dlg_WU_Role, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ((HIPermission)dialog).GetDialogName(), ((HIPermission)dialog).HasVariables(), PermControlType.UserControl));
            ((HIPermission)dialog).ClearLanguageText();

            type = Type.GetType("Velranex.Dlg_WU_Item, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            dialog = Activator.CreateInstance(type);
            list.Add(new HApplicationDialog("Velranex.Dlg_WU_Item, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ((HIPermission)dialog).GetDialogName(), ((HIPermission)dialog).HasVariables(), PermControlType.UserControl));
            ((HIPermission)dialog).ClearLanguageText();

            type = Type.GetType("Velranex.Dlg_WF_Order, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            dialog = Activator.CreateInstance(type);
            list.Add(new HApplicationDialog("Velranex.Dlg_WF_Order, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ((HIPermission)dialog).GetDialogName(), ((HIPermission)dialog).HasVariables(), PermControlType.Form));
            ((HIPermission)dialog).ClearLanguageText();

            type = Type.GetType("HDialogs.GlassPanelTable.Dlg_WU_GlassPanelTable, HDialogs, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            dialog = Activator.CreateInstance(type);
            list.Add(new HApplicationDialog("HDialogs.GlassPanelTable.Dlg_WU_GlassPanelTable, HDialogs, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ((HIPermission)dialog).GetDialogName(), ((HIPermission)dialog).HasVariables(), PermControlType.UserControl));
            ((HIPermission)dialog).ClearLanguageText();

            // MFC entries are not instantiated: Type holds a numeric string instead of a .NET type
            // name, the name is a fixed English text, and Variables is always false.
            list.Add(new HApplicationDialog("113", "Configuration", false, PermControlType.MFC));
            list.Add(new HApplicationDialog("296", "Calculation Table", false, PermControlType.MFC));
            list.Add(new HApplicationDialog("404", "Calculation Table Discount", false, PermControlType.MFC));
            list.Add(new HApplicationDialog("10054", "Calculation Table Piece Article Discount", false, PermControlType.MFC));
            list.Add(new HApplicationDialog("68", "Construction", false, PermControlType.MFC));
            list.Add(new HApplicationDialog("305", "Configuration optimization", false, PermControlType.MFC));

            // Holds the six reflected dialogs in load order, followed by the six MFC entries.
            return list;
        }
    }
}
