/*
 * Implements a selection tool for a drawing control as a state machine held in mState. Mouse
 * presses pick elements on the active layers, either one at a time or by a rectangle in control
 * coordinates, and a press on an already selected element switches to a transformation mode with
 * an outline rectangle and nine picture handles. In that mode a press on an edge or corner handle
 * starts a rotation and a press inside the rectangle starts a translation; OnMouseMove keeps
 * mTransform current, DrawFeedback draws transformed clones as a preview, and the next press
 * commits everything as one command batch through mApplicationExecute. The handles, outline,
 * mGismoPoints and mCenterPoint exist only after EnterTransformationState has built them, and
 * LeaveTransformationState drops them again. Virtual hooks let derived tools react to selection
 * changes and add their own commands to the same batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace GdiDrawingControl
{
    /// <summary>
    /// Derived tools customise behaviour by overriding the empty hooks Select, Rotate, Translate,
    /// Resize and Duplicate, and by overriding Deselect and GetDeleteAction. The rest of the state
    /// machine is fixed here.
    /// </summary>
    public class SelectionTool : GdiDrawingTool
    {
        #region =====  public enum =============

        /// <summary>
        /// Each mouse button is mapped to one role, and the button handlers dispatch on that role.
        /// Nothing has no case in those switches, so a button with that role is ignored entirely.
        /// </summary>
        public enum MouseButtonRoles
        {
            Nothing,
            LassoSelector,
            DragLassoSelector,
            SingleSelector
        }

        /// <summary>
        /// DefaultState and SelectionState are aliases that share the values of StandBy and
        /// SelectedState. Test only appears in empty cases of the switches below.
        /// </summary>
        public enum SelectionToolStates
        {
            StandBy,
            DefaultState = StandBy,
            StandByLassoStarted,
            SelectedLassoStarted,
            SelectedState,
            SelectionState = SelectedState,
            TransformationState,
            Rotating,
            Resizing,
            Translate,
            MovingOrigin,

            Test
        }
        #endregion

        #region constants

        /// <summary>
        /// Indices into mGismos and mGismoPoints. They follow the order used when
        /// EnterTransformationState fills the points: corners 0 to 3 run around the box starting at
        /// the minimum corner, and 4 to 7 are the midpoints of the bottom, right, top and left
        /// edges in the same order. Center is the ninth picture, which CreateGismos adds last at
        /// mCenterPoint.
        /// </summary>
        protected readonly int BottomLeft = 0;
        protected readonly int BottomRight = 1;
        protected readonly int TopRight = 2;
        protected readonly int TopLeft = 3;
        protected readonly int BottomCenter = 4;
        protected readonly int RightCenter = 5;
        protected readonly int TopCenter = 6;
        protected readonly int LeftCenter = 7;
        protected readonly int Center = 8;
        protected readonly int Handle = 9;
        /// <summary>
        /// Matches the nine pictures that CreateGismos adds.
        /// </summary>
        public readonly int GismoCount = 9;
        /// <summary>
        /// Drawing priorities passed to the factory for the handle pictures and for the outline
        /// shape; the handles get the larger value.
        /// </summary>
        public readonly int GismoPriority = 1000;
        public readonly int RectPriority = 900;
        #endregion

        #region =====  private fields ==========

        /// <summary>
        /// Handle pictures, indexed by the constants above. They are created by CreateGismos and
        /// set to null by RemoveGismos, so they can only be used in TransformationState and in the
        /// drag states entered from it.
        /// </summary>
        private VisualDrawingElementList mGismos;
        /// <summary>
        /// Holds the outline shape used both for drawing and for the inside-rectangle pick test. It
        /// is replaced by a fresh list in Reset and in RemoveHelperElements.
        /// </summary>
        private VisualDrawingElementList mHelperElements;
        /// <summary>
        /// The same outline shape that is kept in mHelperElements. InsideTransformRect compares
        /// pick results against its Id.
        /// </summary>
        private VisualShape mRect;
        /// <summary>
        /// Both resources are built in Reset, so DrawFeedback and CreateGismos depend on Reset
        /// having run first.
        /// </summary>
        private VisualGraphicsResource _lassoSelectionResource;
        private VisualGraphicsResource _transformationGizmoResource;
        protected MouseButtonRoles mLeftMouseButtonRole = MouseButtonRoles.LassoSelector;
        protected MouseButtonRoles mRightMouseButtonRole = MouseButtonRoles.SingleSelector;
        /// <summary>
        /// Current state of the machine. Every handler switches on it, and most branches assign the
        /// next state before returning.
        /// </summary>
        protected SelectionToolStates mState;
        /// <summary>
        /// World positions of the eight edge and corner handles. TransformHelper moves them after
        /// each committed transform, so they follow the rotated or moved selection.
        /// </summary>
        protected Vect2[] mGismoPoints;
        /// <summary>
        /// Pivot for rotation and scaling, and the position of the centre handle. It moves together
        /// with mGismoPoints.
        /// </summary>
        protected Vect2 mCenterPoint;
        /// <summary>
        /// Angle of the pointer around mCenterPoint at the press that started a rotation. It is
        /// subtracted so the rotation is relative to that press.
        /// </summary>
        private double mStartAngle;
        /// <summary>
        /// Pointer offset from mCenterPoint at the press that started a translation. It keeps the
        /// selection from jumping so its centre sits under the pointer.
        /// </summary>
        private Vect2 mStartOffset;
        protected double mAngle = 0;
        protected Vect2 mOffset;
        protected Vect2 mScale;
        /// <summary>
        /// Pointer position in world coordinates, refreshed on every move and on transformation
        /// presses.
        /// </summary>
        private Vect2 mMousePosW;
        /// <summary>
        /// Control-to-world matrix. It is refreshed in OnMouseMove, DrawFeedback and CreateGismos,
        /// and the lasso press handler reads whichever value was stored last.
        /// </summary>
        private Matrix3x3 mToWorld;
        /// <summary>
        /// Preview and commit transform. It is reset to identity when a drag starts and rebuilt on
        /// each move.
        /// </summary>
        protected Matrix3x3 mTransform;
        /// <summary>
        /// Pending world position for the local origin while in MovingOrigin. It is reset to zero
        /// after a commit or after Escape.
        /// </summary>
        protected Vect2 mLocalOriginOffset;
        /// <summary>
        /// First corner of a selection rectangle, stored in control coordinates because picking and
        /// feedback drawing use control coordinates.
        /// </summary>
        private Vect2 mFirstCornerControl;
        /// <summary>
        /// Reference pointer position for scaling. It is recorded by a single-selector press in
        /// Resizing and read by OnMouseMove.
        /// </summary>
        private Vect2 mOriginalPos;
        /// <summary>
        /// Created lazily by HelperElementResource and reused for every later outline.
        /// </summary>
        private VisualGraphicsResource mHelperRes;

        #endregion ==== private fields ==========

        #region =====  public properties =======

        /// <summary>
        /// When true, a press on an element that is already selected enters TransformationState.
        /// When false, the same press narrows the selection to that element or removes it from the
        /// selection. OnDoubleClick plays no part in this.
        /// </summary>
        public bool DblClkTransformationEnabled { get; set; } = true;

        public SelectionToolStates State
        {
            get { return mState; }
            set
            {
                // Every value other than these two is silently ignored. Assigning
                // TransformationState here only sets the field and does not build the handles that
                // EnterTransformationState creates.
                if (value == SelectionToolStates.SelectedState ||
                    value == SelectionToolStates.TransformationState)
                    mState = value;
            }
        }

        public MouseButtonRoles LeftMouseButtonRole
        {
            get { return mLeftMouseButtonRole; }
            set { mLeftMouseButtonRole = value; }
        }

        public MouseButtonRoles RightMouseButtonRole
        {
            get { return mRightMouseButtonRole; }
            set { mRightMouseButtonRole = value; }
        }

        /// <summary>
        /// False unless set. The Delete key only removes elements when this is true.
        /// </summary>
        public bool DeleteEnabled { get; set; }

        /// <summary>
        /// An empty list makes every mouse press and release handler return before picking, so
        /// nothing can be selected.
        /// </summary>
        public List<Guid> ActiveLayers { get; set; } = new List<Guid>();

        /// <summary>
        /// When true, rotation snaps to 15 degree steps even without Shift.
        /// </summary>
        public bool RotationSnapDefault { get; set; }

        /// <summary>
        /// Reset sets this back to false.
        /// </summary>
        public bool KeepAspectRatio { get; set; }

        public bool MultiSelectionEnabled { get; set; }

        public bool RotationEnabled { get; set; }

        public bool ResizingEnabled { get; set; }

        public bool TranslateEnabled { get; set; }

        public bool RectangleSelectionEnabled { get; set; }

        public bool HandleEnabled { get; set; }

        /// <summary>
        /// Read only in Reset, when the lasso pen is built. A new colour takes effect after the
        /// next Reset.
        /// </summary>
        public Vect4 LassoColor { get; set; } = Vect4.Black;

        /// <summary>
        /// Only when this is true does a rectangle dragged from right to left ask Pick for strict
        /// containment.
        /// </summary>
        public bool StrictContainmentEnabled { get; set; }

        #endregion

        public SelectionTool(VisualDrawingTool.ApplicationExecute pAppExec)
            : base(pAppExec)
        {
            // Rotation, resizing, translation, multi-selection and rectangle selection start
            // enabled. DeleteEnabled, HandleEnabled, StrictContainmentEnabled and
            // RotationSnapDefault stay false.
            RotationEnabled = true;
            ResizingEnabled = true;
            TranslateEnabled = true;
            MultiSelectionEnabled = true;
            RectangleSelectionEnabled = true;
        }

        #region Methods

        /// <summary>
        /// resets the tool and deselects all VisualDrawingElements if necessary
        /// </summary>
        public override void Reset()
        {
            // The current selection is cleared through the overridable Deselect hook, so derived
            // tools see the deselection.
            Deselect(mDrawing.SelectedElementsById);

            // The lasso pen is rebuilt from the current LassoColor each time the tool is reset.
            _lassoSelectionResource = mDrawing.Factory.GetCachedVisualResource(new VisualPen(LassoColor, 1, VisualPen.LineStyles.Solid), null, null);

            _transformationGizmoResource = mDrawing.Factory.GetCachedVisualResource(new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid), new VisualBrush(Resources.TransformationGismo), null);


            // The tool returns to StandBy with an empty helper list. A later transformation builds
            // its outline again from the current selection.
            mState = SelectionToolStates.StandBy;
            mHelperElements = new VisualDrawingElementList(true);

            KeepAspectRatio = false;

            // The base reset runs after this class's fields are restored.
            base.Reset();
        }

        /// <summary>
        /// is called at the end of a lasso selection
        /// </summary>
        /// <param name="pHits"></param>
        protected virtual void Select(List<Hit> pHits)
        {

        }

        /// <summary>
        /// is called after a lasso selection if the selection is not empty or the selection is cleared
        /// </summary>
        protected virtual void Deselect(List<Guid> pDeSelectedElementsGuid)
        {
            // DeselectAll and the press and release handlers route deselection through this
            // method. An override that does not reach SelectElements with false leaves those
            // elements selected in the drawing.
            mDrawing.SelectElements(pDeSelectedElementsGuid, false);
        }

        /// <summary>
        /// called when selection tool is in state EnterTransformation (should not be overriden)
        /// </summary>
        protected virtual void EnterTransformationState()
        {
            // The handles are built from the extent of the current selection. With nothing
            // selected the method returns and mState is left unchanged.
            VisualDrawingElementList selectedElements = mDrawing.SelectedElementsList;

            if (selectedElements.Count == 0)
                return;

            AABB2 extent = selectedElements.GetExtent();
            // A zero-area extent, such as that of a single horizontal line, gives no box for the
            // handles, so the tool stays in SelectedState. It does not enter transformation.
            if (extent.InfinitesimallyThin)
            {
                mState = SelectionToolStates.SelectedState;
                return;
            }

            // Example: an extent from (0,0) to (4,2) gives corners (0,0), (4,0), (4,2) and (0,2),
            // edge midpoints (2,0), (4,1), (2,2) and (0,1), and centre (2,1).
            mCenterPoint = extent.Center;
            mGismoPoints = new[]
                           {
                               new Vect2(extent.Min.x, extent.Min.y),
                               new Vect2(extent.Max.x, extent.Min.y),
                               new Vect2(extent.Max.x, extent.Max.y),
                               new Vect2(extent.Min.x, extent.Max.y),
                               new Vect2(extent.Min.x + extent.Width*0.5, extent.Min.y),
                               new Vect2(extent.Max.x, extent.Min.y + extent.Height*0.5),
                               new Vect2(extent.Min.x + extent.Width*0.5, extent.Max.y),
                               new Vect2(extent.Min.x, extent.Min.y + extent.Height*0.5)
                           };


            // Both builders read mGismoPoints, and CreateGismos also reads mCenterPoint, so both
            // calls must follow the assignments above.
            CreateHelperElements();
            CreateGismos();
            mState = SelectionToolStates.TransformationState;
        }

        /// <summary>
        /// is called when selection tool is in state LeaveTransformationState (should not be overriden)
        /// </summary>
        protected virtual void LeaveTransformationState()
        {
            // The selection itself is kept; only the outline and handles are dropped. RemoveGismos
            // clears and nulls mGismos, so this expects the handles built by
            // EnterTransformationState to still exist.
            RemoveHelperElements();

            RemoveGismos();

            // After leaving, the tool is in SelectedState when anything is still selected and in
            // StandBy otherwise.
            mState = mDrawing.SelectedElementsById.Count > 0
                         ? SelectionToolStates.SelectedState
                         : SelectionToolStates.StandBy;
        }

        /// <summary>
        /// should be overriden for the derived classes to create appropriate commands
        /// depending on this class' properties, so that the actions can be rolled back
        /// </summary>
        /// <param name="pElementsIds"></param>
        /// <param name="pAngle"></param>
        /// <param name="pOrigo"></param>
        /// <param name="pAction"></param>
        protected virtual void Rotate(List<Guid> pElementsIds, double pAngle, Vect2 pOrigo, BatchCommand pAction)
        {

        }

        /// <summary>
        /// should be overriden for the derived classes to create appropriate commands
        /// depending on this class' properties, so that the actions can be rolled back
        /// </summary>
        /// <param name="pTransformatedElementsGuid"></param>
        /// <param name="pOffset"></param>
        /// <param name="pAction"></param>
        protected virtual void Translate(List<Guid> pTransformatedElementsGuid, Vect2 pOffset, BatchCommand pAction)
        {

        }

        /// <summary>
        /// should be overriden for the derived classes to create appropriate commands
        /// depending on this class' properties, so that the actions can be rolled back
        /// </summary>
        /// <param name="pTransformatedElementsGuid"></param>
        /// <param name="pScale"></param>
        /// <param name="pAction"></param>
        protected virtual void Resize(List<Guid> pTransformatedElementsGuid, Vect2 pScale, BatchCommand pAction)
        {

        }

        /// <summary>
        /// should be overriden for the derived classes to create appropriate commands
        /// depending on this class' properties, so that the actions can be rolled back
        /// </summary>
        /// <param name="pElementIds"></param>
        /// <param name="pAction"></param>
        protected virtual void Duplicate(List<Guid> pElementIds, BatchCommand pAction)
        {

        }

        /// <summary>
        /// deletes some VisualDrawingElements
        /// </summary>
        /// <param name="pIds"></param>
        protected virtual void Delete(List<Guid> pIds)
        {
            // The commands from each element's delete batch are flattened into one batch and
            // executed once, so deleting several elements is a single action. An empty id list
            // still executes an empty batch.
            BatchCommand action = new BatchCommand(false);
            foreach (Command command in pIds.SelectMany(id => GetDeleteAction(id).Commands))
            {
                action.Commands.Add(command);
            }
            mApplicationExecute(action);
        }

        /// <summary>
        /// Override point for per-element deletion. By default each element gets a batch holding a
        /// single RemoveElementCommand.
        /// </summary>
        protected virtual BatchCommand GetDeleteAction(Guid pId)
        {
            return
                new BatchCommand(new Command[]
                                 {
                                     new RemoveElementCommand(pId, mDrawing)
                                 });
        }
        #endregion methods


        #region GdiDrawingTool implementation

        /// <summary>
        /// Implements mouse event handling for staybyselect
        /// </summary>
        /// <param name="pMousepos"></param>
        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            // The left and right buttons share the same handlers and differ only in their
            // configured role.
            switch (mLeftMouseButtonRole)
            {
                case MouseButtonRoles.LassoSelector:
                    OnMouseButtonDownLasso(pMousepos);
                    break;
                case MouseButtonRoles.DragLassoSelector:
                    OnMouseButtonDownDragLasso(pMousepos);
                    break;
                case MouseButtonRoles.SingleSelector:
                    OnMouseButtonDownSingle(pMousepos);
                    break;
            }
        }

        /// <summary>
        /// Only the drag lasso role acts on release. In the lasso role the rectangle is finished by
        /// a second press instead.
        /// </summary>
        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            if (mLeftMouseButtonRole == MouseButtonRoles.DragLassoSelector)
            {
                OnMouseButtonUpDragLasso(pMousepos);
            }
        }

        public override void OnRightButtonDown(Vect2 pMousepos)
        {
            switch (mRightMouseButtonRole)
            {
                case MouseButtonRoles.LassoSelector:
                    OnMouseButtonDownLasso(pMousepos);
                    break;
                case MouseButtonRoles.DragLassoSelector:
                    OnMouseButtonDownDragLasso(pMousepos);
                    break;
                case MouseButtonRoles.SingleSelector:
                    OnMouseButtonDownSingle(pMousepos);
                    break;
            }
        }

        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            if (mRightMouseButtonRole == MouseButtonRoles.DragLassoSelector)
            {
                OnMouseButtonUpDragLasso(pMousepos);
            }
        }

        /// <summary>
        /// Click-click interaction: a first press on empty space starts a rectangle and a second
        /// press finishes it. In transformation mode a press on a handle starts a drag and the next
        /// press commits it. The base press handler runs before the active layer check and for
        /// either button.
        /// </summary>
        private void OnMouseButtonDownLasso(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            if (ActiveLayers.Count == 0)
                return;

            // Topmost element under the press on the active layers, or null when nothing is hit.
            Hit clickHit = mControl.PickFirst(pMousepos, ActiveLayers);
            switch (mState)
            {
                case SelectionToolStates.StandBy:
                    // The origin test reuses the control-to-world matrix stored by the last move
                    // or repaint.
                    Vect2 mClickPointW = mToWorld.HomogeneTransform(pMousepos);
                    // OriginSize is turned into a world-space length by applying the matrix
                    // without translation. Example: an OriginSize of 10 at a scale of 0.5 gives a
                    // step length of 5, so a press within 10 world units of the origin starts
                    // moving it.
                    Vect2 step = mToWorld.AffineTransformWithoutTranslation(new Vect2(GdiDrawingControl.OriginSize, 0));

                    if (mClickPointW.NearZero(step.Length * 2))
                    {
                        mState = SelectionToolStates.MovingOrigin;
                    }
                    else if (clickHit != null && mDrawing.Contains(clickHit.Top.Id))
                    {
                        // Without multi-selection the old selection is cleared before the hit is
                        // handled, so at most one element stays selected.
                        if (!MultiSelectionEnabled)
                        {
                            Deselect(mDrawing.SelectedElementsById);
                        }
                        // This toggles: a hit that was already selected becomes deselected, yet
                        // Select is still called with the hit.
                        mDrawing.SelectElement(clickHit, !clickHit.Top.IsSelected);
                        Select(new List<VisualDrawing.Hit> { clickHit });

                        mState = SelectionToolStates.SelectedState;
                    }
                    else
                    {
                        //switch to lasso select
                        if (RectangleSelectionEnabled)
                        {
                            // Feedback drawing shows the rectangle from this corner to the current
                            // pointer until the next press.
                            mFirstCornerControl = pMousepos;
                            mState = SelectionToolStates.StandByLassoStarted;
                        }
                    }
                    break;
                case SelectionToolStates.StandByLassoStarted:

                    // The corners are normalised. Example: a first corner at (50,40) and a press
                    // at (10,80) give min (10,40), max (50,80) and a 40 by 40 rectangle.
                    Vect2 min = Vect2.MinCoords(mFirstCornerControl, pMousepos);
                    Vect2 max = Vect2.MaxCoords(mFirstCornerControl, pMousepos);

                    if (!MultiSelectionEnabled)
                    {
                        Deselect(mDrawing.SelectedElementsById);
                    }

                    // A rectangle drawn leftward asks for strict containment, but only when
                    // StrictContainmentEnabled is set. In the example above 10 minus 50 is
                    // negative, so strict would be true.
                    var strict = (pMousepos.x - mFirstCornerControl.x) < 0;
                    if (!StrictContainmentEnabled)
                        strict = false;

                    if (ActiveLayers.Count == 0)
                        return;

                    var hits = mControl.Pick(new Rectangle(min.x, min.y, max.x - min.x, max.y - min.y), strict, ActiveLayers);
                    if (hits.Count > 0)
                    {
                        // Without multi-selection only the first hit that Pick returns is kept.
                        if (!MultiSelectionEnabled && hits.Count > 1)
                            hits = new List<Hit> { hits[0] };
                        mDrawing.SelectElements(hits, true);
                        Select(hits);

                        mState = SelectionToolStates.SelectedState;
                    }
                    else
                    {
                        // An empty rectangle returns the tool to StandBy and leaves any existing
                        // selection as it was.
                        mState = SelectionToolStates.StandBy;
                    }
                    break;
                case SelectionToolStates.SelectedState:

                    if (clickHit != null)
                    {
                        // A press on an element that is already selected either starts
                        // transformation or changes the selection, depending on
                        // DblClkTransformationEnabled.
                        if (clickHit.Top.IsSelected)
                        {
                            if (DblClkTransformationEnabled)
                            {
                                EnterTransformationState();
                            }
                            else
                            {
                                // With Shift held, or when the clicked element is the only one
                                // selected, the element is deselected. Otherwise the selection is
                                // reduced to that element alone.
                                if (GdiDrawingControl.ShiftKeyPressed || mDrawing.SelectedCount == 1)
                                {
                                    Deselect(new List<Guid> { clickHit.Top.Id });
                                    mState = mDrawing.SelectedCount == 0 ? SelectionToolStates.StandBy : SelectionToolStates.SelectedState;
                                }
                                else
                                {
                                    DeselectAll();
                                    mDrawing.SelectElement(clickHit, true);
                                    Select(new List<Hit> { clickHit });
                                    mState = SelectionToolStates.SelectedState;
                                }
                            }

                        }
                        else
                        {
                            // The && binds tighter than ||, so the selection is cleared unless
                            // multi-selection is on and Shift is held. Shift therefore adds the
                            // clicked element to the selection.
                            if (MultiSelectionEnabled && !GdiDrawingControl.ShiftKeyPressed || !MultiSelectionEnabled)
                            {
                                //deselect all
                                Deselect(mDrawing.SelectedElementsById);
                            }
                            //then select this object for drag transformation
                            mDrawing.SelectElement(clickHit, true);
                            Select(new List<Hit> { clickHit });
                            mState = SelectionToolStates.SelectedState;
                        }
                    }
                    else if (GdiDrawingControl.ShiftKeyPressed)
                    {
                        //switch to lasso select
                        if (RectangleSelectionEnabled)
                        {
                            mFirstCornerControl = pMousepos;
                            mState = SelectionToolStates.StandByLassoStarted;
                        }
                    }
                    else
                    {
                        // A plain press on empty space clears the selection.
                        Deselect(mDrawing.SelectedElementsById);
                        mState = SelectionToolStates.StandBy;
                    }
                    break;
                case SelectionToolStates.TransformationState:
                    mMousePosW = mToWorld.HomogeneTransform(pMousepos);
                    // Only the handle pictures are picked here, using the device so their
                    // on-screen size is taken into account.
                    Hit clickedElement = mGismos.PickFirst(pMousepos, mControl.Device);
                    var clickedElementId = clickedElement == null ? Guid.Empty : clickedElement.Top.Id;
                    // Only the eight edge and corner handles start a rotation. The centre handle
                    // is not among them, so a press on it falls through to the inside-rectangle
                    // test.
                    if (RotationEnabled
                        && (clickedElementId == mGismos[BottomLeft].Id
                        || clickedElementId == mGismos[BottomRight].Id
                        || clickedElementId == mGismos[TopRight].Id
                        || clickedElementId == mGismos[TopLeft].Id
                        || clickedElementId == mGismos[BottomCenter].Id
                        || clickedElementId == mGismos[RightCenter].Id
                        || clickedElementId == mGismos[TopCenter].Id
                        || clickedElementId == mGismos[LeftCenter].Id)
                        )
                    {
                        mState = SelectionToolStates.Rotating;
                        // The preview stays unchanged until the first move computes a real
                        // transform.
                        mTransform = Matrix3x3.Identity;
                        // Example: with the centre at (2,1) and a press at (4,1), the start angle
                        // is 0, so the rotation begins at zero.
                        mStartAngle = (mMousePosW - mCenterPoint).Angle;
                        break;
                    }
                    else if (TranslateEnabled && InsideTransformRect(pMousepos))
                    {
                        mState = SelectionToolStates.Translate;
                        mTransform = Matrix3x3.Identity;
                        // Storing the press offset makes the later offset equal to the pointer
                        // position minus the press position.
                        mStartOffset = mMousePosW - mCenterPoint;
                        break;
                    }

                    //leaving transformationmode
                    LeaveTransformationState();
                    DeselectAll();

                    if (clickHit != null && mDrawing.Contains(clickHit.Top.Id))
                    {
                        //drag and drop element
                        mState = SelectionToolStates.SelectedState;
                        mDrawing.SelectElement(clickHit, true);
                        Select(new List<Hit> { clickHit });
                    }
                    break;

                case SelectionToolStates.Rotating:
                case SelectionToolStates.Resizing:
                case SelectionToolStates.Translate:
                    // In press-based roles a drag is press, move, press. The second press commits
                    // the previewed transform.
                    ExecuteTransform(false);
                    break;

                case SelectionToolStates.MovingOrigin:
                    // The origin move is committed as a command with the snapped position, and the
                    // pending offset is cleared.
                    mApplicationExecute(new BatchCommand(new MoveLocalOriginCommand(GdiDrawingControl, mLocalOriginOffset)));
                    mLocalOriginOffset = new Vect2(0, 0);
                    mState = SelectionToolStates.StandBy;
                    break;
            }
        }

        /// <summary>
        /// Press half of the drag lasso role. Rectangle and click decisions are deferred to
        /// OnMouseButtonUpDragLasso, and unlike the lasso role no origin test is made on press.
        /// </summary>
        private void OnMouseButtonDownDragLasso(Vect2 pMousepos)
        {
            if (ActiveLayers.Count == 0)
                return;

            Hit clickHit = mControl.PickFirst(pMousepos, ActiveLayers);
            switch (mState)
            {
                case SelectionToolStates.StandBy:
                    //switch to lasso select
                    if (RectangleSelectionEnabled)
                    {
                        mFirstCornerControl = pMousepos;
                        mState = SelectionToolStates.StandByLassoStarted;
                    }
                    break;

                case SelectionToolStates.SelectedState:
                    //switch to lasso select
                    if (RectangleSelectionEnabled)
                    {
                        mFirstCornerControl = pMousepos;
                        // Starting from SelectedState uses a separate state, so the release can
                        // apply the click rules for a selected element.
                        mState = SelectionToolStates.SelectedLassoStarted;
                    }
                    break;

                case SelectionToolStates.TransformationState:
                    // Transformation handling matches the lasso role: handles start rotation, the
                    // interior starts translation, and anything else leaves transformation.
                    mMousePosW = mToWorld.HomogeneTransform(pMousepos);
                    Hit clickedElement = mGismos.PickFirst(pMousepos, mControl.Device);
                    var clickedElementId = clickedElement == null ? Guid.Empty : clickedElement.Top.Id;
                    if (
                        RotationEnabled &&
                        (
                        clickedElementId == mGismos[BottomLeft].Id
                        || clickedElementId == mGismos[BottomRight].Id
                        || clickedElementId == mGismos[TopRight].Id
                        || clickedElementId == mGismos[TopLeft].Id
                        || clickedElementId == mGismos[BottomCenter].Id
                        || clickedElementId == mGismos[RightCenter].Id
                        || clickedElementId == mGismos[TopCenter].Id
                        || clickedElementId == mGismos[LeftCenter].Id
                        )
                    )
                    {
                        mState = SelectionToolStates.Rotating;
                        mTransform = Matrix3x3.Identity;
                        mStartAngle = (mMousePosW - mCenterPoint).Angle;
                        break;
                    }
                    else
                    {
                        if (TranslateEnabled && InsideTransformRect(pMousepos))
                        {
                            mState = SelectionToolStates.Translate;
                            mTransform = Matrix3x3.Identity;
                            mStartOffset = mMousePosW - mCenterPoint;
                            break;
                        }
                    }

                    //leaving transformationmode
                    LeaveTransformationState();
                    DeselectAll();

                    if (clickHit != null && mDrawing.Contains(clickHit.Top.Id))
                    {
                        //drag and drop element
                        mState = SelectionToolStates.SelectedState;
                        mDrawing.SelectElement(clickHit, true);
                        Select(new List<Hit> { clickHit });
                    }
                    break;

                case SelectionToolStates.Rotating:
                case SelectionToolStates.Resizing:
                case SelectionToolStates.Translate:
                    // A press while dragging commits the transform, as in the lasso role.
                    ExecuteTransform(false);
                    break;

                case SelectionToolStates.MovingOrigin:
                    mApplicationExecute(new BatchCommand(new MoveLocalOriginCommand(GdiDrawingControl, mLocalOriginOffset)));
                    mLocalOriginOffset = new Vect2(0, 0);
                    mState = SelectionToolStates.StandBy;
                    break;
            }
        }

        /// <summary>
        /// Release half of the drag lasso role. It decides whether the gesture was a click or a
        /// rectangle drag by comparing the release position with mFirstCornerControl.
        /// </summary>
        private void OnMouseButtonUpDragLasso(Vect2 pMousepos)
        {
            if (ActiveLayers.Count == 0)
                return;

            Hit clickHit = mControl.PickFirst(pMousepos, ActiveLayers);
            switch (mState)
            {
                case SelectionToolStates.StandByLassoStarted:

                    //if the start position is equal to the current position, we change the state to standbyselect
                    if (mFirstCornerControl.ApproximateEquals(pMousepos))
                    {
                        Vect2 clickPointW = mToWorld.HomogeneTransform(pMousepos);
                        // This is the same origin proximity test used on press in the lasso role.
                        if (clickPointW.NearZero(mToWorld.AffineTransformWithoutTranslation(new Vect2(GdiDrawingControl.OriginSize, 0)).Length * 2))
                        {
                            mState = SelectionToolStates.MovingOrigin;
                        }
                        else
                        {
                            if (clickHit != null && mDrawing.Contains(clickHit.Top.Id))
                            {
                                if (!MultiSelectionEnabled)
                                {
                                    Deselect(mDrawing.SelectedElementsById);
                                }

                                // As in the lasso role, a click toggles the hit element's
                                // selection.
                                mDrawing.SelectElement(clickHit, !clickHit.Top.IsSelected);
                                Select(new List<VisualDrawing.Hit> { clickHit });

                                mState = SelectionToolStates.SelectedState;
                            }
                            else
                            {
                                // A click on empty space in StandBy just stays in StandBy.
                                mState = SelectionToolStates.StandBy;
                            }
                        }

                    }
                    else
                    //else, if it is different, we collect the vectdrawingelements that fall into the plovr
                    {
                        // A real drag selects everything the rectangle picks.
                        HandleLassoSelection(pMousepos);
                    }
                    break;

                case SelectionToolStates.SelectedLassoStarted:
                    //if the start position is equal to the current position, we change the state to standbyselect
                    if ((mFirstCornerControl.x == pMousepos.x) || (mFirstCornerControl.y == pMousepos.y))
                    {
                        if (clickHit != null)
                        {
                            if (clickHit.Top.IsSelected)
                            {
                                if (DblClkTransformationEnabled)
                                {
                                    EnterTransformationState();
                                }
                                else
                                {
                                    // With Shift held, or when this element is the only one
                                    // selected, it is deselected; otherwise only it stays
                                    // selected.
                                    if (GdiDrawingControl.ShiftKeyPressed || mDrawing.SelectedCount == 1)
                                    {
                                        Deselect(new List<Guid> { clickHit.Top.Id });
                                        mState = mDrawing.SelectedCount == 0 ? SelectionToolStates.StandBy : SelectionToolStates.SelectedState;
                                    }
                                    else
                                    {
                                        //deselect all
                                        DeselectAll();
                                        //then select this object for drag transformation
                                        mDrawing.SelectElement(clickHit, true);
                                        Select(new List<Hit> { clickHit });
                                        mState = SelectionToolStates.SelectedState;
                                    }
                                }

                            }
                            else
                            {
                                // The selection is cleared first unless multi-selection is on and
                                // Shift is held.
                                if (MultiSelectionEnabled && !GdiDrawingControl.ShiftKeyPressed || !MultiSelectionEnabled)
                                {
                                    //deselect all
                                    Deselect(mDrawing.SelectedElementsById);
                                }
                                //then select this object for drag transformation
                                mDrawing.SelectElement(clickHit, true);
                                Select(new List<Hit> { clickHit });
                                mState = SelectionToolStates.SelectedState;
                            }

                            // This leaves the switch once a hit element has been handled.
                            break;
                        }
                        else
                        {
                            // A click on empty space keeps the selection when Shift is held and
                            // clears it otherwise.
                            if (GdiDrawingControl.ShiftKeyPressed)
                            {
                                mState = SelectionToolStates.SelectedState;
                            }
                            else
                            {
                                DeselectAll();
                                mState = SelectionToolStates.StandBy;
                            }
                        }
                    }
                    else
                    {
                        // A drag from SelectedLassoStarted is also treated as a rectangle
                        // selection.
                        HandleLassoSelection(pMousepos);
                    }
                    break;
            }
        }

        /// <summary>
        /// Finishes a dragged rectangle. Unlike the second-press path of the lasso role, it clears
        /// the selection afterwards unless Shift is held, so a plain drag replaces the selection
        /// and a Shift drag adds to it.
        /// </summary>
        private void HandleLassoSelection(Vect2 pMousepos)
        {
            Vect2 min = Vect2.MinCoords(mFirstCornerControl, pMousepos);
            Vect2 max = Vect2.MaxCoords(mFirstCornerControl, pMousepos);

            if (!MultiSelectionEnabled)
            {
                Deselect(mDrawing.SelectedElementsById);
            }
            // The strict test follows the same rule as the lasso role: a leftward drag, gated by
            // StrictContainmentEnabled.
            var strict = pMousepos.x - mFirstCornerControl.x < 0;
            if (!StrictContainmentEnabled)
                strict = false;

            if (ActiveLayers.Count == 0)
                return;

            // Picking runs before any DeselectAll below, so the current selection does not affect
            // which elements are hit.
            var hits = mControl.Pick(new Rectangle(min.x, min.y, max.x - min.x, max.y - min.y), strict, ActiveLayers);

            // DeselectAll also resets mState, which is then overwritten by the result below.
            if (!GdiDrawingControl.ShiftKeyPressed)
            {
                DeselectAll();
            }

            if (hits.Count > 0)
            {
                // Without multi-selection only the first hit is kept.
                if (!MultiSelectionEnabled && hits.Count > 1)
                    hits = new List<Hit> { hits[0] };
                mDrawing.SelectElements(hits, true);
                Select(hits);
                mState = SelectionToolStates.SelectedState;
            }
            else
            {
                mState = SelectionToolStates.StandBy;
            }
        }

        /// <summary>
        /// Implements mouse event handling for single element selection
        /// </summary>
        /// <param name="pMousepos"></param>
        private void OnMouseButtonDownSingle(Vect2 pMousepos)
        {
            // A single press selects at most one element, with no rectangle. Presses in
            // TransformationState and in the drag states fall to the default case and are ignored.
            if (ActiveLayers.Count == 0)
                return;

            Hit clickHit = mControl.PickFirst(pMousepos, ActiveLayers);
            switch (mState)
            {
                case SelectionToolStates.StandBy:
                    // In StandBy a hit element is selected directly and the tool moves to
                    // SelectedState.
                    if (clickHit != null)
                    {
                        mDrawing.SelectElement(clickHit, true);
                        Select(new List<Hit> { clickHit });
                        mState = SelectionToolStates.SelectedState;
                    }
                    else
                    {
                        //mouse down on empty space
                    }
                    break;
                case SelectionToolStates.StandByLassoStarted:
                    // A pending rectangle is dropped without selecting anything.
                    mState = SelectionToolStates.StandBy;
                    break;
                case SelectionToolStates.SelectedLassoStarted:
                    mState = SelectionToolStates.SelectedLassoStarted;
                    break;
                case SelectionToolStates.SelectedState:
                    if (clickHit != null)
                    {
                        // The selection flag is read from the drawing's own element, looked up by
                        // the hit's Id.
                        if (mDrawing[clickHit.Top.Id].IsSelected)
                        {
                            if (DblClkTransformationEnabled)
                            {
                                // With DblClkTransformationEnabled false, a press on a selected
                                // element changes nothing.
                                EnterTransformationState();
                            }

                        }
                        else
                        {
                            // The selection is replaced. The hit is selected only if it belongs to
                            // the drawing; otherwise the tool stays in SelectedState with nothing
                            // selected.
                            Deselect(mDrawing.SelectedElementsById);
                            if (mDrawing.Contains(clickHit.Top.Id))
                            {
                                mDrawing.SelectElement(clickHit, true);
                                Select(new List<Hit> { clickHit });
                                mState = SelectionToolStates.SelectedState;
                            }
                        }
                    }
                    else
                    {
                        Deselect(mDrawing.SelectedElementsById);
                        mState = SelectionToolStates.StandBy;
                    }
                    break;

                case SelectionToolStates.Resizing:
                    // The press position in control coordinates becomes the reference that
                    // OnMouseMove divides by.
                    mOriginalPos = pMousepos;
                    break;


                default:
                    //mouse down in some transforming states
                    break;
            }
        }

        protected bool InsideTransformRect(Vect2 pMousepos)
        {
            // The outline is filled only for this pick, so a press anywhere in its interior hits
            // it and not just the border. It is unfilled again before drawing. This requires
            // mRect, which exists only after EnterTransformationState.
            mRect.Filled = true;

            var hit = mHelperElements.PickFirst(pMousepos, mControl.Device);

            mRect.Filled = false;

            if (hit == null)
                return false;

            // A hit on any other helper element does not count as inside.
            return hit.Top.Id == mRect.Id;
        }

        /// <summary>
        /// The world matrix and pointer are refreshed on every move. Then mTransform is rebuilt for
        /// the active drag state, and the base handler runs last.
        /// </summary>
        public override void OnMouseMove(Vect2 pMousepos, VisualDrawing.VisualDrawingTool.MouseButtons pButton)
        {
            mToWorld = mControl.Device.TransformToWorld;
            mMousePosW = mToWorld.HomogeneTransform(pMousepos);
            switch (mState)
            {
                case SelectionToolStates.Rotating:
                    if (GdiDrawingControl.ShiftKeyPressed)
                    {
                        //snapped to the nearest 15 degrees
                        double orig = (mGismoPoints[1] - mGismoPoints[0]).Angle;
                        mAngle = (mMousePosW - mCenterPoint).Angle;
                        double step = (System.Math.PI / 180) * 15;
                        // Example: the step is about 0.2618 radians. An angle of 0.70 gives a = 2
                        // and r of about 0.176, which is more than half a step (0.131), so the
                        // angle rounds up to 3 steps, about 0.785 radians or 45 degrees.
                        int a = (int)(mAngle / step);
                        double r = mAngle - (a * step);
                        mAngle = a * step;
                        if (r > step * 0.5) mAngle += step;
                        mAngle -= orig;
                    }
                    else
                    {
                        if (RotationSnapDefault)
                        {
                            //snapped to the nearest 15 degrees
                            mAngle = (mMousePosW - mCenterPoint).Angle - mStartAngle;
                            double step = (System.Math.PI / 180) * 15;
                            int a = (int)(mAngle / step);
                            double r = mAngle - (a * step);
                            mAngle = a * step;
                            if (r > step * 0.5) mAngle += step;
                        }
                        else
                        {
                            mAngle = (mMousePosW - mCenterPoint).Angle - mStartAngle;
                        }
                    }

                    // The rotation pivots on mCenterPoint, so the selection turns about its box
                    // centre.
                    mTransform = Matrix3x3.CreateRotation(ref mCenterPoint, mAngle);
                    break;

                case SelectionToolStates.Resizing:
                    double sx = 1;
                    // The scale on each axis is the pointer's distance from the centre divided by
                    // the reference distance. A zero reference distance keeps that axis at 1.
                    // Example: centre (0,0), reference (2,1) and pointer (4,3) give sx 2 and sy 3.
                    if (mOriginalPos.x - mCenterPoint.x != 0) sx = (mMousePosW.x - mCenterPoint.x) / (mOriginalPos.x - mCenterPoint.x);
                    double sy = 1;
                    if (mOriginalPos.y - mCenterPoint.y != 0) sy = (mMousePosW.y - mCenterPoint.y) / (mOriginalPos.y - mCenterPoint.y);
                    // Keeping the aspect ratio uses the smaller factor on both axes, so the
                    // example above becomes 2 and 2.
                    if (KeepAspectRatio)
                    {
                        if (sx > sy) sx = sy;
                        else sy = sx;
                    }

                    mScale = new Vect2(sx, sy);
                    mTransform = Matrix3x3.CreateScale(ref mCenterPoint, mScale);
                    break;

                case SelectionToolStates.Translate:
                    // Example: a centre at (2,1) and a press at (5,1) give a start offset of
                    // (3,0). The pointer at (7,4) then gives an offset of (2,3), the pointer's
                    // motion since the press.
                    mOffset = mMousePosW - mCenterPoint - mStartOffset;
                    mTransform = Matrix3x3.CreateTranslation(mOffset);
                    break;
                case SelectionToolStates.MovingOrigin:
                    // The pending origin snaps to drawing geometry within SnapRangeInWorld and
                    // otherwise follows the raw pointer.
                    SnapResult result = mDrawing.Snap(mMousePosW, SnapRangeInWorld, mControl.Device);

                    mLocalOriginOffset = result.Type != SnapType.None ? result.Location : mMousePosW;
                    break;
                case SelectionToolStates.StandBy:
                case SelectionToolStates.StandByLassoStarted:
                case SelectionToolStates.SelectedLassoStarted:
                case SelectionToolStates.SelectedState:
                case SelectionToolStates.TransformationState:
                case SelectionToolStates.Test:
                    break;
            }
            base.OnMouseMove(pMousepos, pButton);
        }
        /// <summary>
        /// Double clicks are ignored here; transformation is entered by a press on a selected
        /// element.
        /// </summary>
        public override void OnDoubleClick(Vect2 pMousepos)
        {

        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            var key = e.KeyCode;
            switch (key)
            {
                // Escape during a drag returns to TransformationState without committing.
                // mTransform keeps its value, but that state does not draw the preview. The
                // refresh repaints the uncommitted view.
                case Keys.Escape:
                    switch (mState)
                    {
                        case SelectionToolStates.Rotating:
                        case SelectionToolStates.Resizing:
                        case SelectionToolStates.Translate:
                            //transformation canceled
                            mState = SelectionToolStates.TransformationState;
                            DrawingControl.Refresh();
                            break;
                        case SelectionToolStates.MovingOrigin:
                            // Escape while moving the origin discards the pending position.
                            mLocalOriginOffset = new Vect2(0, 0);
                            mState = SelectionToolStates.StandBy;
                            break;
                    }
                    break;

                case Keys.Delete:
                    if (DeleteEnabled)
                    {
                        // The ids are captured before DeselectAll empties the selection, and the
                        // elements are deleted after they are deselected.
                        var tbDeleted = mDrawing.SelectedElementsById;
                        DeselectAll();
                        Delete(tbDeleted);
                    }
                    break;

                case Keys.A:
                    // Ctrl+A selects all and immediately enters transformation, and only when
                    // multi-selection is enabled.
                    if (e.Control && MultiSelectionEnabled) SelectAll();
                    break;
            }

            // Keys are passed on to the base handler after this tool has handled them.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Draws the overlay for the current state after the base feedback. The matrix is refreshed
        /// here as well, so a repaint without a move still updates it.
        /// </summary>
        public override void DrawFeedback()
        {
            base.DrawFeedback();
            mToWorld = mControl.Device.TransformToWorld;
            switch (mState)
            {
                case SelectionToolStates.StandByLassoStarted:
                case SelectionToolStates.SelectedLassoStarted:
                    // The rectangle is drawn in control coordinates, from the first corner to the
                    // last pointer position the control has recorded.
                    Vect2 min = Vect2.MinCoords(mFirstCornerControl, mControl.LastMouseposCtrl);
                    Vect2 max = Vect2.MaxCoords(mFirstCornerControl, mControl.LastMouseposCtrl);
                    // The lasso pen is selected only for this rectangle and the previous resource
                    // is restored afterwards.
                    Device.SelectResource(_lassoSelectionResource);
                    Device.DrawAABB(new AABB2(min, max));
                    Device.SelectPreviousResource();
                    break;

                case SelectionToolStates.TransformationState:
                    // In TransformationState the outline and handles are drawn in place,
                    // untransformed.
                    foreach (VisualDrawingElement e in mHelperElements)
                    {
                        e.Draw(Device);
                    }
                    foreach (VisualDrawingElement e in mGismos)
                    {
                        e.Draw(Device);
                    }
                    break;

                // while transforming draw the transformed state with tescreen as target
                case SelectionToolStates.Rotating:
                // During a drag, transformed clones are drawn, so the drawing itself stays
                // unchanged until the commit. New clones are made on every repaint.
                case SelectionToolStates.Resizing:
                case SelectionToolStates.Translate:
                    foreach (VisualDrawingElement e in mDrawing.SelectedElementsList)
                    {
                        VisualDrawingElement clone = e.Clone();
                        clone.ExecuteTransform(mTransform);
                        clone.Draw(Device);
                    }
                    foreach (VisualDrawingElement e in mHelperElements)
                    {
                        VisualDrawingElement clone = e.Clone();
                        clone.ExecuteTransform(mTransform);
                        clone.Draw(Device);
                    }
                    foreach (VisualDrawingElement e in mGismos)
                    {
                        VisualDrawingElement clone = e.Clone();
                        clone.ExecuteTransform(mTransform);
                        clone.Draw(Device);
                    }
                    break;
                case SelectionToolStates.MovingOrigin:
                    // The origin marker is drawn at the pending, possibly snapped, position.
                    GdiDrawingControl.DrawOrigin(mLocalOriginOffset);
                    break;
                case SelectionToolStates.SelectedState:
                case SelectionToolStates.Test:
                case SelectionToolStates.StandBy:
                default:
                    break;
            }
        }

        #endregion GdiDrawingTool implementation


        /// <summary>
        /// Public toggle for transformation mode. Entering can leave the state unchanged, or set
        /// SelectedState, when the selection is empty or has no area.
        /// </summary>
        public void SwitchTransformationState()
        {
            if (mState == SelectionToolStates.TransformationState)
            {
                LeaveTransformationState();
            }
            else
            {
                EnterTransformationState();
            }
        }

        /// <summary>
        /// Selection goes through SelectVisibleLayers, not ActiveLayers picking, and the handles
        /// are then built for the result.
        /// </summary>
        protected void SelectAll()
        {
            mDrawing.SelectVisibleLayers(true);
            EnterTransformationState();
        }

        /// <summary>
        /// Clears the selection. From TransformationState it also removes the handles, and
        /// LeaveTransformationState then lands in StandBy because nothing is selected.
        /// </summary>
        protected void DeselectAll()
        {
            Deselect(mDrawing.SelectedElementsById);
            if (mState == SelectionToolStates.TransformationState)
            {
                LeaveTransformationState();
            }
            else
            {
                mState = SelectionToolStates.StandBy;
            }
        }

        /// <summary>
        /// Builds one action for the whole gesture: optional duplicates first, then a
        /// TransformElementCommand per selected element with mTransform, then the state's hook. The
        /// action is executed once, so one undo step covers the whole gesture.
        /// </summary>
        protected void ExecuteTransform(bool pDuplicate)
        {
            VisualDrawingAction action = new VisualDrawingAction();
            if (pDuplicate)
            {
                Duplicate(mDrawing.SelectedElementsById, action);
            }
            foreach (VisualDrawingElement e in mDrawing.SelectedElementsList)
            {
                action.Commands.Add(new TransformElementCommand(mTransform, e));
            }

            // The ids are read before executing, so the hooks receive the elements that the
            // transform commands target.
            List<Guid> selectedVisibleElementsIds = mDrawing.SelectedElementsById;
            switch (mState)
            {
                case SelectionToolStates.Translate:
                    Translate(selectedVisibleElementsIds, mOffset, action);
                    break;
                case SelectionToolStates.Rotating:
                    Rotate(selectedVisibleElementsIds, mAngle, mCenterPoint, action);
                    break;
                case SelectionToolStates.Resizing:
                    Resize(selectedVisibleElementsIds, mScale, action);
                    break;
            }

            mApplicationExecute(action);

            // After the commit the outline, handles, points and centre get the same transform, so
            // the next drag starts from the moved box and pivots on its new centre.
            TransformHelper(mTransform);

            // A commit always returns to TransformationState, ready for another drag.
            mState = SelectionToolStates.TransformationState;

        }

        /// <summary>
        /// Transforms the helper elements and handle pictures in place, along with the stored
        /// handle points and the centre. It reads mGismos, so it needs the handles to exist.
        /// </summary>
        protected void TransformHelper(Matrix3x3 pTransform)
        {
            foreach (VisualDrawingElement e in mHelperElements)
            {
                e.ExecuteTransform(pTransform);
            }
            foreach (VisualDrawingElement e in mGismos)
            {
                e.ExecuteTransform(pTransform);
            }
            for (int i = 0; i < mGismoPoints.Length; i++)
            {
                mGismoPoints[i] = pTransform.HomogeneTransform(mGismoPoints[i]);
            }
            mCenterPoint = pTransform.HomogeneTransform(mCenterPoint);
        }

        private void CreateGismos()
        {
            mGismos = new VisualDrawingElementList(false);
            // One picture per index constant, in the same order as mGismoPoints. The centre
            // picture is added last, at index 8.
            VisualPicture picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[0], VisualPicture.Align.Middle);

            mGismos.AddElement(picture);
            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[1], VisualPicture.Align.Middle);
            mGismos.AddElement(picture);

            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[2], VisualPicture.Align.Middle);
            mGismos.AddElement(picture);

            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[3], VisualPicture.Align.Middle);
            mGismos.AddElement(picture);

            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[4], VisualPicture.Align.Middle);
            mGismos.AddElement(picture);

            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[5], VisualPicture.Align.Middle);
            mGismos.AddElement(picture);

            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[6], VisualPicture.Align.Middle);
            mGismos.AddElement(picture);

            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mGismoPoints[7], VisualPicture.Align.Middle);
            mGismos.AddElement(picture);

            picture = mDrawing.Factory.GetVisualPicture(mDrawing.ActualLayer, GismoPriority, _transformationGizmoResource, mCenterPoint, VisualPicture.Align.Middle);
            mGismos.AddElement(picture);


            // The pictures are scaled by the absolute x and y scale factors of the
            // control-to-world matrix, taken once at creation. Abs drops any sign from an axis
            // flip, so a flipped axis does not mirror the pictures.
            mToWorld = mControl.Device.TransformToWorld;
            Matrix3x3 back = Matrix3x3.Identity;
            back.m11 = Math.Abs(mToWorld.m11);
            back.m22 = Math.Abs(mToWorld.m22);
            foreach (VisualDrawingElement gismoElem in mGismos)
            {
                gismoElem.ExecutePrimitiveTransform(ref back);
            }
        }

        private void RemoveGismos()
        {
            // Handle lookups by index are only valid between CreateGismos and this call.
            mGismos.Clear();
            mGismos = null;
        }

        private VisualGraphicsResource HelperElementResource
        {
            // Built once per tool instance on first use and registered with the drawing. Every
            // later outline reuses it: four pens are passed to SetPens in the order shown, with a
            // transparent white brush.
            get
            {
                if (mHelperRes == null)
                {
                    VisualPen neutral = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                    VisualPen closed = new VisualPen(new Vect4(0, 0.8, 0, 1), 1, VisualPen.LineStyles.Solid);
                    VisualPen hover = new VisualPen(new Vect4(0.5, 0.7, 1, 1), 1, VisualPen.LineStyles.Solid);
                    VisualPen selected = new VisualPen(Vect4.Red, 1, VisualPen.LineStyles.Solid);
                    VisualBrush brush = new VisualBrush(Vect4.White, VisualBrush.FillStyles.Transparent);
                    mHelperRes = mDrawing.Factory.GetGraphicsResource();
                    mHelperRes.SetPens(neutral, closed, hover, selected);
                    mHelperRes.SetBrush(brush);
                    mDrawing.AddResource(mHelperRes);
                }
                return mHelperRes;
            }
        }

        /// <summary>
        /// Create helper VisualDrawingElements by which one can pick to decide to switch
        /// to scene transformation mode
        /// </summary>
        private void CreateHelperElements()
        {
            // Builds a closed outline from four lines over the corner points. Each line is created
            // with the shape as its parent.
            VisualShape shape = mDrawing.Factory.GetVisualShape(mDrawing.ActualLayer, RectPriority, null, Matrix3x3.Identity, HelperElementResource);
            // The outline is drawn unfilled; InsideTransformRect fills it only while picking.
            shape.Filled = false;

            List<VisualCurve> curves = new List<VisualCurve>();

            for (int i = 0; i < 4; i++)
            {
                // Each line joins corner i to corner i + 1 and the last wraps to 0, giving the
                // edges 0 to 1, 1 to 2, 2 to 3 and 3 to 0.
                VisualLine line = mDrawing.Factory.GetVisualLine(mDrawing.ActualLayer, mDrawing.ActualDrawingPriority, shape, Matrix3x3.Identity, HelperElementResource, mGismoPoints[i], mGismoPoints[i < 3 ? i + 1 : 0]);
                curves.Add(line);
            }
            shape.SetMainContour(curves);

            mHelperElements.AddElement(shape);
            // Kept separately so InsideTransformRect can toggle filling and compare pick Ids.
            mRect = shape;
        }

        private void RemoveHelperElements()
        {
            // A fresh list drops the outline. mRect still refers to the old shape until the next
            // CreateHelperElements replaces it.
            mHelperElements = new VisualDrawingElementList(true);
        }
    }
}
