/*
 * Declares the PermissionUpdateMode choices None, EnableDisable and ShowHide, and a delegate type
 * that takes a control's id and name as strings.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using HPermissionManagement.Base;
using Presentation.Winforms.Translation;
using System.Windows.Controls;
using System.Windows.Forms;

namespace HPermissionManagement.EditDialogPermissions
{
    public enum PermissionUpdateMode
    {
        None,
        EnableDisable,
        ShowHide
    }
}

namespace HPermissionManagement
{
    public delegate void ControlClickedHandler(string id, string name);
}
