using System.Windows.Forms;
using HPermissionManagement;

namespace Velranex
{
    /// <summary>The editor of a job item; keeps the rows of its additional costs and hours.</summary>
    public class Dlg_WU_Item : UserControl, HIPermission
    {
        public Dlg_WU_Item()
        {
            BindingSourceAddCosts = new BindingSource();
            BindingSourceAddCosts.DataSource = typeof(HN_JobItemAddCostsAndHoursRow);
        }

        public BindingSource BindingSourceAddCosts { get; }

        /// <summary>The name the permission management knows the editor by.</summary>
        public virtual string GetDialogName()
        {
            return "Job item";
        }

        public virtual bool HasVariables()
        {
            return false;
        }

        public virtual void InitializeEditPermissionMode()
        {
        }

        public virtual void ClearLanguageText()
        {
        }
    }
}
