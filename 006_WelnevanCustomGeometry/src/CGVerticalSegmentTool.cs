/*
 * Adds vertical cut edges to a wireframe: a vertical plane through the point under the cursor cuts
 * the picked non-horizontal face, and the resulting segments become new edges. Mouse moves show
 * the segments as red feedback lines. A left click, or applying coordinates from the palette,
 * commits them as edges in a single operation. All three paths go through GetSegments, which
 * rewrites mHitPoint and remembers mLastHitFace. A right click without dragging toggles between
 * graphical and numerical input, and in numerical mode mouse motion is left to the palette.
 */
#region UsingDirectives
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;
using MWin = System.Windows.Forms;
#endregion

namespace Welnevan.CustomGeometry
{
    /// ///////////////////////////////////////////////////////////////////////////////
    ///
    /// usage:
    ///    - left click: accept
    ///    - right click: change input mode
    ///
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class CGVerticalSegmentTool : CustomGeometryTool
    {
        /// <summary>
        /// World point under the cursor, written by PickFace or Pick. The cutting plane passes
        /// through it and the coordinates control displays it.
        /// </summary>
        private Vect3 mHitPoint;
        /// <summary>
        /// Last face that produced segments. While the cursor is on one of its non-vertical edges
        /// or its vertices rather than on a face, this face keeps being used.
        /// </summary>
        private WireframeFace mLastHitFace;

        #region debug
        /// <summary>
        /// Passed unchanged to GetSplittingLines as the argument after the face.
        /// </summary>
        public bool LimitedToFace { get; set; }
        #endregion

        #region Constructor

        /// ***********************************************************************************
        /// <Method name="CGVerticalSegmentTool">
        ///   <Description>Constructor</Description>
        ///   <Input>
        ///     <Parameter name="Wireframe">Wireframemodell</Parameter>
        ///     <Parameter name="Manager">Toolmanager</Parameter>
        ///   </Input>
        /// </Method>
        /// ***********************************************************************************

        public CGVerticalSegmentTool(WireframeModel pWireframe, CustomGeometryManager pManager)
            : base(pWireframe, pManager)
        {
        }
        #endregion

        #region Implementations of the CustomGeometryTool class framework

        protected override void OnAttached()
        {
            base.OnAttached();
            mVertexSnapEnabled = true;
            mEdgeSnapEnabled = true;
            // The XYZ control is filled on each mouse move and read back in OnPaletteApplied.
            mManager.Palette.ShowXYZCoordsControl();
        }

        protected override bool OnLeftButtonUp(Vect2F pMousepos)
        {
            // When the base class consumed the click, no edges are created.
            if (base.OnLeftButtonUp(pMousepos))
            {
                return true;
            }
            List<LineSegment3> lSegments;
            WireframeFace lFace;
            if (GetSegments(pMousepos, out lSegments, out lFace))
            {
                // Create only new elements
                mWireframe.CallActionStarted();
                // New edges join the face's group if it has one, otherwise the manager's group.
                mWireframe.BeginOperation(lFace.IsGrouped ? lFace.Group : mManager.Group);
                foreach (LineSegment3 lSegment in lSegments)
                {
                    mWireframe.AddEdge(lSegment, null);
                }
                mWireframe.EndOperation();
                // Views, scene and control are refreshed only after EndOperation, so the new edges
                // appear together.
                Wireframe.UpdateViews(mManager.ViewFilter, true);
                Scene.CommitChanges(null);
                Control.Invalidate();
                return true;
            }
            // False when GetSegments found no usable face.
            return false;
        }

        protected override bool OnRightButtonUp(Vect2F pMousepos)
        {
            if (base.OnRightButtonUp(pMousepos))
            {
                return true;
            }

            mHitPoint = Vect3.Zero;
            // Toggles only if something was picked and the button was released exactly where it
            // was pressed, so a drag does not switch modes.
            if ((Pick(pMousepos, out mHitPoint) != null) &&
                 (pMousepos.x == MouseDownPos.x) &&
                 (pMousepos.y == MouseDownPos.y))
            {
                if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
                {
                    mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
                }
                else
                {
                    mManager.InputMode = CustomGeometryManager.InputModes.Graphical;
                }
                return true;
            }
            return false;
        }

        protected override bool OnMouseMove(Vect2F pMousepos, MWin.MouseButtons pButton)
        {
            // Writes a trace to the console on every move.
            Console.WriteLine("VerticalSegmentTool::OnMouseMove");
            if (mManager.InputMode == CustomGeometryManager.InputModes.Numerical)
            {
                // Machen wir nichts, damit der Spin-Edit Control die Motion-Events kriegen kann
                return true;
            }
            base.OnMouseMove(pMousepos, pButton);

            // Cleared before picking so stale lines vanish even when no face is found.
            FeedbackGroup.Clear();
            List<LineSegment3> lSegments;
            WireframeFace lFace;
            if (GetSegments(pMousepos, out lSegments, out lFace))
            {
                Console.WriteLine("segments count: {0}", lSegments.Count);
                foreach (LineSegment3 lSegment in lSegments)
                {
                    FeedbackGroup.Add(new Line3D((Vect3F)lSegment.Start, (Vect3F)lSegment.End, Vect4F.Red));
                }
                // Shows the hit point in world coordinates, so the user can edit it and apply it
                // through OnPaletteApplied.
                mManager.Palette.CoordsControl.Set(mHitPoint,
                                                   Vect3.Zero,
                                                   CoordsControl.CoordSysTypes.World,
                                                   Vect3.Zero);
                Scene.CommitChanges(null);
                Control.Invalidate();
                return true;
            }
            return false;
        }

        protected override void OnPaletteApplied(Object sender, EventArgs e)
        {
            Vect3 lPoint = mManager.Palette.CoordsControl.GetVect3();
            // The typed point is projected to a pixel and picked again. The plane therefore passes
            // through whatever surface is hit at that pixel, not necessarily through the typed
            // point itself.
            Vect2F lMousepos = Control.Renderer.ProjectToViewport(lPoint.ToVect3F());
            List<LineSegment3> lSegments;
            WireframeFace lFace;
            if (GetSegments(lMousepos, out lSegments, out lFace))
            {
                // Create only new elements
                mWireframe.CallActionStarted();
                mWireframe.BeginOperation(lFace.IsGrouped ? lFace.Group : mManager.Group);
                foreach (LineSegment3 lSegment in lSegments)
                {
                    mWireframe.AddEdge(lSegment, null);
                }
                mWireframe.EndOperation();
                Wireframe.UpdateViews(mManager.ViewFilter, true);
                Scene.CommitChanges(null);
                Control.Invalidate();
            }
            // Runs whether or not edges were created, handing focus back and redrawing the
            // feedback.
            mManager.MoveFocusOnPaletteOwner();
            DrawFeedback();
        }
        #endregion

        #region private helpers

        /// <summary>
        /// Returns true with the cut segments when a usable face lies under the position, otherwise
        /// false with a null face. Both the picking and the segment search depend on mHitPoint and
        /// mLastHitFace.
        /// </summary>
        protected bool GetSegments(Vect2F pMousepos,
                                   out List<LineSegment3> pSegments,
                                   out WireframeFace pFace)
        {
            pSegments = new List<LineSegment3>();
            pFace = PickFace(pMousepos, out mHitPoint);
            // Fallback applies only when no face is hit directly and an earlier face exists.
            if ((pFace == null) && (mLastHitFace != null))
            {
                WireframeElement lElem;
                lElem = Pick(pMousepos, out mHitPoint);
                if (lElem != null)
                {
                    WireframeEdge lEdge = lElem as WireframeEdge;
                    // Vertical edges are excluded from the fallback. A vertical edge alone does
                    // not keep the last face selected, but a vertex of that face does.
                    if ((lEdge != null) &&
                        (!lEdge.IsVertical) &&
                        (mLastHitFace.HasEdge(lEdge)))
                    {
                        pFace = mLastHitFace;
                    }
                    WireframeVertex lVertex = lElem as WireframeVertex;
                    if ((lVertex != null) &&
                        (mLastHitFace.HasVertex(lVertex)))
                    {
                        pFace = mLastHitFace;
                    }
                }
            }
            // A face whose normal equals +Z or -Z is rejected, because its cross product with Z would be
            // zero and give no cutting plane.
            if ((pFace != null) &&
                 (!pFace.IsHorizontal))
            {
                mLastHitFace = pFace;
                // The normal is Z crossed with the face normal, so the plane is vertical. For a
                // face normal of (1,0,0) the cross product is (0,1,0), giving the plane y = hit.y,
                // which cuts that face along a vertical line.
                Plane3 lPlane = new Plane3(mHitPoint, Vect3.Cross(Vect3.UnitZ, pFace.Normal));
                IEnumerable<LineSegment3> lSegments = mWireframe.GetSplittingLines(lPlane,
                                                                                    pFace,
                                                                                    LimitedToFace,
                                                                                    true);
                foreach (LineSegment3 lSegment in lSegments)
                {
                    // A segment is dropped only when both of its endpoints have z approximately
                    // zero, which removes cuts lying flat on the ground level.
                    if (!ApproximateComparer.LegacyEpsilonApx.IsZero(lSegment.Start.z) ||
                        !ApproximateComparer.LegacyEpsilonApx.IsZero(lSegment.End.z))
                    {
                        pSegments.Add(lSegment);
                    }
                }
                // Returns true even when every segment was filtered out. Callers then still open
                // and close an operation that adds no edges.
                return true;
            }
            // A horizontal face is reported as null, and mLastHitFace is left unchanged.
            pFace = null;
            return false;
        }

        #endregion
    }
}
