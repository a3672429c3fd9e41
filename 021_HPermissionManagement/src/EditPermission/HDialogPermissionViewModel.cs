using HPermissionManagement.Base;

namespace HPermissionManagement.EditPermission
{
    /// <summary>
    /// One application dialog of the role editor, with the field and variable restrictions the
    /// role has in it (taken from the role's record, else empty). Checked means the dialog is
    /// restricted and is stored in the record.
    /// </summary>
    public class HDialogPermissionViewModel : ViewModelBase
    {
        private bool isChecked;

        public HDialogPermissionViewModel(HPermission permission, HApplicationDialog applicationDialog)
        {
            ApplicationDialog = applicationDialog;
            DialogPermission = new HDialogPermission(applicationDialog.Type, applicationDialog.Name);
            if (permission != null)
            {
                int index = permission.DialogPermissions.IndexOf(DialogPermission);
                if (index >= 0)
                {
                    DialogPermission = permission.DialogPermissions[index];
                    isChecked = true;
                }
            }
        }

        public HApplicationDialog ApplicationDialog { get; private set; }

        public HDialogPermission DialogPermission { get; private set; }

        public string Name
        {
            get { return ApplicationDialog.Name; }
        }

        public PermControlType ControlType
        {
            get { return ApplicationDialog.ControlType; }
        }

        /// <summary>
        /// The dialog has variables whose restrictions can be edited.
        /// </summary>
        public bool IsVariables
        {
            get { return ApplicationDialog.Variables; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        public bool IsContainsAnyRestriction()
        {
            return DialogPermission.ControlsPermission.Count > 0 || DialogPermission.VariablesPermission.Count > 0;
        }
    }
}
