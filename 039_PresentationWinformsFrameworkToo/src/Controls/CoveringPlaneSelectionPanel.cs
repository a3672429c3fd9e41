/*
 * Shows a button that starts complex division definition on the attached manager, and enables it
 * only while the manager reports a selection count above zero. The Manager setter moves the
 * selection-changed subscription from the previous manager to the new one. The button starts
 * disabled and its click calls the manager, so Manager has to be set before the button can be
 * used.
 */
using System;
using System.Windows.Forms;

using RenviRen.Common.Panels;
using RenviRenToolsLocalization = RenviRen.Tools.RenviRenToolsLocalization;

namespace Presentation.Winforms.Framework.Tools.Controls
{
    public partial class CoveringPlaneSelectionPanel : RenviRenPhasePanel
    {
        private ExtendedDivisionManager _manager;

        public ExtendedDivisionManager Manager
        {
            get { return _manager; }
            set
            {
                // Unsubscribe first so that the old manager no longer toggles this panel's button.
                if (_manager != null)
                {
                    _manager.CoveringPlaneSelectionChanged -= HandleCoveringPlaneSelectionChanged;
                }
                _manager = value;
                _manager.CoveringPlaneSelectionChanged += HandleCoveringPlaneSelectionChanged;
            }
        }

        private void HandleCoveringPlaneSelectionChanged(int selectionCount)
        {
            // A count of zero or below disables the button, for example after the last plane is
            // deselected.
            btnComplexDefinition.Enabled = selectionCount > 0;
        }

        public CoveringPlaneSelectionPanel()
        {
            InitializeComponent();
            Localize();
            Dock = DockStyle.Fill;
        }

        private void Localize()
        {
            btnComplexDefinition.Text = RenviRenToolsLocalization.ComplexGridDefinition;
        }

        private void btnComplexDefinition_Click(object sender, EventArgs e)
        {
            Manager.BeginComplexDivisionDefinition();
        }
    }
}
