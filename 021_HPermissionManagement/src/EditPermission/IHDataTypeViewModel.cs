/*
 * Callback types that carry a permission set or a data type index, plus a contract that exposes a
 * settable IsChecked flag.
 */
namespace HPermissionManagement.EditPermission
{
    public delegate void ManagePermissionHandler(object sender, HPermissionManagement.Base.HPermission perm);
    public delegate void ChangeDataTypeHandler(object sender, int dataTypeIndex);

    public interface IHDataTypeViewModel
    {
        bool IsChecked { get; set; }

    }


}
