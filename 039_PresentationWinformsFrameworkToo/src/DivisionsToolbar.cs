/*
 * Toolbar panel with one button that opens the complex division dialog through the
 * DivisionsManager. The button is enabled only while the covering plane selection is non-empty.
 * The selection handler is removed both by the Disposed event and by the hiding Dispose. Removing
 * a handler that is already gone has no effect.
 */
using DevComponents.DotNetBar;

using RenviRen.Common.Panels;

using System;
using System.Windows.Forms;

using Presentation.Winforms.Framework.Tools.GridManager;

namespace Presentation.Winforms.Framework.Tools
{
    public partial class DivisionsToolbar : RenviRenPhasePanel
    {
        readonly DivisionsManager _divisionsManager;
        public DivisionsToolbar(DivisionsManager mgr)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            this._divisionsManager = mgr;
            _divisionsManager.CoveringPlaneSelectionTool.SelectionChanged += HandleCoveringPlaneSelectionChanged;
            Disposed += (sender, e) => _divisionsManager.CoveringPlaneSelectionTool.SelectionChanged -= HandleCoveringPlaneSelectionChanged;
        }


        private void btnComplexDefinition_Click(object sender, EventArgs e)
        {
            _divisionsManager.PopupComplexDefinitionWindow();
        }

        void HandleCoveringPlaneSelectionChanged()
        {
            btnComplexDefinition.Enabled = _divisionsManager.CoveringPlaneSelectionTool.SelectionCount > 0;
        }

        /// <summary>
        /// The new modifier hides the base Dispose, so this body runs only when the call is made
        /// through a DivisionsToolbar reference.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            _divisionsManager.CoveringPlaneSelectionTool.SelectionChanged -= HandleCoveringPlaneSelectionChanged;
        }
    }
}
