/*
 * Extends the GDI control's selection tool with its own list of selected element ids, kept beside
 * the drawing's selection so that it can offer the last single hit, a selection-changed callback
 * and deletion limited to one layer. Select adds new hit ids without duplicates, Deselect rebuilds
 * the list from the drawing's current selection, and DeselectAll clears both. Each of them ends by
 * calling UpdateAfterSelection with whether nothing is selected. When
 * IsCollectionForStoringEnabled is set, Reset does nothing and Deselect only acts while Shift is
 * held, so a selection accumulates across clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using WW.Cad.Model;

namespace VisualDrawing.CADInterop.Import.DrawingTools
{
  /// <summary>
  /// Selection tool that keeps track of the selected elements and deletes selected elements of a specific layer.
  /// </summary>
  public class CustomSelectionTool : GdiDrawingControl.SelectionTool
  {
    #region Properties

    public VisualDrawingElement LastSelectedElement { get; private set; }

    #endregion

    #region Construction

    public CustomSelectionTool(ApplicationExecute pAppExec)
      : base(pAppExec) { }

    #endregion

    #region delegate

    public delegate void UpdateAfterSelectionDelegate(bool pVal);

    public UpdateAfterSelectionDelegate UpdateAfterSelection { get; set; }

    #endregion

    #region ISelectionTool Members

    public bool IsCollectionForStoringEnabled { get; set; }

    /// <summary>
    /// GUID of a specific layer. Elements that are part of this layer may be deleted.
    /// </summary>
    public Guid DeletableLayer { get; set; }

    private readonly List<Guid> mSelectedElementIds = new List<Guid>();

    protected override void Select(List<Hit> pHits)
    {
      base.Select(pHits);

      // Only a single hit updates LastSelectedElement; a selection of several hits keeps the
      // previous value.
      if (pHits.Count == 1)
        this.LastSelectedElement = this.mDrawing[pHits[0].Top.Id];
      foreach (var hit in pHits.Where(hit => !this.mSelectedElementIds.Contains(hit.Top.Id)))
        this.mSelectedElementIds.Add(hit.Top.Id);

      this.UpdateAfterSelection?.Invoke(this.mSelectedElementIds.Count == 0);
    }

    protected override void Deselect(List<Guid> pDeSelectedElementsGuid)
    {
      if (this.IsCollectionForStoringEnabled && !this.GdiDrawingControl.ShiftKeyPressed)
        return;
      base.Deselect(pDeSelectedElementsGuid);
      // The list is rebuilt from the drawing instead of having the given ids removed, so it
      // matches whatever the base class left selected.
      this.mSelectedElementIds.Clear();
      foreach(var elem in this.mDrawing.SelectedElementsCopy)
        this.mSelectedElementIds.Add(elem.Id);

      var noElementsSelected = this.mSelectedElementIds.Count == 0;
      if (noElementsSelected)
        this.LastSelectedElement = null;

      this.UpdateAfterSelection?.Invoke(noElementsSelected);
    }

    public override void OnKeyDown(KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        if (this.DeleteEnabled)
        {
          // Only selected elements whose layer equals DeletableLayer are deleted, and the others
          // stay selected. The Delete key is never passed on to the base handler.
          var guids = this.mDrawing.SelectedElements.ToList().Where(selElem => selElem.LayerId.Equals(this.DeletableLayer)).Select(selElem => selElem.Id).ToList();
          this.Delete(guids);
        }
      }
      else
        base.OnKeyDown(e);
    }

    public override void Reset()
    {
      if (this.IsCollectionForStoringEnabled)
        return;
      base.Reset();
    }

    public void DeselectAll()
    {
      this.LastSelectedElement = null;
      foreach (var id in this.mSelectedElementIds)
        this.mDrawing.SelectElement(id, false);

      this.mSelectedElementIds.Clear();
      this.UpdateAfterSelection?.Invoke(true);
    }

    #endregion
  }
}
