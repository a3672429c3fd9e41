/*
 * A user control that lists pergola building blocks and shows parameter editors for the current
 * block. A click in the list builds a new block through the parametric block factory, using the
 * selected item's Tag as the key, and hands it to the main form's block edit tool as the block to
 * add; the delete button asks that tool to delete its selected block. BuildingBlockSelected
 * rebuilds the bottom parameters panel for a block, and BuildingBlockDeselected empties it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Welnevan.ParametricBlocks;
using Framework3D;
using Framework3D.Geometry.Blocks;
using Welnevan.AppFwExt.ProjectFramework;
using Presentation.Winforms.Translation;



using PB002 = Framework3D.Geometry.Blocks.PB002;
using PB017 = Framework3D.Geometry.Blocks.PB017;
using PB018 = Framework3D.Geometry.Blocks.PB018;
using ParametricBlocksFactory = Welnevan.ParametricBlocks.ParametricBlocksFactory;

namespace FwkEditor3D.Forms
{
    public partial class PergolaBlockPanel : UserControl
    {
        /// <summary>
        /// Main form passed to the constructor; both click handlers reach its blockEditTool through
        /// this field.
        /// </summary>
        protected MainForm m_main;

        /// <summary>
        /// Returns the Tag of the first selected list item as text, or null when nothing is
        /// selected; the designer gives the single item the Tag "PergolaMain".
        /// </summary>
        public string Selected
        {
            get
            {
                if (lv_blocks.SelectedItems.Count > 0)
                    return lv_blocks.SelectedItems[0].Tag.ToString();
                return null;
            }
        }

        /// <summary>
        /// InitializeComponent must come first, because Translate writes to lv_blocks.Items[0],
        /// which the designer code creates.
        /// </summary>
        public PergolaBlockPanel(MainForm main)
        {
            InitializeComponent();
            H_Translate translate = new H_Translate("FRMW3D");
            Translate(translate);
            translate.InitControlColor(Controls);
            translate.InitEventOnTranslationControls(Controls);
            this.m_main = main;

        }

        /// <summary>
        /// Begin and End bracket the component translations; the list item call needs at least one
        /// item in lv_blocks.
        /// </summary>
        private void Translate(H_Translate aTranslation)
        {
            aTranslation.Begin();
            cb_parameters.Text = aTranslation.TranslateComponent(cb_parameters, 82);
            lb_parameters.Text = aTranslation.TranslateComponent(lb_parameters, 222);
            lv_blocks.Items[0].Text = aTranslation.TranslateComponent(lv_blocks.Items[0], 96);
            aTranslation.End();
        }

        /// <summary>
        /// Clears the main form reference that lv_blocks_MouseClick and pbtnExplode_Click use.
        /// </summary>
        public void hack()
        {
            m_main = null;
        }


        /// <summary>
        /// Only forwards to UpdateDialog, whose body is empty, so neither changes the panel.
        /// </summary>
        public void InitDialog()
        {
            UpdateDialog();
        }

        public void UpdateDialog()
        {
        }

        private void lv_blocks_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void cbSegments_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the parameters panel and adds at most one editor: a segment combo box when the
        /// block has iSegments and is none of PB002, PB017 or PB018, otherwise an alpha text box
        /// with an OK button when it has Alpha. A block with neither leaves the panel empty.
        /// </summary>
        public void BuildingBlockSelected(BuildingBlock block)
        {
            Dictionary<ObjectParameter, object> loPars = block.GetParameters();
            // Layout stays suspended while controls are removed and added, so the panel lays out
            // once at the end.
            cb_parameters.SuspendLayout();
            cb_parameters.Controls.Clear();

            if (loPars.ContainsKey(ObjectParameter.iSegments) && !(block is PB002) 
                && !(block is PB017) && !(block is PB018))
            {
                Panel pnSegments = new Panel();
                EvnoroComponents.VelranexLabel lbSegments = new EvnoroComponents.VelranexLabel();
                EvnoroComponents.VelranexComboBox cbxSegments = new EvnoroComponents.VelranexComboBox();
                pnSegments.SuspendLayout();
                // Both branches suspend this control's layout as well; the ResumeLayout at the end
                // of the method runs whichever branch is taken.
                SuspendLayout();

                pnSegments.Controls.Add(lbSegments);
                pnSegments.Controls.Add(cbxSegments);
                pnSegments.Dock = DockStyle.Top;
                pnSegments.Location = new System.Drawing.Point(0, 0);
                pnSegments.Name = "panel1";
                pnSegments.Size = new System.Drawing.Size(424, 34);
                pnSegments.TabIndex = 0;
                // 
                // cbSegments
                // 
                cbxSegments.AutoSizeDropDown = true;
                cbxSegments.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
                cbxSegments.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                cbxSegments.DisplayMember = "Text";
                cbxSegments.DrawMode = DrawMode.OwnerDrawFixed;
                cbxSegments.DropDownHeight = 200;
                cbxSegments.DropDownStyle = ComboBoxStyle.DropDownList;
                cbxSegments.FlatStyle = FlatStyle.Popup;
                cbxSegments.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
                cbxSegments.FormattingEnabled = true;
                cbxSegments.IntegralHeight = false;
                cbxSegments.IsStandalone = false;
                cbxSegments.ItemHeight = 14;
                cbxSegments.Location = new System.Drawing.Point(128, 6);
                cbxSegments.MaxDropDownItems = 60;
                cbxSegments.Name = "cbSegments";
                cbxSegments.Size = new System.Drawing.Size(128, 20);
                cbxSegments.TabIndex = 0;
                // The combo box carries its block, so a handler can tell which block to change.
                cbxSegments.Tag = block;
                cbxSegments.Items.Clear();
                // The maximum is inclusive, so one is added to get an exclusive loop bound.
                // Example: min 1 and max 8 give max = 9 here, and the loop adds 1, 2, 3, 4, 5, 7
                // and 8, because 6 is skipped.
                int max = (int)block.GetMaxValue(ObjectParameter.iSegments) + 1;
                int min = (int)block.GetMinValue(ObjectParameter.iSegments);

                for (int i = min; i < max; i++)
                {
                    if (i != 6)
                    {
                        cbxSegments.Items.Add(i);
                    }
                }

                // IndexOf returns -1 when the block's current segment count is not among the items
                // (for example 6), and Math.Max then selects the first item instead.
                cbxSegments.SelectedIndex = Math.Max(cbxSegments.Items.IndexOf(loPars[ObjectParameter.iSegments]), 0);
                // The handler is attached after SelectedIndex is set, so setting the first
                // selection does not call it.
                cbxSegments.SelectedIndexChanged +=
                    new EventHandler(cbSegments_SelectedIndexChanged);
                // 
                // lb_Segments
                // 
                lbSegments.BackColor = System.Drawing.Color.Transparent;
                lbSegments.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                lbSegments.Location = new System.Drawing.Point(6, 6);
                lbSegments.MinimumSize = new System.Drawing.Size(0, 15);
                lbSegments.Name = "Segments";
                lbSegments.Size = new System.Drawing.Size(114, 23);
                lbSegments.TabIndex = 1;
                lbSegments.Text = "Segments";

                cb_parameters.Controls.Add(pnSegments);
                pnSegments.ResumeLayout();
            }
            else if (loPars.ContainsKey(ObjectParameter.Alpha))
            {
                Panel pnAlpha = new Panel();
                EvnoroComponents.VelranexLabel lbAlpha = new EvnoroComponents.VelranexLabel();
                EvnoroComponents.VelranexTextBox tbAlpha = new EvnoroComponents.VelranexTextBox();
                pnAlpha.SuspendLayout();
                SuspendLayout();

                pnAlpha.Controls.Add(tbAlpha);
                pnAlpha.Controls.Add(lbAlpha);
                pnAlpha.Dock = DockStyle.Top;
                pnAlpha.Location = new System.Drawing.Point(0, 0);
                pnAlpha.Name = "panel1";
                pnAlpha.Size = new System.Drawing.Size(424, 34);
                pnAlpha.TabIndex = 0;

                lbAlpha.BackColor = System.Drawing.Color.Transparent;
                lbAlpha.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                lbAlpha.Location = new System.Drawing.Point(6, 6);
                lbAlpha.MinimumSize = new System.Drawing.Size(0, 15);
                lbAlpha.Name = "Alpha";
                lbAlpha.Size = new System.Drawing.Size(114, 23);
                lbAlpha.TabIndex = 0;
                lbAlpha.Text = "Alpha";

                tbAlpha.AcceptsReturn = true;
                tbAlpha.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
                tbAlpha.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
                tbAlpha.Border.Class = "TextBoxBorder";
                tbAlpha.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
                tbAlpha.Location = new System.Drawing.Point(128, 6);
                tbAlpha.MinimumSize = new System.Drawing.Size(0, 20);
                tbAlpha.Name = "tbAlpha";
                tbAlpha.Size = new System.Drawing.Size(128, 20);
                tbAlpha.TabIndex = 0;
                tbAlpha.WordWrap = false;
                // The text box starts with the block's current alpha value, formatted through
                // ToString.
                tbAlpha.Text = loPars[ObjectParameter.Alpha].ToString();

                EvnoroComponents.VelranexButton bt_OK = new EvnoroComponents.VelranexButton();

                bt_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
                bt_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                bt_OK.BackColor = System.Drawing.Color.Transparent;
                bt_OK.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
                // The position is taken from the panel's client size at build time: 85 from the
                // right and 30 from the bottom, giving (580, 70) for the designer's 665 by 100
                // panel. The bottom and right anchor keeps that offset when the panel resizes.
                bt_OK.Location = new System.Drawing.Point(this.cb_parameters.ClientSize.Width - 85, this.cb_parameters.ClientSize.Height - 30);
                bt_OK.MinimumSize = new System.Drawing.Size(0, 20);
                bt_OK.Name = "bt_OK";
                bt_OK.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
                bt_OK.Size = new System.Drawing.Size(75, 20);
                bt_OK.TabIndex = 0;
                bt_OK.Text = "OK";
                bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
                // The OK button carries its text box in Tag, so the click handler can reach the
                // entered alpha text.
                bt_OK.Tag = tbAlpha;

                cb_parameters.Controls.Add(pnAlpha);
                cb_parameters.Controls.Add(bt_OK);
                pnAlpha.ResumeLayout();
                
            }
            cb_parameters.ResumeLayout();
            ResumeLayout();
        }

        /// <summary>
        /// The block argument is not used; the panel is emptied for any block.
        /// </summary>
        public void BuildingBlockDeselected(BuildingBlock block)
        {
            cb_parameters.SuspendLayout();
            cb_parameters.Controls.Clear();
            cb_parameters.ResumeLayout();
        }

        private void lv_blocks_MouseClick(object sender, MouseEventArgs e)
        {
            // A click that leaves no item selected makes Selected null, and that null is passed to
            // the factory as the class key. The as cast yields null when the created object is not
            // a BuildingBlock, and that null is then set as the block to add.
            m_main.blockEditTool.BlockToAdd = ParametricBlocksFactory.Instance.CreateClassInstance(Selected, null) as BuildingBlock;
        }

        private void pbtnExplode_Click(object sender, EventArgs e)
        {
            // Deletion goes entirely through the main form's edit tool; this panel keeps no block
            // state of its own.
            m_main.blockEditTool.DeleteSelectedBlock();
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
        }
    }
}
