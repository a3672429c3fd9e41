/*
 * Coordinates interactive custom-geometry editing of a wireframe model inside a graphics control.
 * It owns one instance of each drawing and selection tool, switches which one is the control's
 * active user tool, and runs whole-selection edits (explode, move, transform, cut) against the
 * wireframe. The constructor subscribes to the wireframe's operation-ended and element-removed
 * events, so views are refreshed after each operation and removed vertices, edges and faces are
 * pruned from both selection tools; Dispose detaches those handlers again. A workplane is placed
 * in the view context's wireframe world during construction and can later be replaced, moved or
 * removed. The InputMode property toggles between mouse drawing and a numeric definition palette,
 * whose apply and discard events switch the mode back to graphical.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Wireframe;




namespace Welnevan.CustomGeometry
{
    public class CustomGeometryManager : IDisposable
    {

        #region Types

        /// <summary>
        /// Graphical means points come from the mouse in the control; Numerical enables numeric
        /// input on the definition palette.
        /// </summary>
        public enum InputModes
        {
            Graphical = 0,
            Numerical = 1,
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Ties the manager to a wireframe model, the group that receives exploded geometry, the
        /// scene and control it refreshes, and the view context whose wireframe world hosts the
        /// workplane. pViewFilter may be null and is passed to UpdateViews as given.
        /// </summary>
        public CustomGeometryManager(WireframeModel pWireframe, WireframeGroup pCustomGeometryGroup, VisualScene pScene, GraphicsControl pControl, IWireframeViewContext pContext, Enum pViewFilter)
        {
            Wireframe = pWireframe;
            Group = pCustomGeometryGroup;
            Scene = pScene;
            Control = pControl;
            ViewContext = pContext;
            ViewFilter = pViewFilter;
            UpdateViewsAutomatically = true;

            // The removal handlers test each tool field for null, because they are attached before
            // the tools exist and the tool setters accept any value.
            Wireframe.OperationEnded += Wireframe_OperationEnded;
            Wireframe.VertexRemoved += OnVertexRemoved;
            Wireframe.EdgeRemoved += OnEdgeRemoved;
            Wireframe.FaceRemoved += OnFaceRemoved;

            // The default workplane is set before the tools are built, so Workplane is non-null
            // afterwards. MoveWorkPlane and the operation-ended handler dereference it without a
            // check.
            SetDefaultWorkPlane();

            mPalette = new CGDefinitionPalette(this);
            mPalette.InputApplied += OnPaletteApplied;
            mPalette.InputDiscarded += OnPaletteDiscarded;

            // The Create methods are virtual and called from this constructor, so a subclass
            // override runs before the subclass's own constructor body and cannot rely on fields
            // that body assigns.
            mElementSelectionTool = CreateElementSelectionTool();
            mSelectionTool = CreateSelectionTool();
            mLineTool = CreateLineTool();
            mPolylineTool = new CGPolylineTool(Wireframe, this);
            mPolygonTool = new CGPolygonTool(Wireframe, this);
            mPrismTool = new CGPrismTool(Wireframe, this);
            mHorizontalSegmentTool = new CGHorizontalSegmentTool(Wireframe, this);
            mVerticalSegmentTool = new CGVerticalSegmentTool(Wireframe, this);
            mHorizontalMultiSegmentTool = new CGHorizontalMultiSegmentTool(Wireframe, this);
            mVerticalMultiSegmentTool = new CGVerticalMultiSegmentTool(Wireframe, this);
            mEdgeSplittingTool = new CGEdgeSplittingTool(Wireframe, this);
            // When an edge-splitting definition ends, control goes back to the selection tool.
            mEdgeSplittingTool.DefinitionEnded += OnEdgeSplittingDefinitionEnded;

        }

        #endregion


        #region Private Properties

        /// <summary>
        /// Copy of the selection tool's selection, taken whenever the polyline, polygon or prism
        /// tool is activated and handed to that tool's Reset.
        /// </summary>
        protected CGSelection mLastSelection;
        protected bool mWfOperation;

        protected CGElementSelectionTool mElementSelectionTool;
        protected CGSelectionTool mSelectionTool;
        protected CGLineTool mLineTool;
        protected CGPolylineTool mPolylineTool;
        protected CGPolygonTool mPolygonTool;
        protected CGPrismTool mPrismTool;
        protected CGHorizontalSegmentTool mHorizontalSegmentTool;
        protected CGVerticalSegmentTool mVerticalSegmentTool;
        protected CGHorizontalMultiSegmentTool mHorizontalMultiSegmentTool;
        protected CGVerticalMultiSegmentTool mVerticalMultiSegmentTool;
        protected CGEdgeSplittingTool mEdgeSplittingTool;
        protected CGDefinitionPalette mPalette;

        /// <summary>
        /// A new identifier is generated once per process for each coordinate-system kind, so the
        /// values differ between runs.
        /// </summary>
        protected static Guid WorldCoordSysId = Guid.NewGuid();
        protected static Guid RelativeCoordSysId = Guid.NewGuid();

        /// <summary>
        /// Starts as Graphical, the enum's zero value, so assigning Graphical before any switch to
        /// Numerical does nothing.
        /// </summary>
        protected InputModes mInputMode;


        #endregion


        #region Public Properties

        public WireframeModel Wireframe { get; }

        public VisualScene Scene { get; }

        public GraphicsControl Control { get; }

        /// <summary>
        /// Created by the first SetWorkPlane call; later calls change its WorkPlane instead of
        /// replacing the object.
        /// </summary>
        public VisualWorkplane Workplane { get; set; }

        public Matrix4x4 CoordSys { get; set; }

        public bool CoordSysVisible { get; set; }

        public IWireframeViewContext ViewContext { get; }

        public Enum ViewFilter { get; set; }

        public WireframeGroup Group { get; protected set; }

        /// <summary>
        /// Defaults to true. When false, the operation-ended handler skips the view refresh and the
        /// workplane bounds, but ExplodeObjects still refreshes views itself.
        /// </summary>
        public bool UpdateViewsAutomatically { get; set; }

        /// <summary>
        /// Replacing a tool through these setters changes which instance the Set methods activate
        /// and whose selection the removal handlers prune.
        /// </summary>
        public CGElementSelectionTool ElementSelectionTool
        {
            get { return mElementSelectionTool; }
            set { mElementSelectionTool = value; }
        }

        public CGSelectionTool SelectionTool
        {
            get { return mSelectionTool; }
            set { mSelectionTool = value; }
        }

        public CGLineTool LineTool
        {
            get { return mLineTool; }
            set { mLineTool = value; }
        }

        public CGPolylineTool PolylineTool
        {
            get { return mPolylineTool; }
            set { mPolylineTool = value; }
        }

        public CGPolygonTool PolygonTool
        {
            get { return mPolygonTool; }
            set { mPolygonTool = value; }
        }

        public CGPrismTool PrismTool
        {
            get { return mPrismTool; }
            set { mPrismTool = value; }
        }

        public CGHorizontalSegmentTool HorizontalSegmentTool
        {
            get { return mHorizontalSegmentTool; }
        }

        public CGVerticalSegmentTool VerticalSegmentTool
        {
            get { return mVerticalSegmentTool; }
        }

        public CGHorizontalMultiSegmentTool HorizontalMultiSegmentTool
        {
            get { return mHorizontalMultiSegmentTool; }
        }

        public CGVerticalMultiSegmentTool VerticalMultiSegmentTool
        {
            get { return mVerticalMultiSegmentTool; }
        }

        public CGEdgeSplittingTool EdgeSplittingTool
        {
            get { return mEdgeSplittingTool; }
        }

        public bool ViewFilterDefined
        {
            get { return ViewFilter != null; }
        }

        public CGDefinitionPalette Palette
        {
            get { return mPalette; }
        }
        /// <summary>
        /// Assigning the current mode does nothing. Graphical disables numeric input and hides the
        /// palette unless it is always visible. Numerical enables numeric input: an always-visible
        /// palette just takes focus, otherwise the palette is placed near the mouse and shown
        /// modally.
        /// </summary>
        public InputModes InputMode
        {
            get { return mInputMode; }
            set
            {
                if (value != mInputMode)
                {
                    switch (value)
                    {
                        case InputModes.Graphical:
                            {
                                mInputMode = InputModes.Graphical;
                                mPalette.DisableNumericInput();
                                if (mPalette.IsAlwaysVisible)
                                {
                                    EnablePaletteOwner();
                                    MoveFocusOnPaletteOwner();
                                }
                                else
                                {
                                    EnablePaletteOwner();
                                    MoveFocusOnPaletteOwner();
                                    mPalette.Hide();
                                }
                                break;
                            }
                        case InputModes.Numerical:
                            {
                                // The mode is stored before ShowDialog blocks. If the palette then
                                // raises its apply or discard event, the handlers see a real
                                // change to Graphical and run the branch that hides the palette.
                                mInputMode = InputModes.Numerical;
                                mPalette.EnableNumericInput();
                                if (mPalette.IsAlwaysVisible)
                                {
                                    DisablePaletteOwner();
                                    mPalette.Focus();
                                }
                                else
                                {

                                    // With no active user tool, the palette's location is left
                                    // unchanged before it is shown.
                                    if (Control.UserTool != null)
                                    {
                                        CustomGeometryTool customGeometryTool = Control.UserTool as CustomGeometryTool;
                                        Point point = Control.PointToScreen(new Point(0, 0));
                                        mPalette.StartPosition = FormStartPosition.Manual;

                                        // Puts the palette's top-left corner 16 px right of and
                                        // below the mouse, in screen coordinates. Example: control
                                        // origin at screen (1500,100) and mouse at (300,40) gives
                                        // (1816,156).
                                        mPalette.Location = new Point((int)(point.X + customGeometryTool.LastMousePosition.x + 16.0), (int)(point.Y + customGeometryTool.LastMousePosition.y + 16.0));

                                        Size size = SystemInformation.PrimaryMonitorSize;
                                        // A palette that would pass the primary monitor's right or
                                        // bottom edge is flipped to the other side of the cursor,
                                        // still 16 px away. With width 200 on a 1920-wide screen,
                                        // 1816+200=2016 overflows, so X becomes
                                        // 1500+300-200-16=1584; Y uses the same rule with the
                                        // height.
                                        if (mPalette.Location.X + mPalette.Width > size.Width) mPalette.Location = new Point((int)(point.X + customGeometryTool.LastMousePosition.x - mPalette.Width - 16.0), mPalette.Location.Y);
                                        if (mPalette.Location.Y + mPalette.Height > size.Height) mPalette.Location = new Point(mPalette.Location.X, (int)(point.Y + customGeometryTool.LastMousePosition.y - mPalette.Height - 16.0));
                                    }
                                    mPalette.ShowDialog();
                                }
                                break;
                            }
                    }
                }
            }
        }
        #endregion


        #region Updates


        /// <summary>
        /// Runs after each wireframe operation. Views are refreshed and committed first, and the
        /// workplane bounds are recomputed only afterwards; a second commit and repaint then show
        /// the new bounds.
        /// </summary>
        private void Wireframe_OperationEnded()
        {
            if (UpdateViewsAutomatically)
            {
                Wireframe.UpdateViews(ViewFilter);
                Scene.CommitChanges();
                Control.Invalidate();
                // Bounds are recomputed only while the workplane has a parent.
                if (Workplane.Parent != null)
                {
                    Workplane.UpdateBounds();
                }
                Scene.CommitChanges();
                Control.Invalidate();
            }
        }


        /// <summary>
        /// Keeps both selections from referring to a vertex the wireframe has deleted. Each tool is
        /// checked separately because one element can be in both selections.
        /// </summary>
        protected void OnVertexRemoved(WireframeVertex pVertex)
        {
            if (mSelectionTool != null && mSelectionTool.Selection.Contains(pVertex))
            {
                mSelectionTool.Selection.Remove(pVertex);
            }
            if (mElementSelectionTool != null && mElementSelectionTool.Selection.Contains(pVertex))
            {
                mElementSelectionTool.Selection.Remove(pVertex);
            }
        }


        /// <summary>
        /// Same pruning as for vertices, applied to a removed edge.
        /// </summary>
        protected void OnEdgeRemoved(WireframeEdge pEdge)
        {
            if (mSelectionTool != null && mSelectionTool.Selection.Contains(pEdge))
            {
                mSelectionTool.Selection.Remove(pEdge);
            }
            if (mElementSelectionTool != null && mElementSelectionTool.Selection.Contains(pEdge))
            {
                mElementSelectionTool.Selection.Remove(pEdge);
            }
        }


        /// <summary>
        /// Same pruning as for vertices, applied to a removed face.
        /// </summary>
        protected void OnFaceRemoved(WireframeFace pFace)
        {
            if (mSelectionTool != null && mSelectionTool.Selection.Contains(pFace))
            {
                mSelectionTool.Selection.Remove(pFace);
            }
            if (mElementSelectionTool != null && mElementSelectionTool.Selection.Contains(pFace))
            {
                mElementSelectionTool.Selection.Remove(pFace);
            }
        }


        #endregion


        #region Workplane

        public void SetDefaultWorkPlane()
        {
            // Builds a workplane from the unit X, Y and Z vectors at the origin, bounded by a
            // square of side DefaultSize centred on the origin. With a size of 100, the bounds run
            // from (-50,-50) to (50,50).
            SetWorkPlane(new WorkPlane(Vect3.UnitX, Vect3.UnitY, Vect3.UnitZ, Vect3.Zero, new AABB2(new Vect2((-WorkPlane.DefaultSize) / 2.0, (-WorkPlane.DefaultSize) / 2.0), new Vect2(WorkPlane.DefaultSize / 2.0, WorkPlane.DefaultSize / 2.0))));
        }


        /// <summary>
        /// Null is rejected with an exception. The first call creates the visual workplane and adds
        /// it to the wireframe world; later calls swap the plane inside the existing visual object.
        /// In both cases the bounds are recomputed and the scene is committed.
        /// </summary>
        public void SetWorkPlane(WorkPlane wp)
        {
            if (wp == null)
            {
                throw new CustomGeometryException("Workplane cannot be set to null directly. Use RemoveWorkplane() instead!");
            }

            if (Workplane != null)
            {
                Workplane.WorkPlane = wp;
            }
            else
            {
                Workplane = new VisualWorkplane(wp);
                ViewContext.WireframeWorld.Add(Workplane);
            }

            Workplane.UpdateBounds();

            Scene.CommitChanges();
        }


        /// <summary>
        /// When a workplane exists, removes it from the wireframe world and commits the scene.
        /// </summary>
        public void RemoveWorkPlane()
        {
            if (Workplane != null)
            {
                ViewContext.WireframeWorld.Remove(Workplane);
                Scene.CommitChanges();
            }
        }


        /// <summary>
        /// Requires Workplane to be non-null, which holds after construction. Shifts the plane's
        /// origin by pDelta, then recomputes the bounds and commits.
        /// </summary>
        public void MoveWorkPlane(Vect3 pDelta)
        {
            Workplane.WorkPlane.Origin += pDelta;
            Workplane.UpdateBounds();
            Scene.CommitChanges();
        }
        #endregion


        #region Tools

        public void SetElementSelectionTool()
        {
            // Each Set method returns early when the requested tool is already the control's user
            // tool, so the same tool is not assigned again.
            if (Control.UserTool != null && Control.UserTool == mElementSelectionTool) return;

            Control.UserTool = mElementSelectionTool;
        }


        public void SetSelectionTool()
        {
            if (Control.UserTool != null && Control.UserTool == mSelectionTool) return;

            Control.UserTool = mSelectionTool;
        }


        public void SetLineTool()
        {
            if (Control.UserTool != null && Control.UserTool == mLineTool) return;

            Control.UserTool = mLineTool;
        }


        public void SetHorizontalSegmentTool()
        {
            if (Control.UserTool != null && Control.UserTool == mHorizontalSegmentTool) return;

            Control.UserTool = mHorizontalSegmentTool;
        }


        public void SetVerticalSegmentTool()
        {
            if (Control.UserTool != null && Control.UserTool == mVerticalSegmentTool) return;

            Control.UserTool = mVerticalSegmentTool;
        }


        public void SetHorizontalMultiSegmentTool()
        {
            if (Control.UserTool != null && Control.UserTool == mHorizontalMultiSegmentTool) return;

            // Uses the property instead of the field; both yield the same instance.
            Control.UserTool = HorizontalMultiSegmentTool;
        }


        public void SetVerticalMultiSegmentTool()
        {
            if (Control.UserTool != null && Control.UserTool == mVerticalMultiSegmentTool) return;

            Control.UserTool = VerticalMultiSegmentTool;
        }


        public void SetEdgeSplittingTool()
        {
            if (Control.UserTool != null && Control.UserTool == mEdgeSplittingTool) return;

            Control.UserTool = mEdgeSplittingTool;
        }


        public void SetPolylineTool()
        {
            if (Control.UserTool != null && Control.UserTool == mPolylineTool) return;

            // The selection is copied before the switch and given to Reset afterwards, so the
            // drawing tool starts from the selection as it stood before activation. Without a
            // selection tool, Reset is not called.
            if (mSelectionTool != null) mLastSelection = mSelectionTool.Selection.Copy();

            Control.UserTool = mPolylineTool;

            if (mSelectionTool != null) mPolylineTool.Reset(mLastSelection);
        }


        public void SetPolygonTool()
        {
            if (Control.UserTool != null && Control.UserTool == mPolygonTool) return;

            if (mSelectionTool != null) mLastSelection = mSelectionTool.Selection.Copy();

            Control.UserTool = mPolygonTool;

            if (mSelectionTool != null) mPolygonTool.Reset(mLastSelection);
        }


        public void SetPrismTool()
        {
            if (Control.UserTool != null && Control.UserTool == mPrismTool) return;

            if (mSelectionTool != null) mLastSelection = mSelectionTool.Selection.Copy();

            Control.UserTool = mPrismTool;

            if (mSelectionTool != null) mPrismTool.Reset(mLastSelection);
        }


        public void SetVerticalConstraint()
        {
            // Each constraint applies only to the active tool, and only after drawing has started:
            // the line tool must not be Idle, and the polyline, polygon and prism tools need a
            // first vertex. The prism tool must also not be extruding. Otherwise the call changes
            // nothing.
            if (mLineTool != null && Control.UserTool == mLineTool && mLineTool.State != CustomGeometryTool.States.Idle)
            {
                mLineTool.SetState(CustomGeometryTool.States.VerticalLine);
            }
            if (mPolylineTool != null && Control.UserTool == mPolylineTool && mPolylineTool.FirstVertexPlaced)
            {
                mPolylineTool.SetState(CustomGeometryTool.States.VerticalLine);
            }
            if (mPolygonTool != null && Control.UserTool == mPolygonTool && mPolygonTool.FirstVertexPlaced)
            {
                mPolygonTool.SetState(CustomGeometryTool.States.VerticalLine);
            }
            if (mPrismTool != null && Control.UserTool == mPrismTool && mPrismTool.FirstVertexPlaced && mPrismTool.State != CustomGeometryTool.States.Extruding)
            {
                mPrismTool.SetState(CustomGeometryTool.States.VerticalLine);
            }
        }


        public void SetPerpendicularConstraint()
        {
            // Same gating as the vertical constraint; the chosen tool moves to picking a face for
            // a perpendicular line.
            if (mLineTool != null && Control.UserTool == mLineTool && mLineTool.State != CustomGeometryTool.States.Idle)
            {
                mLineTool.SetState(CustomGeometryTool.States.PerpendicularLineFaceSelection);
            }

            if (mPolylineTool != null && Control.UserTool == mPolylineTool && mPolylineTool.FirstVertexPlaced)
            {
                mPolylineTool.SetState(CustomGeometryTool.States.PerpendicularLineFaceSelection);
            }

            if (mPolygonTool != null && Control.UserTool == mPolygonTool && mPolygonTool.FirstVertexPlaced)
            {
                mPolygonTool.SetState(CustomGeometryTool.States.PerpendicularLineFaceSelection);
            }

            if (mPrismTool != null && Control.UserTool == mPrismTool && mPrismTool.FirstVertexPlaced && mPrismTool.State != CustomGeometryTool.States.Extruding)
            {
                mPrismTool.SetState(CustomGeometryTool.States.PerpendicularLineFaceSelection);
            }
        }


        public void SetParallelConstraint()
        {
            // Same gating as the vertical constraint; the chosen tool moves to picking an edge for
            // a parallel line.
            if (mLineTool != null && Control.UserTool == mLineTool && mLineTool.State != CustomGeometryTool.States.Idle)
            {
                mLineTool.SetState(CustomGeometryTool.States.ParallelLineEdgeSelection);
            }
            if (mPolylineTool != null && Control.UserTool == mPolylineTool && mPolylineTool.FirstVertexPlaced)
            {
                mPolylineTool.SetState(CustomGeometryTool.States.ParallelLineEdgeSelection);
            }
            if (mPolygonTool != null && Control.UserTool == mPolygonTool && mPolygonTool.FirstVertexPlaced)
            {
                mPolygonTool.SetState(CustomGeometryTool.States.ParallelLineEdgeSelection);
            }
            if (mPrismTool != null && Control.UserTool == mPrismTool && mPrismTool.FirstVertexPlaced && mPrismTool.State != CustomGeometryTool.States.Extruding)
            {
                mPrismTool.SetState(CustomGeometryTool.States.ParallelLineEdgeSelection);
            }
        }


        private void OnEdgeSplittingDefinitionEnded()
        {
            SetSelectionTool();
        }


        protected void OnPaletteApplied(object sender, EventArgs e)
        {
            // Applying and discarding both return to Graphical, so the setter re-enables the owner
            // and hides the palette unless it is always visible.
            InputMode = InputModes.Graphical;
        }


        protected void OnPaletteDiscarded(object sender, EventArgs e)
        {
            InputMode = InputModes.Graphical;
        }



        public void MoveFocusOnPaletteOwner()
        {
        }


        protected void EnablePaletteOwner()
        {
        }


        protected void DisablePaletteOwner()
        {
        }


        /// <summary>
        /// Factory hooks called from the constructor; a subclass can return its own tool types
        /// here.
        /// </summary>
        public virtual CGElementSelectionTool CreateElementSelectionTool()
        {
            return new CGElementSelectionTool(Wireframe, this);
        }


        public virtual CGSelectionTool CreateSelectionTool()
        {
            return new CGSelectionTool(Wireframe, this);
        }


        public virtual CGLineTool CreateLineTool()
        {
            return new CGLineTool(Wireframe, this);
        }

        #endregion







        #region Explode

        public delegate void ExplodeObjectDelegate(WireframeObject pObject);
        public event ExplodeObjectDelegate ObjectExploding;



        public void ExplodeSelectedObjects()
        {
            // The explodable objects are copied first because the selection is cleared next.
            // Deselecting and exploding run inside a CGSelectionToolActivator scope.
            List<WireframeObject> objects = new List<WireframeObject>(mSelectionTool.Selection.ExplodableObjects);

            using (new CGSelectionToolActivator(this))
            {
                mSelectionTool.DeselectAll();
                ExplodeObjects(objects);
            }
        }


        public void ExplodeObject(WireframeObject wfObject)
        {
            // A non-explodable object is ignored without a message.
            if (wfObject.IsExplodable)
            {
                ExplodeObjects(new List<WireframeObject> { wfObject });
            }
        }


        public void ExplodeObjects(List<WireframeObject> objects)
        {
            // Every object is exploded into Group within a single wireframe operation, after
            // CallActionStarted. Views are then refreshed explicitly, whatever
            // UpdateViewsAutomatically holds.
            Wireframe.CallActionStarted();

            Wireframe.BeginOperation(Group);
            foreach (WireframeObject wfObject in objects)
            {
                wfObject.Explode(Group);
            }
            Wireframe.EndOperation();

            Wireframe.UpdateViews(ViewFilter);
            Scene.CommitChanges();
            Control.Invalidate();
        }


        public void AskToExplode(WireframeObject pObject)
        {
            // Non-explodable objects are ignored. Otherwise the user answers a Yes/No box. On Yes,
            // an ObjectExploding subscriber replaces the default explosion; ExplodeObjects runs
            // only when no handler is attached. On No, nothing changes.
            if (pObject.IsExplodable)
            {
                StringBuilder message = new StringBuilder(CultureData.ExplodeAlert);
                message.AppendLine(CultureData.ExplodeQuestion);
                if (MessageBox.Show(message.ToString(), CultureData.GeometryAlert, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (ObjectExploding != null)
                    {
                        ObjectExploding(pObject);
                        return;
                    }
                    ExplodeObjects(new List<WireframeObject> { pObject });
                }
            }
        }

        #endregion


        #region Move

        public void MoveSelectedElements(Vect3 pCoords)
        {
            // Passes pCoords and the selected vertices to MoveVertices, then repaints. Does
            // nothing without a selection tool.
            if (mSelectionTool == null) return;
            Wireframe.CallActionStarted();
            Wireframe.MoveVertices(mSelectionTool.Selection.Vertices, pCoords);
            Control.Invalidate();
        }


        public void MoveSelectedObjects(Vect3 pCoords)
        {
            if (mSelectionTool == null) return;
            Wireframe.CallActionStarted();
            // Each selected object is moved by its own MoveObject call.
            foreach (WireframeObject obj in mSelectionTool.Selection.Objects)
            {
                Wireframe.MoveObject(obj, pCoords);
            }
            Control.Invalidate();
        }

        #endregion


        #region Transform

        public void TransformSelectedElements(Matrix4x4 pMatrix, bool pCopy)
        {
            if (mSelectionTool == null) return;
            Wireframe.CallActionStarted();

            // With pCopy, the segments of the selected edges go to an AddAndTransformCommand
            // executed on the wireframe. Otherwise vertices are transformed in place.
            if (pCopy)
            {
                Wireframe.Execute(new AddAndTransformCommand(mSelectionTool.Selection.Edges.Select(edge => edge.Segment), pMatrix, Wireframe, true));
            }
            else
            {
                // Selected vertices take precedence; edges are used only when no vertex is
                // selected.
                if (mSelectionTool.Selection.Vertices.Count > 0)
                {
                    Wireframe.TransformVertices(mSelectionTool.Selection.Vertices, pMatrix);
                }
                else
                {
                    List<WireframeEdge> edges = mSelectionTool.Selection.Edges;
                    List<WireframeVertex> vertices = new List<WireframeVertex>();
                    // Endpoints are collected once each. Edges A-B and B-C give A, B and C, so the
                    // shared B is transformed once, not twice.
                    foreach (WireframeEdge edge in edges)
                    {
                        if (!vertices.Contains(edge.StartVertex)) vertices.Add(edge.StartVertex);
                        if (!vertices.Contains(edge.EndVertex)) vertices.Add(edge.EndVertex);
                    }

                    Wireframe.TransformVertices(vertices, pMatrix);
                }
            }
            // The selection is copied and fed back to Reset, so the tool rebuilds from the current
            // geometry.
            CGSelection selection = mSelectionTool.Selection.Copy();
            mSelectionTool.Reset(selection);
            Control.Invalidate();
        }


        public void TransformSelectedObjects(Matrix4x4 pMatrix, bool pCopy)
        {
            if (mSelectionTool == null) return;

            Wireframe.CallActionStarted();

            foreach (WireframeObject obj in mSelectionTool.Selection.Objects)
            {
                if (pCopy)
                {
                    // When copying, one command is executed per selected object.
                    Wireframe.Execute(new AddAndTransformCommand(obj.Edges.Select(edge => edge.Segment), pMatrix, Wireframe, false));
                }
                else
                {
                    Wireframe.TransformObject(obj, pMatrix);
                }
            }
            CGSelection selection = mSelectionTool.Selection.Copy();
            mSelectionTool.Reset(selection);
            Control.Invalidate();
        }

        #endregion


        #region Factorizations

        public bool SelectedElementsAreCutable()
        {
            List<WireframeEdge> lEdges = mSelectionTool.Selection.Edges;
            List<WireframeFace> lFaces = mSelectionTool.Selection.Faces;

            // Three selections count as cutable. No edges and at least two faces closes holes
            // between faces. At least one edge and exactly one face cuts or extends the edges at
            // the face plane. Exactly two edges and no faces extends them to where their lines
            // meet. Three edges alone, or one face alone, are not cutable.
            return (lEdges.Count == 0 && lFaces.Count > 1) || (lEdges.Count > 0 && lFaces.Count == 1) || (lEdges.Count == 2 && lFaces.Count == 0);
        }


        public void CutSelectedElements()
        {
            // CallActionStarted runs only for a cutable selection. Each phase below tests its own
            // combination, so any other selection is just deselected and repainted.
            if (SelectedElementsAreCutable()) Wireframe.CallActionStarted();

            List<WireframeEdge> lEdges = mSelectionTool.Selection.Edges;
            List<WireframeFace> lFaces = mSelectionTool.Selection.Faces;
            mSelectionTool.DeselectAll();

            #region Klaffende Löcher schließen
            // Gibt es keine Teilkanten, aber mehrere Teilflächen?
            try
            {
                // Takes the first face and intersects it with every other face, adding the
                // resulting edges and collecting the faces that the executed AddFaceCommands
                // created. The first face then leaves the work list and the new faces join it, so
                // they are compared in later passes; the loop ends when the list is empty. An
                // exception ends this phase, and the method continues.
                if (lEdges.Count == 0 && lFaces.Count > 1)
                {
                    List<WireframeFace> lNewFaces = new List<WireframeFace>();
                    while (lFaces.Count > 0)
                    {
                        WireframeFace lFace1 = lFaces[0];
                        foreach (WireframeFace lFace2 in lFaces)
                        {
                            if (lFace2 != lFace1)
                            {
                                List<LineSegment3> lResultEdges = WireframeModel.Intersect(lFace1, lFace2);
                                if (lResultEdges.Count > 0)
                                {
                                    // Teilkanten finden, mit diesen Kanten die Teilflächen neu erstellen
                                    Wireframe.BeginOperation(lFace1.Group);
                                    try
                                    {
                                        foreach (LineSegment3 lResultEdge in lResultEdges)
                                        {
                                            Wireframe.AddEdge(lResultEdge);
                                        }
                                    }
                                    finally
                                    {
                                        Wireframe.EndOperation();
                                    }
                                    // Die neue(n) Fläche(n) sammeln
                                    lNewFaces.AddRange(Wireframe.ExecutedCommands.OfType<AddFaceCommand>().Select(cmd => cmd.Face));
                                    // Once lFace1 is gone from the model, further comparisons
                                    // against it stop; its pieces are in lNewFaces.
                                    if (!Wireframe.ContainsFace(lFace1)) break;
                                }
                            }
                        }
                        lFaces.Remove(lFace1);
                        lFaces.AddRange(lNewFaces);
                        lNewFaces.Clear();
                    }
                }

            }
            catch (Exception) { };
            #endregion

            #region Fläche aufschlitzen
            // Each selected edge's line is intersected with the face plane. Only a single point
            // that differs from both endpoints (within the legacy epsilon) changes anything.
            if (lEdges.Count > 0 && lFaces.Count == 1)
            {
                WireframeFace lFace = lFaces[0];
                while (lEdges.Count > 0)
                {
                    WireframeEdge lEdge = lEdges[0];
                    lEdges.RemoveAt(0);
                    LineSegment3 lSegm = lEdge.Segment;
                    Intersection lInters = IntersectionUtil.Intersect(lFace.Plane, lEdge.Line);
                    if (lInters.IntersectionType == IntersectionType.VECT3)
                    {
                        Vect3 lPoint = lInters.GetVect3();
                        if (!ApproximateComparer.LegacyEpsilonApx.Equals(lPoint, lEdge.StartVertex.Coords) && !ApproximateComparer.LegacyEpsilonApx.Equals(lPoint, lEdge.EndVertex.Coords))
                        {
                            Wireframe.BeginOperation(lEdge.Group);
                            if (lSegm.ContainsPoint(lPoint))
                            {
                                // A point inside the segment replaces the edge with two edges
                                // meeting there, and the new vertex gets a merge delay of 3.
                                Wireframe.RemoveEdge(lEdge);
                                Wireframe.AddEdge(lSegm.Start, lPoint);
                                Wireframe.AddEdge(lPoint, lSegm.End);
                                Wireframe.FindVertex(lPoint).SetMergeDelay(3);
                            }
                            else if ((lPoint - lSegm.Start) * lSegm.DirectionVector < 0)
                            {
                                // A negative dot product of offset and direction puts the point
                                // before Start, so an edge from the point to End is added and the
                                // original edge stays. Segment (0,0,0)-(1,0,0) meeting plane x=-1
                                // adds (-1,0,0)-(1,0,0).
                                Wireframe.AddEdge(lPoint, lSegm.End);
                            }
                            else
                            {
                                // Otherwise the point lies beyond End: plane x=2 adds
                                // (0,0,0)-(2,0,0).
                                Wireframe.AddEdge(lSegm.Start, lPoint);
                            }
                            Wireframe.EndOperation();
                        }
                    }
                }
            }
            #endregion

            // Gibt es zwei Teilkanten?
            if (lEdges.Count == 2 && lFaces.Count == 0)
            {
                WireframeEdge lEdge1 = lEdges[0];
                WireframeEdge lEdge2 = lEdges[1];
                LineSegment3 lSegm1 = lEdge1.Segment;
                LineSegment3 lSegm2 = lEdge2.Segment;
                // The infinite lines are intersected, and only a single-point result is handled,
                // so lines without one common point change nothing.
                Intersection lInters = IntersectionUtil.Intersect(lEdge1.Line, lEdge2.Line);

                if (lInters.IntersectionType == IntersectionType.VECT3)
                {
                    Wireframe.BeginOperation(lEdge1.Group);
                    Vect3 lPoint = lInters.GetVect3();
                    // A point on both segments adds nothing. A point on one segment extends the
                    // other toward it, and a point on neither extends both, using the same sign
                    // test as the slitting phase. Example: (0,0,0)-(1,0,0) and (3,-1,0)-(3,1,0)
                    // meet at (3,0,0), which lies on the second only, so (0,0,0)-(3,0,0) is added.
                    if (lSegm1.ContainsPoint(lPoint))
                    {
                        if (!lSegm2.ContainsPoint(lPoint))
                        {
                            if ((lPoint - lSegm2.Start) * lSegm2.DirectionVector < 0)
                            {
                                Wireframe.AddEdge(lPoint, lSegm2.End);
                            }
                            else
                            {
                                Wireframe.AddEdge(lSegm2.Start, lPoint);
                            }
                        }
                    }
                    else if (lSegm2.ContainsPoint(lPoint))
                    {
                        if ((lPoint - lSegm1.Start) * lSegm1.DirectionVector < 0)
                        {
                            Wireframe.AddEdge(lPoint, lSegm1.End);
                        }
                        else
                        {
                            Wireframe.AddEdge(lSegm1.Start, lPoint);
                        }
                    }
                    else
                    {
                        if ((lPoint - lSegm1.Start) * lSegm1.DirectionVector < 0)
                        {
                            Wireframe.AddEdge(lPoint, lSegm1.End);
                        }
                        else
                        {
                            Wireframe.AddEdge(lSegm1.Start, lPoint);
                        }

                        if ((lPoint - lSegm2.Start) * lSegm2.DirectionVector < 0)
                        {
                            Wireframe.AddEdge(lPoint, lSegm2.End);
                        }
                        else
                        {
                            Wireframe.AddEdge(lSegm2.Start, lPoint);
                        }
                    }
                    Wireframe.EndOperation();
                }
            }
            // Repaints even when no phase changed the model, since the selection was cleared.
            Control.Invalidate();
        }

        #endregion


        #region IDisposable

        /// <summary>
        /// Removes the workplane from the wireframe world and detaches the wireframe and palette
        /// handlers attached in the constructor, so those events no longer reach this manager.
        /// </summary>
        public void Dispose()
        {
            if (Workplane != null)
            {
                ViewContext.WireframeWorld.Remove(Workplane);
            }

            Wireframe.OperationEnded -= Wireframe_OperationEnded;
            Wireframe.VertexRemoved -= OnVertexRemoved;
            Wireframe.EdgeRemoved -= OnEdgeRemoved;
            Wireframe.FaceRemoved -= OnFaceRemoved;

            mPalette.InputApplied -= OnPaletteApplied;
            mPalette.InputDiscarded -= OnPaletteDiscarded;
        }

        #endregion
    }
}
