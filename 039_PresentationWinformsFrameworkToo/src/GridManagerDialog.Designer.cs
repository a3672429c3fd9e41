namespace Presentation.Winforms.Framework.Tools
{
	partial class GridManagerDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridManagerDialog));
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.btnRedo = new Welnevan.UIControls.GradientPushButton();
			this.donePanel = new System.Windows.Forms.Panel();
			this.btnDone = new DevComponents.DotNetBar.ButtonX();
			this.btnUndo = new Welnevan.UIControls.GradientPushButton();
			this.gpTools = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.tbDistance = new Welnevan.UIControls.LimitedTextBox();
			this.lblDistance = new DevComponents.DotNetBar.LabelX();
			this.lblNumOfSegments = new DevComponents.DotNetBar.LabelX();
			this.tbNumOfSegments = new DevComponents.Editors.IntegerInput();
			this.gpMulti = new System.Windows.Forms.Panel();
			this.rbMulDist = new Welnevan.UIControls.GradientRadioButton();
			this.rbMulCount = new Welnevan.UIControls.GradientRadioButton();
			this.cbLockOutline = new Welnevan.UIControls.GradientCheckButton();
			this.btnDelete = new Welnevan.UIControls.GradientPushButton();
			this.rbVerSegment = new Welnevan.UIControls.GradientRadioButton();
			this.rbHorSegment = new Welnevan.UIControls.GradientRadioButton();
			this.rbHorMulti = new Welnevan.UIControls.GradientRadioButton();
			this.rbVerMulti = new Welnevan.UIControls.GradientRadioButton();
			this.rbVerNc = new Welnevan.UIControls.GradientRadioButton();
			this.rbArcSegment = new Welnevan.UIControls.GradientRadioButton();
			this.rbFreeSegment = new Welnevan.UIControls.GradientRadioButton();
			this.rbHorNc = new Welnevan.UIControls.GradientRadioButton();
			this.rbSelection = new Welnevan.UIControls.GradientRadioButton();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.panelEx1.SuspendLayout();
			this.donePanel.SuspendLayout();
			this.gpTools.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbNumOfSegments)).BeginInit();
			this.gpMulti.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.panelEx1);
			this.splitContainer.Size = new System.Drawing.Size(881, 507);
			this.splitContainer.SplitterDistance = 224;
			this.splitContainer.TabIndex = 0;
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx1.Controls.Add(this.btnRedo);
			this.panelEx1.Controls.Add(this.donePanel);
			this.panelEx1.Controls.Add(this.btnUndo);
			this.panelEx1.Controls.Add(this.gpTools);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx1.Location = new System.Drawing.Point(0, 0);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(224, 507);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 0;
			// 
			// btnRedo
			// 
			this.btnRedo.BackColor = System.Drawing.Color.Transparent;
			this.btnRedo.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.btnRedo.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.btnRedo.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.btnRedo.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnRedo.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnRedo.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.btnRedo.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnRedo.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.btnRedo.CornerRadius = 4;
			this.btnRedo.FadeIn = 30;
			this.btnRedo.FadeOut = 30;
			this.btnRedo.FlatAppearance.BorderSize = 0;
			this.btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRedo.ForeColor = System.Drawing.Color.Black;
			this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
			this.btnRedo.ImageSize = new System.Drawing.Size(27, 20);
			this.btnRedo.Location = new System.Drawing.Point(68, 303);
			this.btnRedo.Name = "btnRedo";
			this.btnRedo.Size = new System.Drawing.Size(42, 32);
			this.btnRedo.TabIndex = 65;
			this.btnRedo.UseVisualStyleBackColor = false;
			this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
			// 
			// donePanel
			// 
			this.donePanel.Controls.Add(this.btnDone);
			this.donePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.donePanel.Location = new System.Drawing.Point(0, 464);
			this.donePanel.Name = "donePanel";
			this.donePanel.Size = new System.Drawing.Size(224, 43);
			this.donePanel.TabIndex = 2;
			// 
			// btnDone
			// 
			this.btnDone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnDone.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDone.Location = new System.Drawing.Point(21, 6);
			this.btnDone.Name = "btnDone";
			this.btnDone.Size = new System.Drawing.Size(188, 25);
			this.btnDone.TabIndex = 1;
			this.btnDone.Text = "Done";
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			// 
			// btnUndo
			// 
			this.btnUndo.BackColor = System.Drawing.Color.Transparent;
			this.btnUndo.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.btnUndo.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.btnUndo.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.btnUndo.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnUndo.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnUndo.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.btnUndo.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnUndo.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.btnUndo.CornerRadius = 4;
			this.btnUndo.FadeIn = 30;
			this.btnUndo.FadeOut = 30;
			this.btnUndo.FlatAppearance.BorderSize = 0;
			this.btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUndo.ForeColor = System.Drawing.Color.Black;
			this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
			this.btnUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnUndo.ImageSize = new System.Drawing.Size(27, 20);
			this.btnUndo.Location = new System.Drawing.Point(21, 303);
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Size = new System.Drawing.Size(42, 32);
			this.btnUndo.TabIndex = 65;
			this.btnUndo.UseVisualStyleBackColor = false;
			this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// gpTools
			// 
			this.gpTools.CanvasColor = System.Drawing.SystemColors.Control;
			this.gpTools.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.gpTools.Controls.Add(this.tbDistance);
			this.gpTools.Controls.Add(this.lblDistance);
			this.gpTools.Controls.Add(this.lblNumOfSegments);
			this.gpTools.Controls.Add(this.tbNumOfSegments);
			this.gpTools.Controls.Add(this.gpMulti);
			this.gpTools.Controls.Add(this.cbLockOutline);
			this.gpTools.Controls.Add(this.btnDelete);
			this.gpTools.Controls.Add(this.rbVerSegment);
			this.gpTools.Controls.Add(this.rbHorSegment);
			this.gpTools.Controls.Add(this.rbHorMulti);
			this.gpTools.Controls.Add(this.rbVerMulti);
			this.gpTools.Controls.Add(this.rbVerNc);
			this.gpTools.Controls.Add(this.rbArcSegment);
			this.gpTools.Controls.Add(this.rbFreeSegment);
			this.gpTools.Controls.Add(this.rbHorNc);
			this.gpTools.Controls.Add(this.rbSelection);
			this.gpTools.DrawTitleBox = false;
			this.gpTools.Location = new System.Drawing.Point(5, 3);
			this.gpTools.Name = "gpTools";
			this.gpTools.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.gpTools.Size = new System.Drawing.Size(216, 288);
			this.gpTools.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.gpTools.Style.BackColorGradientAngle = 90;
			this.gpTools.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.gpTools.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTools.Style.BorderBottomWidth = 1;
			this.gpTools.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.gpTools.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTools.Style.BorderLeftWidth = 1;
			this.gpTools.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTools.Style.BorderRightWidth = 1;
			this.gpTools.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTools.Style.BorderTopWidth = 1;
			this.gpTools.Style.CornerDiameter = 4;
			this.gpTools.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.gpTools.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.gpTools.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.gpTools.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.gpTools.TabIndex = 0;
			this.gpTools.Text = "Tools";
			// 
			// tbDistance
			// 
			this.tbDistance.DefaultValue = 1000D;
			this.tbDistance.DoubleValue = 1000D;
			this.tbDistance.IntValue = 1000;
			this.tbDistance.Location = new System.Drawing.Point(127, 241);
			this.tbDistance.MaxValue = double.MaxValue;
			this.tbDistance.MinValue = double.MinValue;
			this.tbDistance.Name = "tbDistance";
			this.tbDistance.OnlyInteger = false;
			this.tbDistance.Size = new System.Drawing.Size(63, 20);
			this.tbDistance.TabIndex = 68;
			this.tbDistance.Text = "1000";
			this.tbDistance.Timeout = 1000;
			// 
			// lblDistance
			// 
			this.lblDistance.Location = new System.Drawing.Point(72, 241);
			this.lblDistance.Name = "lblDistance";
			this.lblDistance.Size = new System.Drawing.Size(52, 23);
			this.lblDistance.TabIndex = 67;
			this.lblDistance.Text = "Distance:";
			// 
			// lblNumOfSegments
			// 
			this.lblNumOfSegments.Location = new System.Drawing.Point(30, 212);
			this.lblNumOfSegments.Name = "lblNumOfSegments";
			this.lblNumOfSegments.Size = new System.Drawing.Size(94, 23);
			this.lblNumOfSegments.TabIndex = 67;
			this.lblNumOfSegments.Text = "Number of copies:";
			// 
			// tbNumOfSegments
			// 
			this.tbNumOfSegments.BackgroundStyle.Class = "DateTimeInputBackground";
			this.tbNumOfSegments.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
			this.tbNumOfSegments.Location = new System.Drawing.Point(127, 215);
			this.tbNumOfSegments.Name = "tbNumOfSegments";
			this.tbNumOfSegments.ShowUpDown = true;
			this.tbNumOfSegments.Size = new System.Drawing.Size(80, 20);
			this.tbNumOfSegments.TabIndex = 1;
			this.tbNumOfSegments.Value = 5;
			// 
			// gpMulti
			// 
			this.gpMulti.Controls.Add(this.rbMulDist);
			this.gpMulti.Controls.Add(this.rbMulCount);
			this.gpMulti.Location = new System.Drawing.Point(112, 162);
			this.gpMulti.Name = "gpMulti";
			this.gpMulti.Size = new System.Drawing.Size(89, 43);
			this.gpMulti.TabIndex = 0;
			// 
			// rbMulDist
			// 
			this.rbMulDist.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbMulDist.BackColor = System.Drawing.Color.Transparent;
			this.rbMulDist.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbMulDist.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbMulDist.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbMulDist.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbMulDist.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbMulDist.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbMulDist.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbMulDist.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbMulDist.CornerRadius = 4;
			this.rbMulDist.FadeIn = 30;
			this.rbMulDist.FadeOut = 30;
			this.rbMulDist.FlatAppearance.BorderSize = 0;
			this.rbMulDist.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbMulDist.ImageSize = new System.Drawing.Size(31, 24);
			this.rbMulDist.Location = new System.Drawing.Point(45, 3);
			this.rbMulDist.Name = "rbMulDist";
			this.rbMulDist.Size = new System.Drawing.Size(41, 37);
			this.rbMulDist.TabIndex = 64;
			this.rbMulDist.UseVisualStyleBackColor = false;
			this.rbMulDist.CheckedChanged += new System.EventHandler(this.MultiSegmentModeCheckChanged);
			// 
			// rbMulCount
			// 
			this.rbMulCount.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbMulCount.BackColor = System.Drawing.Color.Transparent;
			this.rbMulCount.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbMulCount.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbMulCount.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbMulCount.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbMulCount.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbMulCount.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbMulCount.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbMulCount.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbMulCount.Checked = true;
			this.rbMulCount.CornerRadius = 4;
			this.rbMulCount.FadeIn = 30;
			this.rbMulCount.FadeOut = 30;
			this.rbMulCount.FlatAppearance.BorderSize = 0;
			this.rbMulCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbMulCount.ImageSize = new System.Drawing.Size(31, 24);
			this.rbMulCount.Location = new System.Drawing.Point(3, 3);
			this.rbMulCount.Name = "rbMulCount";
			this.rbMulCount.Size = new System.Drawing.Size(41, 37);
			this.rbMulCount.TabIndex = 64;
			this.rbMulCount.TabStop = true;
			this.rbMulCount.UseVisualStyleBackColor = false;
			this.rbMulCount.CheckedChanged += new System.EventHandler(this.MultiSegmentModeCheckChanged);
			// 
			// cbLockOutline
			// 
			this.cbLockOutline.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbLockOutline.BackColor = System.Drawing.Color.Transparent;
			this.cbLockOutline.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.cbLockOutline.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.cbLockOutline.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.cbLockOutline.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.cbLockOutline.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.cbLockOutline.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.cbLockOutline.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.cbLockOutline.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.cbLockOutline.Checked = true;
			this.cbLockOutline.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbLockOutline.CornerRadius = 4;
			this.cbLockOutline.FadeIn = 30;
			this.cbLockOutline.FadeOut = 30;
			this.cbLockOutline.FlatAppearance.BorderSize = 0;
			this.cbLockOutline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbLockOutline.ImageSize = new System.Drawing.Size(33, 42);
			this.cbLockOutline.Location = new System.Drawing.Point(139, 3);
			this.cbLockOutline.Name = "cbLockOutline";
			this.cbLockOutline.Size = new System.Drawing.Size(62, 47);
			this.cbLockOutline.TabIndex = 66;
			this.cbLockOutline.UseVisualStyleBackColor = false;
			this.cbLockOutline.Visible = false;
			this.cbLockOutline.CheckedChanged += new System.EventHandler(this.cbLockOutline_CheckedChanged);
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.btnDelete.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.btnDelete.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.btnDelete.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnDelete.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnDelete.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.btnDelete.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.btnDelete.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.btnDelete.CornerRadius = 4;
			this.btnDelete.FadeIn = 30;
			this.btnDelete.FadeOut = 30;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.ImageSize = new System.Drawing.Size(62, 47);
			this.btnDelete.Location = new System.Drawing.Point(71, 3);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(62, 47);
			this.btnDelete.TabIndex = 65;
			this.btnDelete.UseVisualStyleBackColor = false;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// rbVerSegment
			// 
			this.rbVerSegment.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbVerSegment.BackColor = System.Drawing.Color.Transparent;
			this.rbVerSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbVerSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbVerSegment.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbVerSegment.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbVerSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbVerSegment.CornerRadius = 4;
			this.rbVerSegment.FadeIn = 30;
			this.rbVerSegment.FadeOut = 30;
			this.rbVerSegment.FlatAppearance.BorderSize = 0;
			this.rbVerSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbVerSegment.ImageSize = new System.Drawing.Size(48, 40);
			this.rbVerSegment.Location = new System.Drawing.Point(72, 109);
			this.rbVerSegment.Name = "rbVerSegment";
			this.rbVerSegment.Size = new System.Drawing.Size(62, 47);
			this.rbVerSegment.TabIndex = 64;
			this.rbVerSegment.TabStop = true;
			this.rbVerSegment.UseVisualStyleBackColor = false;
			this.rbVerSegment.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbHorSegment
			// 
			this.rbHorSegment.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbHorSegment.BackColor = System.Drawing.Color.Transparent;
			this.rbHorSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbHorSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbHorSegment.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbHorSegment.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbHorSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbHorSegment.CornerRadius = 4;
			this.rbHorSegment.FadeIn = 30;
			this.rbHorSegment.FadeOut = 30;
			this.rbHorSegment.FlatAppearance.BorderSize = 0;
			this.rbHorSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbHorSegment.ImageSize = new System.Drawing.Size(48, 32);
			this.rbHorSegment.Location = new System.Drawing.Point(71, 56);
			this.rbHorSegment.Name = "rbHorSegment";
			this.rbHorSegment.Size = new System.Drawing.Size(62, 47);
			this.rbHorSegment.TabIndex = 64;
			this.rbHorSegment.TabStop = true;
			this.rbHorSegment.UseVisualStyleBackColor = false;
			this.rbHorSegment.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbHorMulti
			// 
			this.rbHorMulti.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbHorMulti.BackColor = System.Drawing.Color.Transparent;
			this.rbHorMulti.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbHorMulti.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbHorMulti.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbHorMulti.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorMulti.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorMulti.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbHorMulti.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorMulti.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbHorMulti.CornerRadius = 4;
			this.rbHorMulti.FadeIn = 30;
			this.rbHorMulti.FadeOut = 30;
			this.rbHorMulti.FlatAppearance.BorderSize = 0;
			this.rbHorMulti.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbHorMulti.ImageSize = new System.Drawing.Size(42, 28);
			this.rbHorMulti.Location = new System.Drawing.Point(58, 162);
			this.rbHorMulti.Name = "rbHorMulti";
			this.rbHorMulti.Size = new System.Drawing.Size(48, 43);
			this.rbHorMulti.TabIndex = 64;
			this.rbHorMulti.TabStop = true;
			this.rbHorMulti.UseVisualStyleBackColor = false;
			this.rbHorMulti.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbVerMulti
			// 
			this.rbVerMulti.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbVerMulti.BackColor = System.Drawing.Color.Transparent;
			this.rbVerMulti.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbVerMulti.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbVerMulti.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbVerMulti.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerMulti.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerMulti.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbVerMulti.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerMulti.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbVerMulti.CornerRadius = 4;
			this.rbVerMulti.FadeIn = 30;
			this.rbVerMulti.FadeOut = 30;
			this.rbVerMulti.FlatAppearance.BorderSize = 0;
			this.rbVerMulti.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbVerMulti.ImageSize = new System.Drawing.Size(42, 28);
			this.rbVerMulti.Location = new System.Drawing.Point(4, 162);
			this.rbVerMulti.Name = "rbVerMulti";
			this.rbVerMulti.Size = new System.Drawing.Size(48, 43);
			this.rbVerMulti.TabIndex = 64;
			this.rbVerMulti.TabStop = true;
			this.rbVerMulti.UseVisualStyleBackColor = false;
			this.rbVerMulti.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbVerNc
			// 
			this.rbVerNc.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbVerNc.BackColor = System.Drawing.Color.Transparent;
			this.rbVerNc.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbVerNc.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbVerNc.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbVerNc.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerNc.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerNc.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbVerNc.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbVerNc.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbVerNc.CornerRadius = 4;
			this.rbVerNc.FadeIn = 30;
			this.rbVerNc.FadeOut = 30;
			this.rbVerNc.FlatAppearance.BorderSize = 0;
			this.rbVerNc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbVerNc.ImageSize = new System.Drawing.Size(48, 40);
			this.rbVerNc.Location = new System.Drawing.Point(4, 109);
			this.rbVerNc.Name = "rbVerNc";
			this.rbVerNc.Size = new System.Drawing.Size(62, 47);
			this.rbVerNc.TabIndex = 64;
			this.rbVerNc.TabStop = true;
			this.rbVerNc.UseVisualStyleBackColor = false;
			this.rbVerNc.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbArcSegment
			// 
			this.rbArcSegment.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbArcSegment.BackColor = System.Drawing.Color.Transparent;
			this.rbArcSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbArcSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbArcSegment.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbArcSegment.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbArcSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbArcSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbArcSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbArcSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbArcSegment.CornerRadius = 4;
			this.rbArcSegment.FadeIn = 30;
			this.rbArcSegment.FadeOut = 30;
			this.rbArcSegment.FlatAppearance.BorderSize = 0;
			this.rbArcSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbArcSegment.ImageSize = new System.Drawing.Size(48, 32);
			this.rbArcSegment.Location = new System.Drawing.Point(140, 109);
			this.rbArcSegment.Name = "rbArcSegment";
			this.rbArcSegment.Size = new System.Drawing.Size(62, 47);
			this.rbArcSegment.TabIndex = 64;
			this.rbArcSegment.TabStop = true;
			this.rbArcSegment.UseVisualStyleBackColor = false;
			this.rbArcSegment.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbFreeSegment
			// 
			this.rbFreeSegment.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbFreeSegment.BackColor = System.Drawing.Color.Transparent;
			this.rbFreeSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbFreeSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbFreeSegment.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbFreeSegment.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbFreeSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbFreeSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbFreeSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbFreeSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbFreeSegment.CornerRadius = 4;
			this.rbFreeSegment.FadeIn = 30;
			this.rbFreeSegment.FadeOut = 30;
			this.rbFreeSegment.FlatAppearance.BorderSize = 0;
			this.rbFreeSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbFreeSegment.ImageSize = new System.Drawing.Size(62, 47);
			this.rbFreeSegment.Location = new System.Drawing.Point(139, 56);
			this.rbFreeSegment.Name = "rbFreeSegment";
			this.rbFreeSegment.Size = new System.Drawing.Size(62, 47);
			this.rbFreeSegment.TabIndex = 64;
			this.rbFreeSegment.TabStop = true;
			this.rbFreeSegment.UseVisualStyleBackColor = false;
			this.rbFreeSegment.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbHorNc
			// 
			this.rbHorNc.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbHorNc.BackColor = System.Drawing.Color.Transparent;
			this.rbHorNc.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbHorNc.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbHorNc.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbHorNc.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorNc.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorNc.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbHorNc.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbHorNc.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbHorNc.CornerRadius = 4;
			this.rbHorNc.FadeIn = 30;
			this.rbHorNc.FadeOut = 30;
			this.rbHorNc.FlatAppearance.BorderSize = 0;
			this.rbHorNc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbHorNc.ImageSize = new System.Drawing.Size(48, 32);
			this.rbHorNc.Location = new System.Drawing.Point(3, 56);
			this.rbHorNc.Name = "rbHorNc";
			this.rbHorNc.Size = new System.Drawing.Size(62, 47);
			this.rbHorNc.TabIndex = 64;
			this.rbHorNc.TabStop = true;
			this.rbHorNc.UseVisualStyleBackColor = false;
			this.rbHorNc.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// rbSelection
			// 
			this.rbSelection.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbSelection.BackColor = System.Drawing.Color.Transparent;
			this.rbSelection.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			this.rbSelection.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			this.rbSelection.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbSelection.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbSelection.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbSelection.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
			this.rbSelection.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
			this.rbSelection.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			this.rbSelection.Checked = true;
			this.rbSelection.CornerRadius = 4;
			this.rbSelection.FadeIn = 30;
			this.rbSelection.FadeOut = 30;
			this.rbSelection.FlatAppearance.BorderSize = 0;
			this.rbSelection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbSelection.ImageSize = new System.Drawing.Size(62, 47);
			this.rbSelection.Location = new System.Drawing.Point(3, 3);
			this.rbSelection.Name = "rbSelection";
			this.rbSelection.Size = new System.Drawing.Size(62, 47);
			this.rbSelection.TabIndex = 64;
			this.rbSelection.TabStop = true;
			this.rbSelection.UseVisualStyleBackColor = false;
			this.rbSelection.CheckedChanged += new System.EventHandler(this.ToolButtonSelectionChanged);
			// 
			// GridManagerDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(881, 507);
			this.Controls.Add(this.splitContainer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GridManagerDialog";
			this.ShowIcon = false;
			this.Text = "Complex Grid Definition";
			this.splitContainer.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.panelEx1.ResumeLayout(false);
			this.donePanel.ResumeLayout(false);
			this.gpTools.ResumeLayout(false);
			this.gpTools.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbNumOfSegments)).EndInit();
			this.gpMulti.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private DevComponents.DotNetBar.Controls.GroupPanel gpTools;
		private Welnevan.UIControls.GradientRadioButton rbSelection;
		private Welnevan.UIControls.GradientPushButton btnDelete;
		private Welnevan.UIControls.GradientCheckButton cbLockOutline;
		private Welnevan.UIControls.GradientRadioButton rbVerSegment;
		private Welnevan.UIControls.GradientRadioButton rbHorSegment;
		private Welnevan.UIControls.GradientRadioButton rbVerNc;
		private Welnevan.UIControls.GradientRadioButton rbFreeSegment;
		private Welnevan.UIControls.GradientRadioButton rbHorNc;
		private Welnevan.UIControls.GradientRadioButton rbArcSegment;
		private Welnevan.UIControls.GradientRadioButton rbHorMulti;
		private Welnevan.UIControls.GradientRadioButton rbVerMulti;
		private System.Windows.Forms.Panel gpMulti;
		private Welnevan.UIControls.GradientRadioButton rbMulDist;
		private Welnevan.UIControls.GradientRadioButton rbMulCount;
		private DevComponents.DotNetBar.LabelX lblNumOfSegments;
		private DevComponents.Editors.IntegerInput tbNumOfSegments;
		private Welnevan.UIControls.LimitedTextBox tbDistance;
		private DevComponents.DotNetBar.LabelX lblDistance;
		private System.Windows.Forms.Panel donePanel;
		private DevComponents.DotNetBar.ButtonX btnDone;
		private Welnevan.UIControls.GradientPushButton btnRedo;
		private Welnevan.UIControls.GradientPushButton btnUndo;
	}
}
