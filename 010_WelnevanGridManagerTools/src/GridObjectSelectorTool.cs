/*
 * Keyboard-driven selection and deletion tool for a grid polygon group. Delete or Backspace
 * removes selected segments through the command stack. Ctrl+A selects all configured entities and
 * raises SelectionChanged.
 */
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using VisualDrawing;

namespace Welnevan.GridManager.Tools
{
    public class GridObjectSelectorTool : GridManagerTool
    {
        /// <summary>
        /// Entity types that Ctrl+A selects; fixed at construction.
        /// </summary>
        readonly GMEntities mSelectableObjects;

        public bool HandleDeletingSegments { get; set; }
        public bool HandleDoubleClickSegmentSelection { get; set; } = true;

        public event SelectionChangedDelegate SelectionChanged;

        public delegate void SelectionChangedDelegate(GridPolygonGroup pGpGroup);
        
        /// <summary>
        /// No command stack is given here, so deleting works only once the tool is attached to a
        /// composite that supplies one; otherwise Execute throws.
        /// </summary>
        public GridObjectSelectorTool(GridPolygonGroup pGpGroup, GMEntities pSelectableObjects) : base(pGpGroup)
        {
            mSelectableObjects = pSelectableObjects;
        }

        public GridObjectSelectorTool(GridPolygonGroup pGpGroup, GMEntities pSelectableObjects, CommandStack pCommandStack) : base(pCommandStack, pGpGroup)
        {
            mSelectableObjects = pSelectableObjects;
        }

        public override void OnLeftButtonDown(Welnevan.Math.LinearAlgebra.Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            
            throw new System.NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Deletion runs only if HandleDeletingSegments is set and Check accepts the group. The
            // command's mask leaves out contour segments and net line edges.
            if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && HandleDeletingSegments)
            {
                if (GDeleteSelectedSegmentsCommand.Check(GpGroup))
                {
                    GDeleteSelectedSegmentsCommand cmd = new GDeleteSelectedSegmentsCommand(GpGroup, -1, GMEntities.AllObjects & ~(GMEntities.GPContourSegment | GMEntities.NetLineEdge));
                    Execute(cmd);
                }
            }
            else
                if (e.KeyCode == Keys.A && GdiDrawingControl.ControlKeyPressed)
                {
                    GpGroup.SelectAll(-1, mSelectableObjects, true);
                    var selectionChanged = SelectionChanged;
                    if (selectionChanged != null) selectionChanged(GpGroup);
                }
        }

        public override void OnDoubleClick(Welnevan.Math.LinearAlgebra.Vect2 pMousepos)
        {
            base.OnDoubleClick(pMousepos);
            if (HandleDoubleClickSegmentSelection)
            {
                throw new System.NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
            }
        }
    }
}
