/*
 * Selects a grid polygon either on left-button release or continuously while the mouse moves,
 * depending on SelectionMode. On Delete or Backspace key release it deletes selected bay segments
 * and net line edges. The polygon under the mouse is looked up directly, or through a snap to
 * nearby objects when the mouse is inside no polygon. In MouseOver mode a small counter keeps the
 * hovered polygon from flickering between neighbours.
 */
using System.Windows.Forms;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;

namespace Welnevan.GridManager.Tools
{

    public class GridPolygonSelectionTool : GridManagerTool
    {
        public enum SelectionMode
        {
            None = 0,
            Click = 1,
            MouseOver = 2
        }

	    protected SelectionMode cfgGpSelectionMode = SelectionMode.Click;
        protected bool cfgHandleDeletingSegments = true;
        GridPolygon mPreviousGp;
        /// <summary>
        /// Number of extra differing lookups tolerated before the hovered polygon changes in
        /// MouseOver mode.
        /// </summary>
        private const int HysteresisNmb = 3;
        private int mPrevCnt = HysteresisNmb;

        // ReSharper disable once SuggestBaseTypeForParameter
        public GridPolygonSelectionTool(GridPolygonGroup pGpGroup, SelectionMode pSelectionMode) : base(pGpGroup)
        {
            cfgGpSelectionMode = pSelectionMode;
        }

        public GridPolygonSelectionTool(GridPolygonGroup pGpGroup)
            : this(pGpGroup, SelectionMode.Click)
        {

        }

        /// <summary>
        /// With mPreviousGp null, the next lookup takes the new polygon at once and sets the
        /// counter back to HysteresisNmb.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            mPreviousGp = null;
            mPrevCnt = 0;
        }

        public SelectionMode GpSelectionMode
        {
            get { return cfgGpSelectionMode; }
            set { cfgGpSelectionMode = value; }
        }

        public bool HandleDeletingSegments
        {
            get { return cfgHandleDeletingSegments; }
            set { cfgHandleDeletingSegments = value; }
        }

        public override void OnMouseMove(Vect2 pMousepos, MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            if (cfgGpSelectionMode == SelectionMode.MouseOver)
            {
                TrySelectGp(pMousepos);
            }
        }

        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            base.OnLeftButtonUp(pMousepos);
            if (cfgGpSelectionMode == SelectionMode.Click)
            {
                pMousepos = TrySelectGp(pMousepos);
            }
        }


        private Vect2 TrySelectGp(Vect2 pMousepos)
        {
            GridPolygon gp = GridPolygonGroup.GetGridPolygonOnPosition(MouseposWorld, -1);
            if (gp == null)
            {
                // Fallback when the mouse is outside all polygons: snap to objects other than
                // contour segments and net line edges, then look up the polygon at the snapped
                // point.
                Intersection intersection = GridPolygonGroup.Snap(MouseposWorld, GMEntities.AllObjects & ~(GMEntities.GPContourSegment | GMEntities.NetLineEdge), SnapRangeInPixels);
                if (intersection == IntersectionType.PointIntersection)
                {
                    gp = GridPolygonGroup.GetGridPolygonOnPosition(intersection.GetVect2(), -1);
                }
            }

            // In MouseOver mode a different result only decrements the counter. Starting from 3 it
            // goes 2, 1, 0, -1, so the fourth differing lookup in a row switches the polygon. A
            // matching lookup, Click mode or no previous polygon takes gp at once and refills the
            // counter.
            if (cfgGpSelectionMode == SelectionMode.MouseOver && mPreviousGp != null && gp != mPreviousGp)
            {
                mPrevCnt--;

                if (mPrevCnt < 0)
                {
                    mPreviousGp = gp;
                    mPrevCnt = HysteresisNmb;
                }
            }
            else
            {
                mPreviousGp = gp;
                mPrevCnt = HysteresisNmb;
            }

            throw new System.NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Needs a command stack from an attached composite, since both constructors pass none.
            // The deletion runs without a prior Check.
            if (cfgHandleDeletingSegments)
            {
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                {
                    GDeleteSelectedSegmentsCommand cmd = new GDeleteSelectedSegmentsCommand(GpGroup, -1, GMEntities.BaySegment | GMEntities.NetLineEdge);
                    Execute(cmd);
                }
            }
        }
    }
}
