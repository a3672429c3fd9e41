/*
 * A docked phase panel whose one button opens the divisions manager's complex definition window,
 * enabled only while the covering plane selection tool has a selection. It subscribes to that
 * tool's SelectionChanged event on construction and unsubscribes on disposal.
 */
using System;
using RenviRen.Common.Panels;

namespace RenviRen.Tools
{
  public partial class DivisionsToolbar : RenviRenPhasePanel
  {
    private readonly DivisionsManager _divisionsManager;

    public DivisionsToolbar(DivisionsManager mgr)
    {
      InitializeComponent();
      Dock = System.Windows.Forms.DockStyle.Fill;

      _divisionsManager = mgr;
      _divisionsManager.CoveringPlaneSelectionTool.SelectionChanged += HandleCoveringPlaneSelectionChanged;
      // Removing an already-removed handler does nothing, so this and the removal in Dispose can
      // both run.
      Disposed += (sender, e) => _divisionsManager.CoveringPlaneSelectionTool.SelectionChanged -= HandleCoveringPlaneSelectionChanged;
    }

    #region Event Handlers

    private void btnComplexDefinition_Click(object sender, EventArgs e)
    {
      _divisionsManager.PopupComplexDefinitionWindow();
    }

    private void HandleCoveringPlaneSelectionChanged()
    {
      // The designer starts the button disabled, so it stays off until the first SelectionChanged
      // event.
      btnComplexDefinition.Enabled = _divisionsManager.CoveringPlaneSelectionTool.SelectionCount > 0;
    }

    public new void Dispose()
    {
      base.Dispose();
      _divisionsManager.CoveringPlaneSelectionTool.SelectionChanged -= HandleCoveringPlaneSelectionChanged;
    }
    #endregion
  }
}
