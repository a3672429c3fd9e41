/*
 * Hosts a palette of parametric building blocks and an editor for the parameters of the selected
 * block, all working against the main form held in m_main. Clicking an item in the list passes its
 * Tag code to ParametricBlocksFactory and hands the result to the block edit tool as the block to
 * add. When a block is selected, BuildingBlockSelected rebuilds the bottom parameter area with
 * either a segments combo box or an alpha text box with an OK button. Edits there become
 * UpdateBuildingBlockParametersCommand instances run on the edit tool's command stack. The floor
 * and roof radio buttons switch the main form's floorDimensions flag and refresh the 3D scene.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Presentation.Winforms.Framework.Tools;
using Command = Welnevan.Commands.Command;
using Welnevan.Commands;
using Welnevan.Wireframe;
using Framework3D;
using Framework3D.Geometry.Blocks;
using Presentation.Winforms.Translation;
using Welnevan.ParametricBlocks;
using Framework3D.VirtualDatabase;
using DevComponents.DotNetBar;
using EvnoroComponents;

using PB002 = Framework3D.Geometry.Blocks.PB002;
using PB017 = Framework3D.Geometry.Blocks.PB017;
using PB018 = Framework3D.Geometry.Blocks.PB018;
using ParametricBlocksFactory = Welnevan.ParametricBlocks.ParametricBlocksFactory;

namespace FwkEditor3D.Forms
{
    public partial class VerandaBlocksExpandablePanel : System.Windows.Forms.UserControl
    {

        #region Class members and fields

        /// <summary>
        /// Main form that supplies the block edit tool, scene, framework structure and
        /// floorDimensions flag; assigned in the constructor and dereferenced by every handler that
        /// does work.
        /// </summary>
        protected MainForm m_main;

        /// <summary>
        /// Tag code of the first selected list item, such as "PB001" for the first entry, or null
        /// when nothing is selected; when several items are selected, only the first counts.
        /// </summary>
        public string Selected
        {
            get
            {
                if (lv_blocks.SelectedItems.Count > 0)
                {
                    return lv_blocks.SelectedItems[0].Tag.ToString();
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region Class Members

        /// <summary>
        /// InitializeComponent must run first because Translate and the colour and event setup walk
        /// the controls it creates.
        /// </summary>
        public VerandaBlocksExpandablePanel(MainForm main)
        {
            InitializeComponent();
            H_Translate transPanel = new H_Translate("FRMW3D");
            Translate(transPanel);
            transPanel.InitControlColor(Controls);
            transPanel.InitEventOnTranslationControls(Controls);
            m_main = main;
        }

        /// <summary>
        /// Between Begin and End, each text is replaced by the translation for its numeric id. List
        /// items are addressed by position 0 to 14, so this relies on the fifteen items in their
        /// designer order; adding, removing or reordering items there means updating these indexes,
        /// or an index past the end throws ArgumentOutOfRangeException.
        /// </summary>
        private void Translate(H_Translate aTranslation)
        {
            aTranslation.Begin();

            rb_floorDimensions.Text     = aTranslation.TranslateComponent(rb_floorDimensions, 94);
            rb_roofDimensions.Text      = aTranslation.TranslateComponent(rb_roofDimensions, 95);
            cb_parameters.Text          = aTranslation.TranslateComponent(cb_parameters, 82);
            lb_parameters.Text          = aTranslation.TranslateComponent(lb_parameters, 227);
            lv_blocks.Items[0].Text     = aTranslation.TranslateComponent(lv_blocks.Items[0], 96);
            lv_blocks.Items[1].Text     = aTranslation.TranslateComponent(lv_blocks.Items[1], 97);
            lv_blocks.Items[2].Text     = aTranslation.TranslateComponent(lv_blocks.Items[2], 98);
            lv_blocks.Items[3].Text     = aTranslation.TranslateComponent(lv_blocks.Items[3], 99);
            lv_blocks.Items[4].Text     = aTranslation.TranslateComponent(lv_blocks.Items[4], 100);
            lv_blocks.Items[5].Text     = aTranslation.TranslateComponent(lv_blocks.Items[5], 101);
            lv_blocks.Items[6].Text     = aTranslation.TranslateComponent(lv_blocks.Items[6], 102);
            lv_blocks.Items[7].Text     = aTranslation.TranslateComponent(lv_blocks.Items[7], 103);
            lv_blocks.Items[8].Text     = aTranslation.TranslateComponent(lv_blocks.Items[8], 104);
            lv_blocks.Items[9].Text     = aTranslation.TranslateComponent(lv_blocks.Items[9], 105);
            lv_blocks.Items[10].Text    = aTranslation.TranslateComponent(lv_blocks.Items[10], 106);
            lv_blocks.Items[11].Text    = aTranslation.TranslateComponent(lv_blocks.Items[11], 107);
            lv_blocks.Items[12].Text    = aTranslation.TranslateComponent(lv_blocks.Items[12], 108);
            lv_blocks.Items[13].Text    = aTranslation.TranslateComponent(lv_blocks.Items[13], 109);
            lv_blocks.Items[14].Text    = aTranslation.TranslateComponent(lv_blocks.Items[14], 110);

            aTranslation.End();
        }

        /// <summary>
        /// Drops the reference to the main form, so UpdateDialog and the handlers that use m_main
        /// cannot run usefully after this call.
        /// </summary>
        public void hack()
        {
            m_main = null;
        }

        /// <summary>
        /// Initial setup is the same as a refresh, so this only delegates to UpdateDialog.
        /// </summary>
        public void InitDialog()
        {
            UpdateDialog();
        }

        /// <summary>
        /// Mirrors floorDimensions into the two radio buttons so exactly one is checked. Setting
        /// Checked raises CheckedChanged only when the state actually changes; in that case the
        /// handlers write the flag back and refresh the scene for the button that became checked.
        /// </summary>
        public void UpdateDialog()
        {
            rb_floorDimensions.Checked = m_main.floorDimensions;
            rb_roofDimensions.Checked = !m_main.floorDimensions;
        }

        #endregion

        #region Event Section

        private void lv_blocks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        private void cbSegments_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Rebuilds the parameter area for a newly selected block. The parameter dictionary is read
        /// first; a block that implements IHydroBlock then has its dimensions initialised and its
        /// shape recomputed. The area is cleared and receives at most one editor: a segments combo
        /// box, or an alpha editor, or nothing when the block has neither parameter.
        /// </summary>
        public void BuildingBlockSelected(BuildingBlock block)
        {
            IDictionary<ObjectParameter, object> listOfParameters = block.GetParameters();
            int maxValue, minValue;

            IHydroBlock hydroBlock = block as IHydroBlock;
            if (hydroBlock != null)
            {
                hydroBlock.InitDimensions();
                hydroBlock.ComputeShapeFromW();
            }

            cb_parameters.SuspendLayout();

            cb_parameters.Controls.Clear();

            // PB002, PB017 and PB018 never get the segments editor even if they report a Segments
            // parameter; they fall through to the alpha check.
            if (listOfParameters.ContainsKey(ObjectParameter.Segments) && !((block is PB002) || (block is PB017) || (block is PB018)))
            {
                Panel p = new Panel();
                VelranexLabel velranexSegments = new VelranexLabel();
                VelranexComboBox cbSegments = new VelranexComboBox();
                p.SuspendLayout();
                this.SuspendLayout();

                p.Controls.Add(velranexSegments);
                p.Controls.Add(cbSegments);
                p.Dock = DockStyle.Top;
                p.Location = new System.Drawing.Point(0, 0);
                p.Name = "panel1";
                p.Size = new System.Drawing.Size(424, 34);
                p.TabIndex = 0;
                //
                // cbSegments
                //
                cbSegments.AutoSizeDropDown = true;
                cbSegments.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
                cbSegments.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                cbSegments.DisplayMember = "Text";
                cbSegments.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
                cbSegments.DropDownHeight = 200;
                cbSegments.DropDownStyle = ComboBoxStyle.DropDownList;
                cbSegments.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                cbSegments.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
                cbSegments.FormattingEnabled = true;
                cbSegments.IntegralHeight = false;
                cbSegments.IsStandalone = false;
                cbSegments.ItemHeight = 14;
                cbSegments.Location = new System.Drawing.Point(128, 6);
                cbSegments.MaxDropDownItems = 60;
                cbSegments.Name = "cbSegments";
                cbSegments.Size = new System.Drawing.Size(128, 20);
                cbSegments.TabIndex = 0;
                cbSegments.Tag = block;
                cbSegments.Items.Clear();

                // Fills the list from the minimum to the maximum inclusive, with maxValue used as
                // an exclusive bound and the value 6 left out. For example, a minimum of 3 and a
                // maximum of 8 give the items 3, 4, 5, 7 and 8.
                for (minValue = (int)block.GetMinValue(ObjectParameter.Segments), maxValue = 1 + (int)block.GetMaxValue(ObjectParameter.Segments); minValue < maxValue; minValue++)
                {
                    if (minValue == 6) continue;
                    cbSegments.Items.Add(minValue);
                }
                // IndexOf returns -1 when the current value is not in the list, for example when
                // it is 6, and Math.Max then selects the first item. This runs before the handler
                // below is attached, so the initial selection does not execute a command.
                cbSegments.SelectedIndex = System.Math.Max(cbSegments.Items.IndexOf((int)listOfParameters[ObjectParameter.Segments]), 0);

                // On each change the chosen text is parsed back to an int, the block is
                // deselected, and a command updating the captured block's Segments value is
                // executed on the edit tool's stack, after the wireframe root group has been
                // pushed as the operation group.
                cbSegments.SelectedIndexChanged += new EventHandler((System.Object sender, System.EventArgs e) =>
                {
                    HydroWireframeResourceValidator aWireframeResourceValidator = new HydroWireframeResourceValidator();
                    Welnevan.Commands.CommandStack aStack = m_main.blockEditTool.CommandStack;
                    int aShape = Convert.ToInt32(cbSegments.Text);
                    m_main.blockEditTool.DeselectBlock();
                    Command aCommand = new UpdateBuildingBlockParametersCommand(m_main.Framework3D.Structure, block, ObjectParameter.Segments, aShape, aWireframeResourceValidator);

                    m_main.Framework3D.Wireframe.PushOperationGroup(m_main.Framework3D.Wireframe.RootGroup);
                    aStack.Execute(aCommand);
                });

                //
                // velranexSegments
                //
                velranexSegments.BackColor = System.Drawing.Color.Transparent;
                velranexSegments.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                velranexSegments.Location = new System.Drawing.Point(6, 6);
                velranexSegments.MinimumSize = new System.Drawing.Size(0, 15);
                velranexSegments.Name = "Segments";
                velranexSegments.Size = new System.Drawing.Size(114, 23);
                velranexSegments.TabIndex = 1;
                velranexSegments.Text = "Segments";

                cb_parameters.Controls.Add(p);
                p.ResumeLayout();
            }
            else if(listOfParameters.ContainsKey(ObjectParameter.Alpha))
            {
                Panel panel1 = new Panel();
                VelranexLabel velranexLabel1 = new VelranexLabel();
                VelranexTextBox tbAlpha = new VelranexTextBox();
                panel1.SuspendLayout();
                this.SuspendLayout();
                // 
                // panel1
                // 
                panel1.Controls.Add(tbAlpha);
                panel1.Controls.Add(velranexLabel1);
                panel1.Dock = System.Windows.Forms.DockStyle.Top;
                panel1.Location = new System.Drawing.Point(0, 0);
                panel1.Name = "panel1";
                panel1.Size = new System.Drawing.Size(424, 34);
                panel1.TabIndex = 0;

                velranexLabel1.BackColor = System.Drawing.Color.Transparent;
                velranexLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                velranexLabel1.Location = new System.Drawing.Point(6, 6);
                velranexLabel1.MinimumSize = new System.Drawing.Size(0, 15);
                velranexLabel1.Name = "Alpha";
                velranexLabel1.Size = new System.Drawing.Size(114, 23);
                velranexLabel1.TabIndex = 0;
                velranexLabel1.Text = "Alpha";
                // 
                // tbAlpha
                // 
                tbAlpha.AcceptsReturn = true;
                tbAlpha.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
                tbAlpha.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
                tbAlpha.Border.Class = "TextBoxBorder";
                tbAlpha.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                tbAlpha.Location = new System.Drawing.Point(128, 6);
                tbAlpha.MinimumSize = new System.Drawing.Size(0, 20);
                tbAlpha.Name = "tbAlpha";
                tbAlpha.Size = new Size(128, 20);
                tbAlpha.TabIndex = 0;
                tbAlpha.WordWrap = false;
                // Prefilled with the current alpha value as formatted by ToString in the current
                // culture.
                tbAlpha.Text = listOfParameters[ObjectParameter.Alpha].ToString();

                // 
                // okAlpha
                // 
                VelranexButton okAlpha = new VelranexButton();
                okAlpha.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
                okAlpha.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
                okAlpha.BackColor = System.Drawing.Color.Transparent;
                okAlpha.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
                // Placed 85 px from the right edge and 30 px from the bottom of the area's client
                // size at build time; with the designer height of 100 this gives y = 70. The
                // bottom-right anchor keeps it there when the area is resized.
                okAlpha.Location = new System.Drawing.Point(cb_parameters.ClientSize.Width - 85, cb_parameters.ClientSize.Height -30);
                okAlpha.MinimumSize = new System.Drawing.Size(0, 20);
                okAlpha.Name = "bt_OK";
                okAlpha.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
                okAlpha.Size = new System.Drawing.Size(75, 20);
                okAlpha.TabIndex = 0;
                okAlpha.Text = "OK";
                okAlpha.Tag = tbAlpha;
                okAlpha.Click += new EventHandler((System.Object sender, System.EventArgs e) =>
                {
                    HydroWireframeResourceValidator aWireframeResourceValidator = new HydroWireframeResourceValidator();
                    Welnevan.Commands.CommandStack aStack = m_main.blockEditTool.CommandStack;
                    double aValue = 0;

                    try
                    {
                        aValue = Convert.ToDouble(tbAlpha.Text);
                    }
                    catch(Exception)
                    {
                        H_Translate aTranslation = new H_Translate("FRMW3D");
                        MessageBox.Show(aTranslation.TranslateMessage("FRMW3D", 352, "__Value is not a number."), aTranslation.TranslateMessage("FRMW3D", 351, "__Edit alpha number"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Both bounds are inclusive. With a range of 0 to 90, an input of 90 passes
                    // and 95 is rejected with the bounds shown in the message.
                    if (aValue < (double) block.GetMinValue(ObjectParameter.Alpha) || aValue > (double)block.GetMaxValue(ObjectParameter.Alpha))
                    {
                        H_Translate aTranslation = new H_Translate("FRMW3D");
                        MessageBox.Show(aTranslation.TranslateMessageWithValues("FRMW3D", 353, "__Value should be between @(1) and @(2).", new string[] { ((double) block.GetMinValue(ObjectParameter.Alpha)).ToString(), ((double)block.GetMaxValue(ObjectParameter.Alpha)).ToString() }), aTranslation.TranslateMessage("FRMW3D", 351, "__Edit alpha number"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    m_main.blockEditTool.DeselectBlock();

                    Command aCommand = new UpdateBuildingBlockParametersCommand(m_main.Framework3D.Structure, block, ObjectParameter.Alpha, aValue, aWireframeResourceValidator);

                    m_main.Framework3D.Wireframe.PushOperationGroup(m_main.Framework3D.Wireframe.RootGroup);
                    aStack.Execute(aCommand);
                });

                cb_parameters.Controls.Add(panel1);
                cb_parameters.Controls.Add(okAlpha);
                panel1.ResumeLayout();
            }

            // Resumed for both branches, and also when neither editor was added.
            cb_parameters.ResumeLayout();

            this.ResumeLayout();
        }

        /// <summary>
        /// Empties the parameter area, whichever block was deselected.
        /// </summary>
        public void BuildingBlockDeselected(BuildingBlock block)
        {
            cb_parameters.SuspendLayout();
            cb_parameters.Controls.Clear();
            cb_parameters.ResumeLayout();
        }

        /// <summary>
        /// Each click replaces the pending block with a new instance created from the selected
        /// item's Tag code. The as cast leaves BlockToAdd null when the factory returns something
        /// that is not a BuildingBlock.
        /// </summary>
        private void lv_blocks_MouseClick(object sender, MouseEventArgs e)
        {
            m_main.blockEditTool.BlockToAdd = ParametricBlocksFactory.Instance.CreateClassInstance(Selected, null) as BuildingBlock;
        }

        /// <summary>
        /// Deletes the selected block and then calls OnApplyed on the edit tool, in that order.
        /// </summary>
        private void pbtnExplode_Click(object sender, EventArgs e)
        {
            m_main.blockEditTool.DeleteSelectedBlock();
            m_main.blockEditTool.OnApplyed();
        }

        /// <summary>
        /// The flag is written on every change, including unchecking. The refresh runs only for the
        /// button that becomes checked, so switching from floor to roof refreshes once: the block
        /// is deselected, cached blocks are invalidated, dimensions are recomputed, the scene is
        /// updated and the 3D panel is repainted.
        /// </summary>
        private void rb_roofDimensions_CheckedChanged(object sender, EventArgs e)
        {
            m_main.floorDimensions = !rb_roofDimensions.Checked;
            if (rb_roofDimensions.Checked)
            {
                m_main.blockEditTool.DeselectBlock();
                m_main.Scene.Scene_Updater.InvalidateBlocks();
                m_main.UpdateDimensions();
                m_main.Scene.Update();
                m_main.panel_3D1.Invalidate();
            }
        }
        /// <summary>
        /// Mirror of the roof handler. Here the flag takes the checked state directly, so both
        /// handlers leave floorDimensions true exactly when the floor button is checked.
        /// </summary>
        private void rb_floorDimensions_CheckedChanged(object sender, EventArgs e)
        {
            m_main.floorDimensions = rb_floorDimensions.Checked;
            if (rb_floorDimensions.Checked)
            {
                m_main.blockEditTool.DeselectBlock();
                m_main.Scene.Scene_Updater.InvalidateBlocks();
                m_main.UpdateDimensions();
                m_main.Scene.Update();
                m_main.panel_3D1.Invalidate();
            }
        }
        #endregion
        #region Object Creation Section

        private void rbtnSelect_Click(object sender, EventArgs e)
        {

        }

        private void pbtnExplode_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void pbtnExplode_KeyDown(object sender, KeyEventArgs e)
        {
            
        }
        #endregion
    }
}
