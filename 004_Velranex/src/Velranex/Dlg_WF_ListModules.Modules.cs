using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The licensed modules, listed when the dialog is shown; OK closes it.</summary>
    public partial class Dlg_WF_ListModules
    {
        /// <summary>
        /// Lists the modules of the licence with their state; changes reach the licence manager
        /// from then on.
        /// </summary>
        protected override unsafe void OnShown(EventArgs e)
        {
            base.OnShown(e);
            HLicenseManager.Manager* manager = HLicenseManager.GetLicenseManagerPtr();
            clbModules.Items.Clear();
            if (HLicenseManager.IsLicenseManagerAvailable(manager))
            {
                int count = HLicenseManager.GetModuleCount(manager);
                for (int i = 0; i < count; i++)
                {
                    int moduleId = HLicenseManager.GetModuleId(manager, i);
                    clbModules.Items.Add(new ModuleItem(moduleId, HLicenseManager.GetModuleName(manager, moduleId)), HLicenseManager.GetModuleState(manager, moduleId));
                }
            }
            _isInitialized = true;
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
