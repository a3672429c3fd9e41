/*
 * This is the designer half of the balustrade dimension dialog. InitializeComponent builds a
 * fixed-size dialog of four group boxes and an OK/Cancel panel inside one docked panel, and
 * connects control events to this class's handlers. OK and Cancel close the dialog through their
 * DialogResult values, and AcceptButton and CancelButton map Enter and Escape to them; OK also
 * runs bt_OK_Click. Dispose chooses ReleaseManagedResources or ReleaseUnmanagedResources by the
 * disposing flag, then always calls the base disposal.
 */
namespace Velranex
{
    using EvnoroComponents;

	partial class Dlg_WF_BalustradeDimension
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
            // The disposing path releases only managed resources. The finally block still calls
            // base.Dispose(true) if the release throws, and the return keeps the unmanaged branch
            // from also running.
            if (disposing) {
                try {
					this.ReleaseManagedResources();

                } finally {
                    base.Dispose(true);
                }
                return;
            }
            // ReleaseUnmanagedResources runs only when disposing is false, and base.Dispose(false)
            // follows even if it throws.
            try
                {
					this.ReleaseUnmanagedResources();

                }
                finally
                {
                    base.Dispose(false);
                }

            return;
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_BalustradeDimension));
            this.velranexPanelV21 = new System.Windows.Forms.Panel();
            this.panelbtn = new System.Windows.Forms.Panel();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.gb_distances = new System.Windows.Forms.GroupBox();
            this.ntb_distanceBetweenTrous = new VelranexNumericTextBox();
            this.ntb_distanceBetweenBaluster = new VelranexNumericTextBox();
            this.lb_balusterInteraxis = new System.Windows.Forms.Label();
            this.lb_drillingInteraxis = new System.Windows.Forms.Label();
            this.gb_defaultTypes = new System.Windows.Forms.GroupBox();
            this.b_infilltype = new System.Windows.Forms.Label();
            this.lb_edgeType = new System.Windows.Forms.Label();
            this.cb_infillType = new VelranexComboBox();
            this.cb_edgeType = new VelranexComboBox();
            this.gb_postDistribution = new System.Windows.Forms.GroupBox();
            this.lb_slabSetback = new System.Windows.Forms.Label();
            this.lb_distribution = new System.Windows.Forms.Label();
            this.bt_rightAlignment = new System.Windows.Forms.RadioButton();
            this.bt_leftAlignment = new System.Windows.Forms.RadioButton();
            this.ntb_slabOffset = new VelranexNumericTextBox();
            this.ntb_nbOfFrame = new VelranexNumericTextBox();
            this.lb_numberOfPanes = new System.Windows.Forms.Label();
            this.bt_centerAlignment = new System.Windows.Forms.RadioButton();
            this.gb_dimensioning = new System.Windows.Forms.GroupBox();
            this.rb_BalustradingDimension = new System.Windows.Forms.RadioButton();
            this.rb_slabDimension = new System.Windows.Forms.RadioButton();
            this.ntb_floorDimension = new VelranexNumericTextBox();
            this.lb_Length = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.velranexPanelV21.SuspendLayout();
            this.panelbtn.SuspendLayout();
            this.gb_distances.SuspendLayout();
            this.gb_defaultTypes.SuspendLayout();
            this.gb_postDistribution.SuspendLayout();
            this.gb_dimensioning.SuspendLayout();
            this.SuspendLayout();
            // 
            // velranexPanelV21
            // 
            this.velranexPanelV21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.velranexPanelV21.Controls.Add(this.panelbtn);
            this.velranexPanelV21.Controls.Add(this.gb_distances);
            this.velranexPanelV21.Controls.Add(this.gb_defaultTypes);
            this.velranexPanelV21.Controls.Add(this.gb_postDistribution);
            this.velranexPanelV21.Controls.Add(this.gb_dimensioning);
            this.velranexPanelV21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velranexPanelV21.Location = new System.Drawing.Point(0, 0);
            this.velranexPanelV21.Name = "velranexPanelV21";
            this.velranexPanelV21.Size = new System.Drawing.Size(387, 447);
            this.velranexPanelV21.TabIndex = 0;
            // 
            // panelbtn
            // 
            this.panelbtn.BackColor = System.Drawing.SystemColors.Control;
            this.panelbtn.Controls.Add(this.bt_OK);
            this.panelbtn.Controls.Add(this.bt_Cancel);
            this.panelbtn.Location = new System.Drawing.Point(0, 415);
            this.panelbtn.Name = "panelbtn";
            this.panelbtn.Size = new System.Drawing.Size(387, 35);
            this.panelbtn.TabIndex = 4;
            // 
            // bt_OK
            // 
            this.bt_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_OK.BackColor = System.Drawing.Color.Transparent;
            this.bt_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_OK.Location = new System.Drawing.Point(228, 6);
            this.bt_OK.MinimumSize = new System.Drawing.Size(0, 20);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = false;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.bt_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(309, 6);
            this.bt_Cancel.MinimumSize = new System.Drawing.Size(0, 20);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.TabIndex = 0;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = false;
            // 
            // gb_distances
            // 
            this.gb_distances.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_distances.Controls.Add(this.ntb_distanceBetweenTrous);
            this.gb_distances.Controls.Add(this.ntb_distanceBetweenBaluster);
            this.gb_distances.Controls.Add(this.lb_balusterInteraxis);
            this.gb_distances.Controls.Add(this.lb_drillingInteraxis);
            this.gb_distances.Location = new System.Drawing.Point(12, 329);
            this.gb_distances.Name = "gb_distances";
            this.gb_distances.Size = new System.Drawing.Size(363, 80);
            this.gb_distances.TabIndex = 3;
            this.gb_distances.TabStop = false;
            this.gb_distances.Text = "__Distances";
            // 
            // ntb_distanceBetweenTrous
            // 
            this.ntb_distanceBetweenTrous.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ntb_distanceBetweenTrous.Border.BackColor = System.Drawing.SystemColors.Window;
            this.ntb_distanceBetweenTrous.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.ntb_distanceBetweenTrous.Border.Class = "TextBoxBorder";
            this.ntb_distanceBetweenTrous.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ntb_distanceBetweenTrous.Enabled = false;
            this.ntb_distanceBetweenTrous.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntb_distanceBetweenTrous.Location = new System.Drawing.Point(185, 22);
            this.ntb_distanceBetweenTrous.Maximum = 0D;
            this.ntb_distanceBetweenTrous.Minimum = 0D;
            this.ntb_distanceBetweenTrous.MinimumSize = new System.Drawing.Size(0, 20);
            this.ntb_distanceBetweenTrous.Multiple = 0D;
            this.ntb_distanceBetweenTrous.Name = "ntb_distanceBetweenTrous";
            this.ntb_distanceBetweenTrous.NumberDigit = 1;
            this.ntb_distanceBetweenTrous.Size = new System.Drawing.Size(75, 20);
            this.ntb_distanceBetweenTrous.TabIndex = 8;
            this.ntb_distanceBetweenTrous.Text = "0.0";
            this.ntb_distanceBetweenTrous.WordWrap = false;
            // 
            // ntb_distanceBetweenBaluster
            // 
            this.ntb_distanceBetweenBaluster.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ntb_distanceBetweenBaluster.Border.BackColor = System.Drawing.SystemColors.Window;
            this.ntb_distanceBetweenBaluster.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.ntb_distanceBetweenBaluster.Border.Class = "TextBoxBorder";
            this.ntb_distanceBetweenBaluster.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ntb_distanceBetweenBaluster.Enabled = false;
            this.ntb_distanceBetweenBaluster.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntb_distanceBetweenBaluster.Location = new System.Drawing.Point(185, 48);
            this.ntb_distanceBetweenBaluster.Maximum = 0D;
            this.ntb_distanceBetweenBaluster.Minimum = 0D;
            this.ntb_distanceBetweenBaluster.MinimumSize = new System.Drawing.Size(0, 20);
            this.ntb_distanceBetweenBaluster.Multiple = 0D;
            this.ntb_distanceBetweenBaluster.Name = "ntb_distanceBetweenBaluster";
            this.ntb_distanceBetweenBaluster.NumberDigit = 1;
            this.ntb_distanceBetweenBaluster.Size = new System.Drawing.Size(75, 20);
            this.ntb_distanceBetweenBaluster.TabIndex = 9;
            this.ntb_distanceBetweenBaluster.Text = "0.0";
            this.ntb_distanceBetweenBaluster.WordWrap = false;
            // 
            // lb_balusterInteraxis
            // 
            this.lb_balusterInteraxis.BackColor = System.Drawing.Color.Transparent;
            this.lb_balusterInteraxis.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_balusterInteraxis.Location = new System.Drawing.Point(11, 50);
            this.lb_balusterInteraxis.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_balusterInteraxis.Name = "lb_balusterInteraxis";
            this.lb_balusterInteraxis.Size = new System.Drawing.Size(168, 23);
            this.lb_balusterInteraxis.TabIndex = 2;
            this.lb_balusterInteraxis.Text = "__Baluster interaxis";
            // 
            // lb_drillingInteraxis
            // 
            this.lb_drillingInteraxis.BackColor = System.Drawing.Color.Transparent;
            this.lb_drillingInteraxis.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_drillingInteraxis.Location = new System.Drawing.Point(11, 24);
            this.lb_drillingInteraxis.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_drillingInteraxis.Name = "lb_drillingInteraxis";
            this.lb_drillingInteraxis.Size = new System.Drawing.Size(168, 23);
            this.lb_drillingInteraxis.TabIndex = 0;
            this.lb_drillingInteraxis.Text = "__Drilling interaxis";
            // 
            // gb_defaultTypes
            // 
            this.gb_defaultTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_defaultTypes.Controls.Add(this.b_infilltype);
            this.gb_defaultTypes.Controls.Add(this.lb_edgeType);
            this.gb_defaultTypes.Controls.Add(this.cb_infillType);
            this.gb_defaultTypes.Controls.Add(this.cb_edgeType);
            this.gb_defaultTypes.Location = new System.Drawing.Point(12, 240);
            this.gb_defaultTypes.Name = "gb_defaultTypes";
            this.gb_defaultTypes.Size = new System.Drawing.Size(363, 83);
            this.gb_defaultTypes.TabIndex = 2;
            this.gb_defaultTypes.TabStop = false;
            this.gb_defaultTypes.Text = "__Default types";
            // 
            // b_infilltype
            // 
            this.b_infilltype.BackColor = System.Drawing.Color.Transparent;
            this.b_infilltype.ForeColor = System.Drawing.SystemColors.WindowText;
            this.b_infilltype.Location = new System.Drawing.Point(9, 51);
            this.b_infilltype.MinimumSize = new System.Drawing.Size(0, 15);
            this.b_infilltype.Name = "b_infilltype";
            this.b_infilltype.Size = new System.Drawing.Size(168, 23);
            this.b_infilltype.TabIndex = 1;
            this.b_infilltype.Text = "__Infill type";
            // 
            // lb_edgeType
            // 
            this.lb_edgeType.BackColor = System.Drawing.Color.Transparent;
            this.lb_edgeType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_edgeType.Location = new System.Drawing.Point(9, 22);
            this.lb_edgeType.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_edgeType.Name = "lb_edgeType";
            this.lb_edgeType.Size = new System.Drawing.Size(168, 23);
            this.lb_edgeType.TabIndex = 0;
            this.lb_edgeType.Text = "__Edge type";
            // 
            // cb_infillType
            // 
            this.cb_infillType.AutoSizeDropDown = true;
            // 
            // 
            // 
            this.cb_infillType.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.cb_infillType.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.cb_infillType.DisplayMember = "Text";
            this.cb_infillType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_infillType.DropDownHeight = 200;
            this.cb_infillType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_infillType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cb_infillType.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.cb_infillType.FormattingEnabled = true;
            this.cb_infillType.IntegralHeight = false;
            this.cb_infillType.IsStandalone = false;
            this.cb_infillType.ItemHeight = 15;
            this.cb_infillType.Location = new System.Drawing.Point(183, 51);
            this.cb_infillType.MaxDropDownItems = 60;
            this.cb_infillType.Name = "cb_infillType";
            this.cb_infillType.Size = new System.Drawing.Size(171, 21);
            this.cb_infillType.TabIndex = 7;
            this.cb_infillType.SelectedIndexChanged += new System.EventHandler(this.cb_infillType_SelectedIndexChanged);
            // 
            // cb_edgeType
            // 
            this.cb_edgeType.AutoSizeDropDown = true;
            // 
            // 
            // 
            this.cb_edgeType.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.cb_edgeType.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.cb_edgeType.DisplayMember = "Text";
            this.cb_edgeType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_edgeType.DropDownHeight = 200;
            this.cb_edgeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_edgeType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cb_edgeType.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.cb_edgeType.FormattingEnabled = true;
            this.cb_edgeType.IntegralHeight = false;
            this.cb_edgeType.IsStandalone = false;
            this.cb_edgeType.ItemHeight = 15;
            this.cb_edgeType.Location = new System.Drawing.Point(183, 22);
            this.cb_edgeType.MaxDropDownItems = 60;
            this.cb_edgeType.Name = "cb_edgeType";
            this.cb_edgeType.Size = new System.Drawing.Size(171, 21);
            this.cb_edgeType.TabIndex = 6;
            this.cb_edgeType.SelectedIndexChanged += new System.EventHandler(this.cb_edgeType_SelectedIndexChanged);
            // 
            // gb_postDistribution
            // 
            this.gb_postDistribution.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_postDistribution.Controls.Add(this.lb_slabSetback);
            this.gb_postDistribution.Controls.Add(this.lb_distribution);
            this.gb_postDistribution.Controls.Add(this.bt_rightAlignment);
            this.gb_postDistribution.Controls.Add(this.bt_leftAlignment);
            this.gb_postDistribution.Controls.Add(this.ntb_slabOffset);
            this.gb_postDistribution.Controls.Add(this.ntb_nbOfFrame);
            this.gb_postDistribution.Controls.Add(this.lb_numberOfPanes);
            this.gb_postDistribution.Controls.Add(this.bt_centerAlignment);
            this.gb_postDistribution.Location = new System.Drawing.Point(12, 125);
            this.gb_postDistribution.Name = "gb_postDistribution";
            this.gb_postDistribution.Size = new System.Drawing.Size(363, 109);
            this.gb_postDistribution.TabIndex = 1;
            this.gb_postDistribution.TabStop = false;
            this.gb_postDistribution.Text = "__Post distribution";
            // 
            // lb_slabSetback
            // 
            this.lb_slabSetback.BackColor = System.Drawing.Color.Transparent;
            this.lb_slabSetback.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_slabSetback.Location = new System.Drawing.Point(14, 79);
            this.lb_slabSetback.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_slabSetback.Name = "lb_slabSetback";
            this.lb_slabSetback.Size = new System.Drawing.Size(161, 23);
            this.lb_slabSetback.TabIndex = 5;
            this.lb_slabSetback.Text = "__Slab setback";
            // 
            // lb_distribution
            // 
            this.lb_distribution.BackColor = System.Drawing.Color.Transparent;
            this.lb_distribution.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_distribution.Location = new System.Drawing.Point(14, 24);
            this.lb_distribution.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_distribution.Name = "lb_distribution";
            this.lb_distribution.Size = new System.Drawing.Size(161, 23);
            this.lb_distribution.TabIndex = 0;
            this.lb_distribution.Text = "Repartition des poteaux";
            // 
            // bt_rightAlignment
            // 
            this.bt_rightAlignment.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_rightAlignment.Appearance = System.Windows.Forms.Appearance.Button;
            this.bt_rightAlignment.BackColor = System.Drawing.Color.Transparent;
            this.bt_rightAlignment.Image = ((System.Drawing.Image)(resources.GetObject("bt_rightAlignment.Image")));
            this.bt_rightAlignment.Location = new System.Drawing.Point(263, 17);
            this.bt_rightAlignment.MaximumSize = new System.Drawing.Size(30, 28);
            this.bt_rightAlignment.MinimumSize = new System.Drawing.Size(30, 28);
            this.bt_rightAlignment.Name = "bt_rightAlignment";
            this.bt_rightAlignment.Size = new System.Drawing.Size(30, 28);
            this.bt_rightAlignment.TabIndex = 3;
            this.bt_rightAlignment.UseVisualStyleBackColor = false;
            // 
            // bt_leftAlignment
            // 
            this.bt_leftAlignment.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_leftAlignment.Appearance = System.Windows.Forms.Appearance.Button;
            this.bt_leftAlignment.BackColor = System.Drawing.Color.Transparent;
            this.bt_leftAlignment.Image = ((System.Drawing.Image)(resources.GetObject("bt_leftAlignment.Image")));
            this.bt_leftAlignment.Location = new System.Drawing.Point(188, 17);
            this.bt_leftAlignment.MaximumSize = new System.Drawing.Size(30, 28);
            this.bt_leftAlignment.MinimumSize = new System.Drawing.Size(30, 28);
            this.bt_leftAlignment.Name = "bt_leftAlignment";
            this.bt_leftAlignment.Size = new System.Drawing.Size(30, 28);
            this.bt_leftAlignment.TabIndex = 1;
            this.bt_leftAlignment.UseVisualStyleBackColor = false;
            // 
            // ntb_slabOffset
            // 
            this.ntb_slabOffset.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ntb_slabOffset.Border.BackColor = System.Drawing.SystemColors.Window;
            this.ntb_slabOffset.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.ntb_slabOffset.Border.Class = "TextBoxBorder";
            this.ntb_slabOffset.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ntb_slabOffset.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntb_slabOffset.Location = new System.Drawing.Point(188, 77);
            this.ntb_slabOffset.Maximum = 0D;
            this.ntb_slabOffset.Minimum = 0D;
            this.ntb_slabOffset.MinimumSize = new System.Drawing.Size(0, 20);
            this.ntb_slabOffset.Multiple = 0D;
            this.ntb_slabOffset.Name = "ntb_slabOffset";
            this.ntb_slabOffset.NumberDigit = 1;
            this.ntb_slabOffset.Size = new System.Drawing.Size(75, 20);
            this.ntb_slabOffset.TabIndex = 5;
            this.ntb_slabOffset.Text = "0.0";
            this.ntb_slabOffset.WordWrap = false;
            this.ntb_slabOffset.TextChanged += new System.EventHandler(this.ntb_slabOffset_TextChanged);
            // 
            // ntb_nbOfFrame
            // 
            this.ntb_nbOfFrame.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ntb_nbOfFrame.Border.BackColor = System.Drawing.SystemColors.Window;
            this.ntb_nbOfFrame.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.ntb_nbOfFrame.Border.Class = "TextBoxBorder";
            this.ntb_nbOfFrame.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ntb_nbOfFrame.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntb_nbOfFrame.Location = new System.Drawing.Point(188, 51);
            this.ntb_nbOfFrame.Maximum = 0D;
            this.ntb_nbOfFrame.Minimum = 0D;
            this.ntb_nbOfFrame.MinimumSize = new System.Drawing.Size(0, 20);
            this.ntb_nbOfFrame.Multiple = 0D;
            this.ntb_nbOfFrame.Name = "ntb_nbOfFrame";
            this.ntb_nbOfFrame.Size = new System.Drawing.Size(75, 20);
            this.ntb_nbOfFrame.TabIndex = 4;
            this.ntb_nbOfFrame.Text = "0";
            this.ntb_nbOfFrame.WordWrap = false;
            this.ntb_nbOfFrame.TextChanged += new System.EventHandler(this.ntb_nbOfFrame_TextChanged);
            // 
            // lb_numberOfPanes
            // 
            this.lb_numberOfPanes.BackColor = System.Drawing.Color.Transparent;
            this.lb_numberOfPanes.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_numberOfPanes.Location = new System.Drawing.Point(14, 53);
            this.lb_numberOfPanes.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_numberOfPanes.Name = "lb_numberOfPanes";
            this.lb_numberOfPanes.Size = new System.Drawing.Size(161, 23);
            this.lb_numberOfPanes.TabIndex = 4;
            this.lb_numberOfPanes.Text = "__Number of panes";
            // 
            // bt_centerAlignment
            // 
            this.bt_centerAlignment.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_centerAlignment.Appearance = System.Windows.Forms.Appearance.Button;
            this.bt_centerAlignment.BackColor = System.Drawing.Color.Transparent;
            this.bt_centerAlignment.Checked = true;
            this.bt_centerAlignment.Image = ((System.Drawing.Image)(resources.GetObject("bt_centerAlignment.Image")));
            this.bt_centerAlignment.Location = new System.Drawing.Point(227, 17);
            this.bt_centerAlignment.MaximumSize = new System.Drawing.Size(30, 28);
            this.bt_centerAlignment.MinimumSize = new System.Drawing.Size(30, 28);
            this.bt_centerAlignment.Name = "bt_centerAlignment";
            this.bt_centerAlignment.Size = new System.Drawing.Size(30, 28);
            this.bt_centerAlignment.TabIndex = 2;
            this.bt_centerAlignment.TabStop = true;
            this.bt_centerAlignment.UseVisualStyleBackColor = false;
            // 
            // gb_dimensioning
            // 
            this.gb_dimensioning.Controls.Add(this.rb_BalustradingDimension);
            this.gb_dimensioning.Controls.Add(this.rb_slabDimension);
            this.gb_dimensioning.Controls.Add(this.ntb_floorDimension);
            this.gb_dimensioning.Controls.Add(this.lb_Length);
            this.gb_dimensioning.Location = new System.Drawing.Point(12, 12);
            this.gb_dimensioning.Name = "gb_dimensioning";
            this.gb_dimensioning.Size = new System.Drawing.Size(363, 107);
            this.gb_dimensioning.TabIndex = 0;
            this.gb_dimensioning.TabStop = false;
            this.gb_dimensioning.Text = "__Dimensioning";
            // 
            // rb_BalustradingDimension
            // 
            this.rb_BalustradingDimension.AutoSize = true;
            this.rb_BalustradingDimension.BackColor = System.Drawing.Color.Transparent;
            this.rb_BalustradingDimension.Location = new System.Drawing.Point(10, 47);
            this.rb_BalustradingDimension.MinimumSize = new System.Drawing.Size(0, 20);
            this.rb_BalustradingDimension.Name = "rb_BalustradingDimension";
            this.rb_BalustradingDimension.Size = new System.Drawing.Size(150, 20);
            this.rb_BalustradingDimension.TabIndex = 11;
            this.rb_BalustradingDimension.Text = "__Balustrading dimensions";
            this.rb_BalustradingDimension.UseVisualStyleBackColor = false;
            this.rb_BalustradingDimension.CheckedChanged += new System.EventHandler(this.rb_dimensionMode_CheckedChanged);
            // 
            // rb_slabDimension
            // 
            this.rb_slabDimension.AutoSize = true;
            this.rb_slabDimension.BackColor = System.Drawing.Color.Transparent;
            this.rb_slabDimension.Checked = true;
            this.rb_slabDimension.Location = new System.Drawing.Point(10, 21);
            this.rb_slabDimension.MinimumSize = new System.Drawing.Size(0, 20);
            this.rb_slabDimension.Name = "rb_slabDimension";
            this.rb_slabDimension.Size = new System.Drawing.Size(113, 20);
            this.rb_slabDimension.TabIndex = 10;
            this.rb_slabDimension.TabStop = true;
            this.rb_slabDimension.Text = "__Slab dimensions";
            this.rb_slabDimension.UseVisualStyleBackColor = false;
            this.rb_slabDimension.CheckedChanged += new System.EventHandler(this.rb_dimensionMode_CheckedChanged);
            // 
            // ntb_floorDimension
            // 
            this.ntb_floorDimension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ntb_floorDimension.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ntb_floorDimension.Border.BackColor = System.Drawing.SystemColors.Window;
            this.ntb_floorDimension.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.ntb_floorDimension.Border.Class = "TextBoxBorder";
            this.ntb_floorDimension.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ntb_floorDimension.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntb_floorDimension.Location = new System.Drawing.Point(190, 76);
            this.ntb_floorDimension.Maximum = 0D;
            this.ntb_floorDimension.Minimum = 0D;
            this.ntb_floorDimension.MinimumSize = new System.Drawing.Size(0, 20);
            this.ntb_floorDimension.Multiple = 0D;
            this.ntb_floorDimension.Name = "ntb_floorDimension";
            this.ntb_floorDimension.NumberDigit = 1;
            this.ntb_floorDimension.Size = new System.Drawing.Size(75, 20);
            this.ntb_floorDimension.TabIndex = 0;
            this.ntb_floorDimension.Text = "0.0";
            this.ntb_floorDimension.WordWrap = false;
            this.ntb_floorDimension.TextChanged += new System.EventHandler(this.ntb_floorDimension_TextChanged);
            // 
            // lb_Length
            // 
            this.lb_Length.BackColor = System.Drawing.Color.Transparent;
            this.lb_Length.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_Length.Location = new System.Drawing.Point(30, 78);
            this.lb_Length.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_Length.Name = "lb_Length";
            this.lb_Length.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lb_Length.Size = new System.Drawing.Size(154, 23);
            this.lb_Length.TabIndex = 2;
            this.lb_Length.Text = "__Length";
            // 
            // Dlg_WF_BalustradeDimension
            // 
            this.AcceptButton = this.bt_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(387, 447);
            this.Controls.Add(this.velranexPanelV21);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_WF_BalustradeDimension";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "__Floor dimension";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dlg_WF_BalustradeDimension_FormClosed);
            this.Load += new System.EventHandler(this.Dlg_WF_BalustradeDimension_Load);
            this.velranexPanelV21.ResumeLayout(false);
            this.panelbtn.ResumeLayout(false);
            this.gb_distances.ResumeLayout(false);
            this.gb_defaultTypes.ResumeLayout(false);
            this.gb_postDistribution.ResumeLayout(false);
            this.gb_dimensioning.ResumeLayout(false);
            this.gb_dimensioning.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.Panel panelbtn;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lb_slabSetback;
        private System.Windows.Forms.Label lb_distribution;
        private System.Windows.Forms.Panel velranexPanelV21;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Button bt_Cancel;
        private VelranexNumericTextBox ntb_floorDimension;
        private System.Windows.Forms.GroupBox gb_dimensioning;
        private System.Windows.Forms.RadioButton rb_BalustradingDimension;
        private System.Windows.Forms.RadioButton rb_slabDimension;
        private System.Windows.Forms.Label lb_Length;
        private System.Windows.Forms.GroupBox gb_postDistribution;
        /// <summary>
        /// Both distance boxes are created with Enabled false, so they display values but take no
        /// input until code enables them.
        /// </summary>
        private VelranexNumericTextBox ntb_distanceBetweenBaluster;
        private System.Windows.Forms.Label lb_balusterInteraxis;
        /// <summary>
        /// The three alignment radio buttons are drawn as buttons and share gb_postDistribution, so
        /// checking one unchecks the others; bt_centerAlignment starts checked.
        /// </summary>
        private System.Windows.Forms.RadioButton bt_rightAlignment;
        private System.Windows.Forms.RadioButton bt_leftAlignment;
        private VelranexNumericTextBox ntb_slabOffset;
        private VelranexNumericTextBox ntb_nbOfFrame;
        private System.Windows.Forms.Label lb_numberOfPanes;
        private System.Windows.Forms.RadioButton bt_centerAlignment;
        private System.Windows.Forms.GroupBox gb_defaultTypes;
        private System.Windows.Forms.GroupBox gb_distances;
        private VelranexNumericTextBox ntb_distanceBetweenTrous;
        private System.Windows.Forms.Label lb_drillingInteraxis;
        private System.Windows.Forms.Label b_infilltype;
        private System.Windows.Forms.Label lb_edgeType;
        private VelranexComboBox cb_infillType;
        private VelranexComboBox cb_edgeType;

        /// <summary>
        /// This handler is wired to FormClosed but is empty, so closing the dialog runs no code
        /// here.
        /// </summary>
        private void Dlg_WF_BalustradeDimension_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
        }
    }
}
