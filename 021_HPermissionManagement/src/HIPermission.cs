/*
 * A contract with four members: a dialog name, whether variables exist, entering edit-permission
 * mode, and clearing language text.
 */
using HPermissionManagement.Base;

namespace HPermissionManagement
{
    public interface HIPermission
    {
        string GetDialogName();
        bool HasVariables();
        void InitializeEditPermissionMode();
        void ClearLanguageText();
    }


}
