/*
 * Lets the user split a wireframe edge into two edges at a chosen point, either by clicking on a
 * snapped edge or by typing a distance in the palette. Each mouse move replaces the previous
 * feedback sphere with one at the current snap point. A left click in graphical mode replaces the
 * snapped edge with two edges meeting at the snap point. A right click instead stores the edge,
 * loads its start-to-snap distance into the palette and switches to numerical input; applying the
 * palette then splits that stored edge at the typed distance. The left-click split, palette apply,
 * palette discard and Escape each raise DefinitionEnded.
 */
using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;
using System.Windows.Forms;

namespace Welnevan.CustomGeometry
{
    using Math = Welnevan.Math.LinearAlgebra;
    using MathF = Welnevan.MathF.LinearAlgebra;

    public class CGEdgeSplittingTool : CustomGeometryTool
    {
        #region fields & properties &events...

        /// <summary>
        /// Feedback sphere currently in the scene, or null; ClearFeedback removes it and resets
        /// this to null, so at most one sphere is shown.
        /// </summary>
        private Sphere mFeedbackSphere;

        readonly VisualMaterial mMaterial;

        /// <summary>
        /// Edge remembered by a right click for the numerical split; OnPaletteApplied uses this
        /// instead of the snapped edge, which can change as the mouse moves.
        /// </summary>
        WireframeEdge mEdgeToSplit;

        /// <summary>
        /// The feedback sphere uses the same radius and resolution as the wireframe vertex views.
        /// </summary>
        public readonly double FeedbackRadius = WireframeVertexView.Radius;
        public readonly int FeedbackResolution = WireframeVertexView.Resultion;

        #endregion


        #region ctor & dtor...

        public CGEdgeSplittingTool(WireframeModel model, CustomGeometryManager mgr)
            : base(model, mgr)
        {
            mMaterial = new VisualMaterial { Alpha = 1f, DiffuseColor = new MathF.Vect3F(1f, .5f, .5f) };
            // Edge snapping is on because the click and right-click splits both start from a
            // snapped edge.
            mEdgeSnapEnabled = true;
        }

        #endregion


        #region overridings...

        protected override void OnAttached()
        {
            base.OnAttached();

            mManager.Palette.ShowSingleCoordControl("split position");
        }

        protected override void OnDetached()
        {
            base.OnDetached();

            // Removes the sphere so no feedback stays in the scene once the tool is detached.
            ClearFeedback();
        }

 
        protected override bool OnMouseMove(MathF.Vect2F pMousepos, MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            // The old sphere is removed first, so when nothing is snapped no feedback is left.
            ClearFeedback();

            if (mSnappedEdge != null)
            {
                mFeedbackSphere = new Sphere(FeedbackRadius, FeedbackResolution, mMaterial);
                mFeedbackSphere.Transform.Translation = mSnapPoint;
                mManager.Scene.Add(mFeedbackSphere);
                mManager.Scene.CommitChanges();
                mManager.Control.Invalidate();
            }

            // always return true to avoid continuing processing in a lower control
            return true;
        }

        private void ClearFeedback()
        {
            if (mFeedbackSphere != null)
            {
                mManager.Scene.Remove(mFeedbackSphere);
                mManager.Scene.CommitChanges();
                mManager.Control.Invalidate();
                mFeedbackSphere = null;
            }            
        }

        protected override bool OnLeftButtonUp(MathF.Vect2F pMousepos)
        {
            if (base.OnLeftButtonUp(pMousepos))
                return true;

            // In numerical mode a left click is ignored here, leaving the split to the palette.
            if (mSnappedEdge != null && mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
            {
                Wireframe.CallActionStarted();
                Wireframe.BeginOperation(mSnappedEdge.Group);
                Wireframe.RemoveEdge(mSnappedEdge);
                // Both new edges share the snap point, so the new vertex sits where the feedback
                // sphere was drawn; the end coordinates are read from the removed edge object.
                Wireframe.AddEdge(mSnappedEdge.StartVertex.Coords, mSnapPoint);
                Wireframe.AddEdge(mSnapPoint, mSnappedEdge.EndVertex.Coords);
                Wireframe.EndOperation(EndOperationTasks.DetectFaces | EndOperationTasks.UpdateCoveringPlanes);

                DefinitionEnded?.Invoke();
                return true;
            }
            return false;
        }

        protected override bool OnRightButtonUp(MathF.Vect2F pMousepos)
        {
            if (base.OnRightButtonUp(pMousepos))
                return true;

            if (mSnappedEdge != null)
            {
                mEdgeToSplit = mSnappedEdge;
                // The distance from the start vertex becomes the initial length in the palette;
                // snapping 2 units along an edge from its start shows 2.
                double vLength = Math.Vect3.Distance(mSnapPoint, mSnappedEdge.StartVertex.Coords);
                mManager.Palette.CoordsControl.Set(vLength, 0, CoordsControl.CoordSysTypes.Length, Math.Vect3.Zero);
                // Switching to numerical input hands the split over to the palette's apply or
                // discard handlers.
                mManager.InputMode = CustomGeometryManager.InputModes.Numerical;

                return true;
            }
            return false;
        }


        protected override bool OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyCode == Keys.Escape)
            {
                DefinitionEnded?.Invoke();
            }

            // always return true to avoid continuing processing in a lower control
            return true;
        }

        protected override void OnPaletteApplied(object sender, EventArgs e)
        {
            base.OnPaletteApplied(sender, e);

            double vLength = mManager.Palette.CoordsControl.GetScalar();
            // Walks vLength along the unit direction from the start vertex: start (0,0,0),
            // direction (4,0,0) and length 1 give (1,0,0).
            Math.Vect3 vSplitpos = mEdgeToSplit.StartVertex.Coords + vLength * Math.Vect3.Normalize(mEdgeToSplit.Direction);

            Wireframe.CallActionStarted();
            Wireframe.BeginOperation(mEdgeToSplit.Group);
            Wireframe.RemoveEdge(mEdgeToSplit);
            Wireframe.AddEdge(mEdgeToSplit.StartVertex.Coords, vSplitpos);
            Wireframe.AddEdge(vSplitpos, mEdgeToSplit.EndVertex.Coords);
            // The new vertex is looked up by its coordinates after both edges have been added.
            Wireframe.FindVertex(vSplitpos).SetMergeDelay(3);
            Wireframe.EndOperation();

            DefinitionEnded?.Invoke();
        }

        protected override void OnPaletteDiscarded(object sender, EventArgs e)
        {
            base.OnPaletteDiscarded(sender, e);

            // Cancelling the palette also ends the definition, without changing the wireframe.
            DefinitionEnded?.Invoke();
        }


        #endregion


        #region public methods...

        public event Action DefinitionEnded;

        #endregion
    }
}
