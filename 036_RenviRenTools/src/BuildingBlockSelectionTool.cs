/*
 * Implements the default pointer tool of the building-block editor. Clicks select single blocks,
 * or whole chains with Shift or Control, and clicks on a selected block's dimensions either toggle
 * a lock or open a value dialog. A left press tries dimension picking first and falls back to
 * block picking only when no dimension was hit. SelectedBlocks, SelectedChain and the structure's
 * selection flags are kept in step by ClearSelection and the Handle*Selection methods. Pressing
 * the single selected block again defers the decision: releasing deselects it, while moving hands
 * a copy to the placement tool so the block can be moved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Shapes;
using Welnevan.VisualModeler3.Utils;
using RenviRen.Structure;
using Welnevan.Math;
using Welnevan.Wireframe;
using Welnevan.VisualModeler3.Appearance;
using RenviRen.Common;
using Circle = Welnevan.VisualModeler3.Shapes.Circle;

namespace RenviRen.Tools
{
    public class BuildingBlockSelectionTool : BuildingBlockTool
    {
        /// <summary>
        /// Press gesture state. Clicked is set only when the sole selected block is pressed again
        /// without a modifier key; OnMouseMove and OnLeftButtonUp act on it.
        /// </summary>
        protected enum State
        {
            Nothing,
            Clicked,
            Moving
        }

        protected RenviRen.Structure.Structure _structure;
        protected IBlockToolContext _tools;
        protected BuildingBlock _clickedBlock;

        /// <summary>
        /// Wireframe edges of the selected blocks, stored as offsets from the cursor's workplane
        /// point at the time they were built; DrawFeedbackCore adds the current point back so the
        /// outline follows the cursor.
        /// </summary>
        protected List<LineSegment3> _feedbackLines = new List<LineSegment3>();
        protected State _state = State.Nothing;
        protected Vect4F _color = Vect4F.Red;

        public List<BuildingBlock> SelectedBlocks { get; }
        
        /// <summary>
        /// Set for a chain selection, for a single click on a block whose chain has exactly one
        /// block, and by SelectBlock; otherwise null. Delete removes the whole chain whenever this
        /// is set.
        /// </summary>
        public BuildingBlockChain SelectedChain { get; private set; }

        /// <summary>
        /// Exists only while PopupParameterForm runs; the checkbox state of the previous instance
        /// is carried into the next retry.
        /// </summary>
        private RenviRen.Common.ParameterForm mDimensionForm;
        private ParametricObjectDimension mClickedDimension;
        /// <summary>
        /// Value pre-filled into the dialog; after a rejected entry it holds the suggested bound.
        /// </summary>
        private double mDefValue;

        /// <summary>
        /// Projects the last mouse position onto the context's workplane along the renderer's pick
        /// ray.
        /// </summary>
        public Vect3 MousePosWorld
        {
            get
            {
                Vect3 pos;
                _tools.Workplane.WorkPlane.Intersect((Welnevan.Math.Geometry.Ray3)Control.Renderer.PickRay(LastMousePos), out pos);
                return pos;
            }
        }

        protected bool MultiSelectionKeyPressed { get { return ShiftKeyPressed || ControlKeyPressed; } }

        public BuildingBlockSelectionTool(RenviRen.Structure.Structure structure, IBlockToolContext tools, IBlockController controller)
            : base(controller, tools.Scene)
        {
            _structure = structure;
            _tools = tools;
            SelectedBlocks = new List<BuildingBlock>();
        }

        public override void Reset()
        {
            base.Reset();
            _state = State.Nothing;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Each attachment starts with an empty selection, so the structure's flags on any
            // blocks left from before are cleared.
            ClearSelection();
        }

        protected override bool OnLeftButtonDown(Vect2F mousepos)
        {
            base.OnLeftButtonDown(mousepos);
            // Picking Dimensions        
            ParametricObjectDimension dim = PickDimensions(mousepos);
            // A non-null dimension means PickDimensions already consumed the click with a lock
            // toggle or a value dialog, so block picking is skipped.
            if (null == dim)
            {
                // Is Click on a block?
                _clickedBlock = PickBlock(mousepos);
                // Empty space clears everything. Pressing the single already-selected block
                // without a modifier only records Clicked, so that release can deselect it and
                // movement can start a move.
                if (null == _clickedBlock)
                    ClearSelection();
                else
                    // If the block is clicked to create a copy, handle this...
                    if (!MultiSelectionKeyPressed && SelectedBlocks.Contains(_clickedBlock) && SelectedBlocks.Count == 1)
                        _state = State.Clicked;
                    else
                    {
                        // Shift or Control selects or toggles the clicked block's whole chain;
                        // otherwise a single block is toggled.
                        if (MultiSelectionKeyPressed)
                            HandleChainSelection();
                        else
                            HandleBlockSelection();

                    }

                Scene.CommitChanges();
                Control.Invalidate();
            }

            return true;
        }

        protected override bool OnLeftButtonUp(Vect2F mousepos)
        {
            base.OnLeftButtonUp(mousepos);
            // Reaching Clicked here means no mouse move happened since the press, so
            // HandleBlockSelection finds the block already selected and deselects it.
            switch (_state)
            {
                case State.Clicked:
                    HandleBlockSelection();
                    Scene.CommitChanges();
                    Control.Invalidate();
                    break;
            }

            // Any release ends the gesture.
            _state = State.Nothing;

            return true;
        }

        protected override bool OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            base.OnMouseMove(mousepos, buttons);

            switch (_state)
            {
                // The first move after pressing the sole selected block switches to the placement
                // tool. That tool gets a clean copy to place and the original as the block to
                // delete, with MoveBlock marking the operation as a move.
                case State.Clicked:
                    _tools.PlacementTool.MoveBlock = true;
                    _tools.PlacementTool.BlockToDelete = SelectedBlocks[0];
                    _tools.PlacementTool.Block = SelectedBlocks[0].CleanCopy();

                    Control.UserTool = _tools.PlacementTool;
                    _tools.XnaControl.Invalidate();
                    break;
            }            

            return true;
        }

        /// <summary>
        /// Drags entering the control are passed to the placement tool, which becomes the active
        /// tool before it handles the event.
        /// </summary>
        protected override bool OnDragEnter(Vect2F mousepos, DragEventArgs e)
        {
            Control.UserTool = _tools.PlacementTool;
            _tools.PlacementTool.HandleDragEnter(mousepos, e);

            return true;
        }

        protected override bool OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete)
            {
                if (SelectedBlocks.Count == 0) return true;
                // A non-null SelectedChain wins, so the whole chain is deleted even if only one of
                // its blocks was picked. Otherwise only the first selected block is removed.
                if (SelectedChain != null)
                    Controller.DeleteBuildingBlockChain(SelectedChain);
                else
                    Controller.DeleteBuildingBlock(SelectedBlocks[0]);

                // The selection still refers to the deleted blocks, so it is emptied.
                ClearSelection();
                Scene.CommitChanges();
                Control.Invalidate();
            }
            return true;
        }

        public void HandleDeletePressed()
        {
            // Lets UI commands reuse the keyboard Delete path.
            OnKeyDown(new KeyEventArgs(Keys.Delete));
        }

        protected override void DrawFeedbackCore()
        {
            foreach (LineSegment3 line in _feedbackLines)
            {
                // Example: an edge point at (12,5,0) recorded while the cursor was at (10,5,0) is
                // stored as (2,0,0). With the cursor now at (20,5,0), it is drawn at (22,5,0).
                Line3D wireframeLine = new Line3D((Vect3F)(line.Start + MousePosWorld), (Vect3F)(line.End + MousePosWorld), _color);

                FeedbackGroup.Add(wireframeLine);
            }
        }

        /// <summary>
        /// Builds a temporary wireframe for each selected block and records each edge relative to
        /// the current cursor point, so call it while the cursor is at the grab position.
        /// </summary>
        private void CreateFeedbackLines()
        {
            _feedbackLines.Clear();

            foreach (BuildingBlock block in SelectedBlocks)
            {
                RenviRenWireframeModel wireframeModel = new RenviRenWireframeModel();
                block.CreateWireframe(wireframeModel, wireframeModel.RootGroup);

                foreach (WireframeEdge edge in wireframeModel.Edges)
                    _feedbackLines.Add(new LineSegment3(edge.StartVertex.Coords - MousePosWorld, edge.EndVertex.Coords - MousePosWorld));
            }
        }

        /// <summary>
        /// Casts the pick ray through the screen point and asks the view manager for a
        /// BuildingBlock under it.
        /// </summary>
        private BuildingBlock PickBlock(Vect2F point)
        {
            RayF ray = Control.Renderer.PickRay(point);
            return _tools.ViewContext.ViewManager.PickProjectElement<BuildingBlock>(ray, Renderer.Camera);
        }

        /// <summary>
        /// Dimensions are pickable only while something is selected. Across all building-block view
        /// groups, the first Dimension, LockableDimension and Circle found in the hits are kept. A
        /// lockable dimension takes precedence, and a Circle hit together with a dimension counts
        /// as a click on its lock icon.
        /// </summary>
        private ParametricObjectDimension PickDimensions(Vect2F point)
        {
            ParametricObjectDimension dim = null;

            RayF ray = Renderer.PickRay(point);
            if (SelectedBlocks.Count > 0)
            {
                Dimension Dim = null;
                LockableDimension LockableDim = null;
                Circle LockDim = null;

                IList<VisualGroup> groups = _tools.ViewContext.ViewManager.GetWorlds(RenviRenViewTypes.BuildingBlock);
                foreach (VisualGroup group in groups)
                {
                    IList<Hit> hits = group.Pick(ray, Renderer.Camera, false, null);

                    foreach (Hit hit in hits)
                    {
                        if (null == Dim)
                            Dim = hit.Find<Dimension>();
                        if (null == LockableDim)
                            LockableDim = hit.Find<LockableDimension>();
                        if (null == LockDim)
                            LockDim = hit.Find<Circle>();
                    }
                }

                if (Dim != null || LockableDim != null)
                {
                    if (LockableDim == null)
                        dim = (ParametricObjectDimension)Dim.Data["ParametricObjectDimension"];
                    else
                        dim = (ParametricObjectDimension)LockableDim.Data["ParametricObjectDimension"];

                    if (null != LockDim)
                    {
                        VisualMaterial LockMaterial = new VisualMaterial();
                        LockMaterial.Alpha = 1.0f;
                        LockMaterial.DiffuseColor = new Vect3F(1.0f, 0.0f, 0.0f);

                        VisualMaterial UnLockMaterial = new VisualMaterial();
                        UnLockMaterial.Alpha = 1.0f;
                        UnLockMaterial.DiffuseColor = new Vect3F(0.0f, 0.0f, 0.0f);

                        // The toggle flips the flag on both the dimension and the block, recolours
                        // the icon (red when locked, black when unlocked) and rebuilds the block's
                        // views.
                        dim.IsLocked = !dim.IsLocked;

                        ((AsymmetricParametricBlock)dim.Object).SetLock(dim.Parameter, dim.IsLocked);

                        LockDim.Material = dim.IsLocked ? LockMaterial : UnLockMaterial;

                        dim.Object.InvalidateViews(RenviRenViewTypes.BuildingBlock, true);
                        dim.Object.UpdateViews(RenviRenViewTypes.BuildingBlock, true);
                        Scene.CommitChanges();
                        Control.Invalidate();
                    }
                    else
                    {
                        // Locked lockable dimensions cannot be edited; plain dimensions always
                        // open the dialog.
                        if (!dim.IsLockable || !dim.IsLocked)
                            PopupParameterForm(point, dim);                        
                    }

                }
            }
            return dim;
        }

        /// <summary>
        /// Modal loop that recreates the dialog near the click point and shows it again until an OK
        /// entry passes HandleDimensionBasedParamChange or the user cancels. Any other dialog
        /// result also shows it again.
        /// </summary>
        private void PopupParameterForm(Vect2F mousePos, ParametricObjectDimension dim)
        {
            System.Drawing.Point point = Control.PointToScreen(new System.Drawing.Point((int)mousePos.x, (int)mousePos.y));
                
                mClickedDimension = dim;
                mDefValue = (double)(mClickedDimension.Object.GetDimensionValue(mClickedDimension.Parameter));
                double minvalue = (double)(mClickedDimension.Object.GetAbsoluteMinValue(mClickedDimension.Parameter));
                double maxvalue = (double)(mClickedDimension.Object.GetAbsoluteMaxValue(mClickedDimension.Parameter));

                // A sign checkbox is offered only when the absolute range spans zero, for example
                // -100 to 100. The value box holds the magnitude, and the checkbox makes it
                // negative.
                bool containsZero = minvalue < 0 && maxvalue > 0;
                bool loopExit = false;
                do
                {

                    // Read before the form is replaced, so a retry keeps the sign the user chose.
                    bool checkbox = mDimensionForm != null && mDimensionForm.CheckBox != null && mDimensionForm.CheckBox.Checked;
                    mDimensionForm = new RenviRen.Common.ParameterForm();
                    mDimensionForm.StartPosition = FormStartPosition.Manual;
                    mDimensionForm.Location = new System.Drawing.Point(point.X - 40, point.Y - 15);
                    mDimensionForm.Value = mDefValue;

                    if (containsZero)
                    {
                        mDimensionForm.AddCheckBox();
                        mDimensionForm.CheckBox.Checked = checkbox;
                    }

                    DialogResult result = mDimensionForm.ShowDialog();
                    if (result == DialogResult.OK)
                        loopExit = HandleDimensionBasedParamChange();
                    else if (result == DialogResult.Cancel)
                        loopExit = true;

                } while (!loopExit);

                mDimensionForm.Dispose();
                mDimensionForm = null;
        }

        /// <summary>
        /// Validates the dialog entry and applies it. Returns false so that PopupParameterForm
        /// shows the dialog again, with mDefValue set to a suggestion.
        /// </summary>
        private bool HandleDimensionBasedParamChange()
        {
            bool success = true;
            double value = 0;
            double sign = 1;
            double invalidRangeBound = System.Math.Abs(mClickedDimension.Object.GetInvalidParameterRangeAroundZero(mClickedDimension.Parameter));

            if (mDimensionForm.CheckBox != null)
                sign = mDimensionForm.CheckBox.Checked ? -1 : 1;

            // If reading Value throws, the entry is rejected, the sign box is unchecked and value
            // stays 0 for the checks below.
            try
            {
                value = sign * mDimensionForm.Value;
            }
            catch
            {
                success = false;
                if (mDimensionForm.CheckBox != null)
                    mDimensionForm.CheckBox.Checked = false;
            }

            // An out-of-range entry makes the suggestion the magnitude of the bound it violated.
            if (value < (double)mClickedDimension.Object.GetMinValue(mClickedDimension.Parameter))
            {
                mDefValue = System.Math.Abs((double) mClickedDimension.Object.GetMinValue(mClickedDimension.Parameter));
                success = false;
            }
            else if (value > (double)mClickedDimension.Object.GetMaxValue(mClickedDimension.Parameter))
            {
                mDefValue = System.Math.Abs((double) mClickedDimension.Object.GetMaxValue(mClickedDimension.Parameter));
                success = false;
            }

            // Values strictly inside the forbidden band around zero are rejected, and this
            // suggestion overrides an earlier one. Example: bound 10 and entry 7 with the sign box
            // ticked gives -7, so the dialog returns showing 10. A zero bound disables the check.
            if (!ApproximateComparer.Default.IsZero(invalidRangeBound) && value > -invalidRangeBound && value < invalidRangeBound)
            {
                mDefValue = invalidRangeBound;
                success = false;
            }

            // The selection is cleared before the update and rebuilt afterwards from
            // _clickedBlock, which a dimension click does not change.
            if (success)
            {
                ClearSelection();
                Controller.UpdateBuildingBlockParameter((BuildingBlock)mClickedDimension.Object, mClickedDimension.Parameter, value);
                HandleBlockSelection();
                Scene.CommitChanges();
                Control.Invalidate();
            }

            return success;
        }

        /// <summary>
        /// Toggle behaviour. Pressing a block of the already selected chain clears the selection,
        /// and so does a block whose Chain is null while no chain is selected. Otherwise every
        /// block of the chain is listed and flagged.
        /// </summary>
        private void HandleChainSelection()
        {
            if (SelectedChain == _clickedBlock.Chain)
                ClearSelection();
            else
            {
                ClearSelection();
                SelectedChain = _clickedBlock.Chain;

                foreach (BuildingBlock b in _clickedBlock.Chain)
                {
                    SelectedBlocks.Add(b);
                    _structure.Blocks.SetSelection(b, true);
                }
            }
        }

        /// <summary>
        /// Toggle for one block. Pressing a selected block deselects everything. An unselected
        /// block replaces the selection only if it belongs to a chain, and a one-block chain also
        /// becomes SelectedChain.
        /// </summary>
        public void HandleBlockSelection()
        {
            if (SelectedBlocks.Contains(_clickedBlock))
                ClearSelection();
            else
            {
                ClearSelection();
                if (_clickedBlock.Chain != null)
                {
                    SelectedBlocks.Add(_clickedBlock);
                    if (_clickedBlock.Chain.BlockCount == 1)
                        SelectedChain = _clickedBlock.Chain;
                    _structure.Blocks.SetSelection(_clickedBlock, true);
                }
            }
        }

        public void ClearSelection()
        {
            // The flags are reset from the list before the list is emptied; in the reverse order
            // the blocks would stay flagged.
            _structure.Blocks.SetSelection(SelectedBlocks, false);
            SelectedBlocks.Clear();
            SelectedChain = null;           
        }

        /// <summary>
        /// Does nothing if the block is already selected, even as part of a multi-selection.
        /// Otherwise it sets SelectedChain to the block's chain, so a later Delete removes that
        /// whole chain.
        /// </summary>
        public void SelectBlock(BuildingBlock block)
        {
            if(!SelectedBlocks.Contains(block))
            {
                ClearSelection();
                _structure.Blocks.SetSelection(block, true);
                SelectedBlocks.Add(block);
                _clickedBlock = block;
                SelectedChain = block.Chain;
            }                
        }
    }
}
