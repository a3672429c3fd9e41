/*
 * Builds polycurves interactively from mouse clicks and edits existing ones, driven by a
 * three-state machine that the mouse handlers advance. Clicking empty space starts collecting
 * screen-space vertices, and clicking again within 5 units of the last one builds one world-space
 * line per consecutive pair and adds the finished polycurve through a command. Left-clicking a
 * polycurve's line inserts a vertex and drags it until the next click. Right-clicking removes the
 * last collected vertex or, when idle, deletes a polycurve vertex. DrawFeedback previews whichever
 * operation is in progress.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Commands;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Hit= VisualDrawing.Hit;

namespace  VisualDrawing.CADInterop.Import.DrawingTools
{
    /// <summary>
    /// A tool which creates a Polycurve element from a series of line elements.
    /// </summary>
    public class PolyCurveTool : VisualDrawingTool
    {
        /// <summary>
        /// FirstPoint is idle, SubsequentPoint is collecting vertices for a new curve, and
        /// SubdividePoint is dragging a freshly inserted vertex.
        /// </summary>
        enum States
        {
            FirstPoint,
            SubsequentPoint,
            SubdividePoint
        }
        /// <summary>
        /// <see cref="States"/>
        /// </summary>
        private States mState;

        /// <summary>
        /// The vertexes of the current line.
        /// </summary>
        private List<Vect2> mVertices;

        /// <summary>
        /// The layer the created elements are placed on. <see cref="System.Guid.Empty"/> uses the actual layer of the drawing.
        /// </summary>
        public System.Guid TargetLayer
        {
            get { return mTargetLayer; }
            set { mTargetLayer = value; }
        }

        /// <summary>
        /// Empty means each new element goes on the drawing's current layer instead.
        /// </summary>
        private System.Guid mTargetLayer = System.Guid.Empty;

        /// <summary>
        /// <see cref="VisualDrawingTool.ApplicationExecute"/>
        /// </summary>
        /// <param name="pAppExec">An <see cref="VisualDrawingTool.ApplicationExecute"/>.</param>
        public PolyCurveTool(ApplicationExecute pAppExec)
            : base(pAppExec)
        {
            mVertices = new List<Vect2>();
        }

        /// <summary>
        /// <see cref="VisualDrawingTool.Reset"/>
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Drops any pending vertex drag. mVertices is not cleared here; the next new curve
            // clears it when it starts.
            mState = States.FirstPoint;
            mNewVertexHit = null;
            mDvWorld = new Vect2(0.0d, 0.0d);
        }

        /// <summary>
        /// <see cref="VisualDrawingTool.OnLeftButtonDown"/>
        /// </summary>
        /// <param name="pMousepos"><see cref="VisualDrawingTool.OnLeftButtonDown"/></param>
        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);

            switch (mState)
            {
                case States.FirstPoint:
                    {
                        Hit startingElement;
                        // A hit decides the mode: a polycurve line starts a subdivision, empty
                        // space starts a new curve, and any other hit falls through to the break
                        // and does nothing.
                        startingElement = mControl.PickFirst(pMousepos);
                            
                        if (startingElement != null)
                        {                            
                            if (startingElement.Top is VisualPolyCurve && startingElement.Type == Hit.Types.Line)
                            {
                                VisualPolyCurve polyCurve= (VisualPolyCurve)startingElement.Top;
                                AddVertexCommand newVertexCommand = new AddVertexCommand(startingElement, polyCurve);
                                mApplicationExecute(new VisualDrawingAction(newVertexCommand));

                                // The second pick runs after AddVertexCommand has executed, so the
                                // stored hit is the one the later move command and preview use;
                                // mHitPoint anchors the drag offset.
                                mState = States.SubdividePoint;
                                mNewVertexHit = mControl.PickFirst(pMousepos);
                                mHitPoint = pMousepos;
                                return;
                            }
                        }
                        else
                        {
                            // The clicked point becomes the curve's first vertex; vertices stay in
                            // control coordinates until the curve is built.
                            mState = States.SubsequentPoint;

                            mVertices.Clear();
                            mVertices.Add(pMousepos);
                            return;
                        }
                        break;
                    }
                case States.SubsequentPoint:
                    {
                        if (mVertices.Count > 1)
                        {
                            // Ends the curve when the click lands within 5 control units of the
                            // last vertex, and that click is not added. For example, vertices
                            // (0,0),(100,0) and a click at (102,1), about 2.24 away, yield a
                            // single line.
                            if ((Vect2.Distance(pMousepos, mVertices[mVertices.Count - 1])) < 5)
                            {
                                mState = States.FirstPoint;

                                // The same four pens go into one graphics resource, which the
                                // polycurve and all of its lines share.
                                VisualPen t1 = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                                VisualPen t2 = new VisualPen(new Vect4(0.0d, 0.8d, 0.0d, 1.0d), 1, VisualPen.LineStyles.Solid);
                                VisualPen t3 = new VisualPen(new Vect4(0.5d, 0.7d, 1.0d, 1.0d), 1, VisualPen.LineStyles.Solid);
                                VisualPen t4 = new VisualPen(Vect4.Red, 1, VisualPen.LineStyles.Solid);

                                VisualGraphicsResource g = mDrawing.Factory.GetGraphicsResource();
                                g.SetPens(t1, t2, t3, t4);
                                mDrawing.AddResource(g);

                                VisualPolyCurve p = mDrawing.Factory.GetVisualPolyCurve(mTargetLayer != System.Guid.Empty? mTargetLayer: mDrawing.ActualLayer, 
                                    mDrawing.ActualDrawingPriority, null, 
                                    Matrix3x3.Identity, g);

                                // n vertices produce n-1 lines, each converted to world
                                // coordinates and appended in click order.
                                for (int i = 0; i < mVertices.Count - 1; i++)
                                {
                                    VisualLine l = mDrawing.Factory.GetVisualLine(
                                        mTargetLayer != System.Guid.Empty ? mTargetLayer : mDrawing.ActualLayer, 
                                        mDrawing.ActualDrawingPriority, 
                                        p, 
                                        Matrix3x3.Identity, 
                                        g, 
                                        mControl.Device.TransformToWorld.HomogeneTransform(mVertices[i]), 
                                        mControl.Device.TransformToWorld.HomogeneTransform(mVertices[i + 1])
                                        );    
                                    p.AddEndingCurve(l);
                                }                                
                                
                                // Going through a command and the application executor, rather
                                // than adding the curve directly, lets the application handle the
                                // addition as a drawing action.
                                AddElementCommand addElement = new AddElementCommand(p, mDrawing,false);
                                mApplicationExecute(new VisualDrawingAction(addElement));

                                mVertices.Clear();
                                return;
                            }
                        }
                        // Also reached when only one vertex exists, so a second click near the
                        // first point still adds a vertex.
                        mVertices.Add(pMousepos);
                        break;
                    }
                case States.SubdividePoint:
                    {
                        // Applies the world offset accumulated by OnMouseMove, then returns to
                        // idle.
                        MoveElementCommand moveElement = new MoveElementCommand(mDvWorld, mNewVertexHit);
                        mApplicationExecute(new VisualDrawingAction(moveElement));
                        mState = States.FirstPoint;
                        mDvWorld = new Vect2(0.0d, 0.0d);
                        mNewVertexHit = null;
                        break;
                    }
                default:
                    return;
            }
        }

        /// <summary>
        /// <see cref="VisualDrawingTool.OnRightButtonDown"/>
        /// </summary>
        /// <param name="pMousepos"><see cref="VisualDrawingTool.OnRightButtonDown"/></param>
        public override void OnRightButtonDown(Vect2 pMousepos)
        {
             // With no vertex left to undo, any pending curve or drag is abandoned and the tool
             // returns to idle.
             if (mVertices.Count <= 1)
            {
                mState = States.FirstPoint;
            }

            if (mVertices.Count > 1)
            {
                mVertices.RemoveAt(mVertices.Count - 1);
            }

            // Reached after the state was reset above or when the tool was already idle, so a
            // right-click can also remove a polycurve vertex.
            if (mState == States.FirstPoint)
            {
                Hit removeElement;
                removeElement = mControl.PickFirst(pMousepos);
            
                if (removeElement != null && removeElement.Top is VisualPolyCurve)
                {
                    // Only body and vertex hits remove a vertex; a line hit is left alone.
                    if (removeElement.Type == Hit.Types.Body || removeElement.Type == Hit.Types.Vertex)
                    {
                        VisualPolyCurve polyCurve= (VisualPolyCurve)removeElement.Top;
                        RemoveVertexCommand removeVertex = new RemoveVertexCommand(removeElement, polyCurve);
                        mApplicationExecute(new VisualDrawingAction(removeVertex));
                        mState = States.FirstPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Hit on the inserted vertex, used by both the move command and the preview.
        /// </summary>
        private Hit mNewVertexHit;
        /// <summary>
        /// Control-space point where the subdivision started.
        /// </summary>
        private Vect2 mHitPoint;
       
        /// <summary>
        /// World-space drag offset; it is zero outside SubdividePoint.
        /// </summary>
        private  Vect2 mDvWorld;
        /// <summary>
        /// <see cref="VisualDrawingTool.OnMouseMove"/>
        /// </summary>
        /// <param name="pMousepos"><see cref="VisualDrawingTool.OnMouseMove"/></param>
        /// <param name="pButton"> <see cref="VisualDrawingTool.OnMouseMove"/></param>
        public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
            Hover(pMousepos, pButton);
            
            
            if (mState == States.SubdividePoint)
            {               
                // Transforms the control-space mouse delta without translation, because it is a
                // displacement rather than a position; dragging from the start point back to it
                // gives zero.
                mDvWorld = mControl.Device.TransformToWorld.AffineTransformWithoutTranslation(pMousepos - mHitPoint);
            }
            
        }

        /// <summary>
        /// <see cref="VisualDrawingTool.DrawFeedback"/>
        /// </summary>
        public override void DrawFeedback()
        {
            base.DrawFeedback();

            if (mState == States.SubsequentPoint)
            {
                // Safe to index because entering SubsequentPoint adds a vertex and right-click
                // leaves at least one.
                Vect2 end = mVertices[mVertices.Count - 1];
                Vect2 start = mControl.LastMouseposCtrl;

                // Draws the collected polyline plus a rubber-band line from the last vertex to the
                // current mouse position.
                Device.DrawLines(mVertices);
                Device.DrawLine(ref end, ref start);
            }
            else
                if (mState == States.SubdividePoint)
                {
                    // Moves a clone, so the preview leaves the real curve unchanged until the move
                    // command runs.
                    VisualPolyCurve pc1 = (VisualPolyCurve)mNewVertexHit.Top.Clone();
                    pc1.Move(mDvWorld, mNewVertexHit);
                    pc1.Draw(this.Device);
                }
        }
    }
}
