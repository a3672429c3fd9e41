/*
 * Internal choice between a Windows Forms source and an MFC source.
 */
namespace HPermissionManagement.EditDialogPermissions
{
    enum PermissionSourceMode
    {
        WindowsForms,
        MFC
    }
}
