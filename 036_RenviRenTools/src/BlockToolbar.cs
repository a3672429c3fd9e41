/*
 * Runs a side panel for building blocks. The constructor subscribes to the block manager's select
 * and deselect events, and the selected block's parameters decide which single editor the
 * Parameters group shows: a segment-count list or an alpha angle box. The Select button makes the
 * manager's selection tool the active viewport tool, and Delete forwards to that tool only while
 * it is active. Apply checks the edited value, writes it back through the manager, commits the
 * scene and redraws. Apply takes its target from the selection tool's selected blocks, so it
 * relies on a selection having come first.
 */
using System;
using System.Collections.Generic;
namespace RenviRen.Tools
{
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using Welnevan.ParametricBlocks;
    using Welnevan.VisualModeler3.Tools;
    using RenviRen.Common.Panels;
    using ParametricBlockTools.Properties;

    /// <summary>
    /// The toolbar for selecting, deleting and editing
    /// the parameters of building blocks.
    /// </summary>
    public partial class BlockToolbar : RenviRenPhasePanel
    {
        /// <summary>
        /// Used by every handler to reach the selection tool, the drawing control and the scene.
        /// </summary>
        private readonly BuildingBlockManager _blockManager;

        /// <summary>
        /// Constructor to create a Building Block toolbar.
        /// </summary>
        /// <param name="blockManager">the BuildingBlockManager to use.</param>
        public BlockToolbar(BuildingBlockManager blockManager)
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;

            _blockManager = blockManager;
            // These subscriptions are the only path by which the Parameters group becomes visible.
            _blockManager.Structure.Blocks.BuildingBlockSelected += OnBuildingBlockSelected;
            _blockManager.Structure.Blocks.BuildingBlockDeselected += OnBuildingBlockDeselected;

            this.gbParams.Text = "Parameters";
            this.lblAlphaMetric.Text = "deg";
            this.btnApply.Text = "Apply";
            
        }

        private void OnBuildingBlockSelected(BuildingBlock block)
        {
            Dictionary<ObjectParameter, object> parameters = block.GetParameters();

            // Every editor is hidden first, so a block with neither parameter leaves the group
            // hidden and the previous block's editor is not left showing.
            this.gbParams.Visible = false;
            this.cbSegments.Visible = false;
            this.tbAlpha.Visible = false;
            this.lblAlphaMetric.Visible = false;

            // Segment count is checked before alpha, so a block that exposes both gets only the
            // segment editor.
            if (parameters.ContainsKey(ObjectParameter.NMBR_OF_SEGMENTS))
            {
                this.lblParam.Text = "Segments";
                this.cbSegments.Visible = true;
                
                this.cbSegments.Items.Clear();
                // Adds one item per integer from min to max inclusive, with i set to max plus one
                // as the exclusive bound. With min 2 and max 5, the list holds 2, 3, 4 and 5.
                for (int i = (int)block.GetMaxValue(ObjectParameter.NMBR_OF_SEGMENTS) + 1, j = (int)block.GetMinValue(ObjectParameter.NMBR_OF_SEGMENTS); j < i; j++)
                    this.cbSegments.Items.Add(j);

                // Items start at the minimum, so the index is the value minus min. A current count
                // of 4 with min 2 selects index 2, which is the item 4.
                this.cbSegments.SelectedIndex = (int)parameters[ObjectParameter.NMBR_OF_SEGMENTS] - (int)block.GetMinValue(ObjectParameter.NMBR_OF_SEGMENTS);
                this.gbParams.Visible = true;
            }
            else if (parameters.ContainsKey(ObjectParameter.ALPHA))
            {
                this.lblParam.Text = "Alpha";
                this.tbAlpha.Visible = true;
                this.lblAlphaMetric.Visible = true;

                // The box's own bounds are fixed at plus or minus 360. The block's tighter limits
                // are enforced only when Apply is pressed.
                this.tbAlpha.MinValue = -360;
                this.tbAlpha.MaxValue = 360;
                this.tbAlpha.DoubleValue = (double)parameters[ObjectParameter.ALPHA];
                this.gbParams.Visible = true;
            }
        }
        
        private void OnBuildingBlockDeselected(BuildingBlock block)
        {
            // Hiding the group puts Apply out of reach until another block is selected.
            this.gbParams.Visible = false;
        }

        private void rbtnSelect_Click(object sender, EventArgs e)
        {
            // Replaces whatever tool the viewport is currently using.
            this._blockManager.XnaControl.UserTool = this._blockManager.SelectionTool;
        }

        private void pbtnDelete_Click(object sender, EventArgs e)
        {
            // Delete does nothing unless the selection tool exists and is the viewport's active
            // tool.
            if (this._blockManager.SelectionTool != null && this._blockManager.XnaControl.UserTool == this._blockManager.SelectionTool)
                this._blockManager.SelectionTool.HandleDeletePressed();
        }

        private void btnParametersApply_Click(object sender, EventArgs e)
        {
            // Only the first selected block is edited.
            var block = this._blockManager.SelectionTool.SelectedBlocks[0];

            // Which editor is visible, as set in OnBuildingBlockSelected, decides which parameter
            // gets applied.
            if (this.tbAlpha.Visible)
            {
                double newValue = this.tbAlpha.DoubleValue;

                // An out-of-range value is only clamped into the box and is not applied, so the
                // user must press Apply again.
                if (newValue < (double)block.GetMinValue(ObjectParameter.ALPHA))
                    this.tbAlpha.DoubleValue = (double)block.GetMinValue(ObjectParameter.ALPHA);
                else if (newValue > (double)block.GetMaxValue(ObjectParameter.ALPHA))
                    this.tbAlpha.DoubleValue = (double)block.GetMaxValue(ObjectParameter.ALPHA);
                else
                {
                    // Any result other than Ok shows a warning and puts the block's current value
                    // back into the box.
                    ParametricObject.ParameterChangeResult res = block.CheckConsistency(ObjectParameter.ALPHA, newValue);

                    switch (res)
                    {
                        case ParametricObject.ParameterChangeResult.TooMuch:
                            MessageBox.Show("This value causes inconsistency. Please insert a smaller value!", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.tbAlpha.DoubleValue = (double)block.GetParameter(ObjectParameter.ALPHA);
                            break;
                        case ParametricObject.ParameterChangeResult.TooLittle:
                            MessageBox.Show("This value causes inconsistency. Please insert a larger value!", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.tbAlpha.DoubleValue = (double)block.GetParameter(ObjectParameter.ALPHA);
                            break;
                        case ParametricObject.ParameterChangeResult.NonConsistent:
                            MessageBox.Show("This value causes inconsistency. Please insert an another value!", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.tbAlpha.DoubleValue = (double)block.GetParameter(ObjectParameter.ALPHA);
                            break;
                        case ParametricObject.ParameterChangeResult.Ok:
                            // The selection is cleared before the update and handled again after
                            // it, so the selection is rebuilt around the changed block.
                            this._blockManager.SelectionTool.ClearSelection();
                            this._blockManager.UpdateBuildingBlockParameter(block, ObjectParameter.ALPHA, newValue);
                            this._blockManager.SelectionTool.HandleBlockSelection();
                            break;
                    }

                }
            }
            else if (this.cbSegments.Visible)
            {
                this._blockManager.SelectionTool.ClearSelection();
                // SelectedItem holds a boxed int from the list fill, so this cast matches it.
                this._blockManager.UpdateBuildingBlockParameter(block, ObjectParameter.NMBR_OF_SEGMENTS, (int)this.cbSegments.SelectedItem);
                this._blockManager.SelectionTool.HandleBlockSelection();
            }

            //commit command
            this._blockManager.Scene.CommitChanges(null);
            // The commit and redraw also run when the value was rejected or clamped.
            this._blockManager.XnaControl.Invalidate();

        }
    }
}
