/*
 * Configures the technical-data, statics and designer-tab controls, wires their event handlers,
 * then resumes layout for every container.
 */
using DevComponents.DotNetBar;
using HPermissionManagement;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable : System.Windows.Forms.UserControl, HIPermission
    {
        void InitializeComponentPart5()
        {
            this.cbBreathingGlass.AutoSize = true;
            this.cbBreathingGlass.BackColor = System.Drawing.Color.Transparent;
            // 
            // cbBreathingGlass.BackgroundStyle
            // 
            this.cbBreathingGlass.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbBreathingGlass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbBreathingGlass.Location = new System.Drawing.Point(3, 34);
            this.cbBreathingGlass.MaximumSize = new System.Drawing.Size(0, 20);
            this.cbBreathingGlass.MinimumSize = new System.Drawing.Size(0, 20);
            this.cbBreathingGlass.Name = "cbBreathingGlass";
            this.cbBreathingGlass.Size = new System.Drawing.Size(132, 20);
            this.cbBreathingGlass.TabIndex = 5;
            this.cbBreathingGlass.Text = "__Breathing glass";
            this.cbBreathingGlass.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.cbBreathingGlass.CheckedChanged += new System.EventHandler(this.cbBreathingGlass_CheckedChanged);
            // 
            // cbSpacerGlass
            // 
            this.cbSpacerGlass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSpacerGlass.FormattingEnabled = true;
            this.cbSpacerGlass.Location = new System.Drawing.Point(235, 34);
            this.cbSpacerGlass.Name = "cbSpacerGlass";
            this.cbSpacerGlass.Size = new System.Drawing.Size(411, 24);
            this.cbSpacerGlass.TabIndex = 6;
            this.cbSpacerGlass.Leave += new System.EventHandler(this.cbSpacerGlass_Leave);
            // 
            // pRightTechnicalData
            // 
            this.pRightTechnicalData.AutoScroll = true;
            this.pRightTechnicalData.AutoSize = true;
            this.pRightTechnicalData.BackColor = System.Drawing.SystemColors.Window;
            this.pRightTechnicalData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pRightTechnicalData.Location = new System.Drawing.Point(3, 498);
            this.pRightTechnicalData.MinimumSize = new System.Drawing.Size(100, 0);
            this.pRightTechnicalData.Name = "pRightTechnicalData";
            this.pRightTechnicalData.Size = new System.Drawing.Size(659, 33);
            this.pRightTechnicalData.TabIndex = 1;
            // 
            // pLeftTechnicalData
            // 
            this.pLeftTechnicalData.AutoSize = true;
            this.pLeftTechnicalData.ColumnCount = 1;
            this.pLeftTechnicalData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pLeftTechnicalData.Controls.Add(this.gbSolarFactorUw, 0, 0);
            this.pLeftTechnicalData.Controls.Add(this.gbStatics, 0, 1);
            this.pLeftTechnicalData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pLeftTechnicalData.Location = new System.Drawing.Point(3, 3);
            this.pLeftTechnicalData.Name = "pLeftTechnicalData";
            this.pLeftTechnicalData.RowCount = 2;
            this.pLeftTechnicalData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pLeftTechnicalData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pLeftTechnicalData.Size = new System.Drawing.Size(380, 534);
            this.pLeftTechnicalData.TabIndex = 3;
            // 
            // gbSolarFactorUw
            // 
            this.gbSolarFactorUw.AutoSize = true;
            this.gbSolarFactorUw.Controls.Add(this.dlgSolarFactorUw);
            this.gbSolarFactorUw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSolarFactorUw.Location = new System.Drawing.Point(5, 5);
            this.gbSolarFactorUw.Margin = new System.Windows.Forms.Padding(5);
            this.gbSolarFactorUw.MaximumSize = new System.Drawing.Size(410, 0);
            this.gbSolarFactorUw.MinimumSize = new System.Drawing.Size(370, 0);
            this.gbSolarFactorUw.Name = "gbSolarFactorUw";
            this.gbSolarFactorUw.Padding = new System.Windows.Forms.Padding(5);
            this.gbSolarFactorUw.Size = new System.Drawing.Size(370, 209);
            this.gbSolarFactorUw.TabIndex = 10;
            this.gbSolarFactorUw.TabStop = false;
            this.gbSolarFactorUw.Text = "__Solar factor Uw";
            // 
            // dlgSolarFactorUw
            // 
            this.dlgSolarFactorUw.AutoSize = true;
            this.dlgSolarFactorUw.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.dlgSolarFactorUw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dlgSolarFactorUw.Location = new System.Drawing.Point(5, 20);
            this.dlgSolarFactorUw.Margin = new System.Windows.Forms.Padding(5);
            this.dlgSolarFactorUw.MinimumSize = new System.Drawing.Size(0, 173);
            this.dlgSolarFactorUw.Name = "dlgSolarFactorUw";
            this.dlgSolarFactorUw.Size = new System.Drawing.Size(360, 184);
            this.dlgSolarFactorUw.TabIndex = 0;
            this.dlgSolarFactorUw.Load += new System.EventHandler(this.dlgSolarFactorUw_Load);
            // 
            // gbStatics
            // 
            this.gbStatics.AutoSize = true;
            this.gbStatics.Controls.Add(this.tableLayoutPanel31);
            this.gbStatics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbStatics.Location = new System.Drawing.Point(3, 222);
            this.gbStatics.MaximumSize = new System.Drawing.Size(410, 54);
            this.gbStatics.MinimumSize = new System.Drawing.Size(370, 64);
            this.gbStatics.Name = "gbStatics";
            this.gbStatics.Padding = new System.Windows.Forms.Padding(5);
            this.gbStatics.Size = new System.Drawing.Size(374, 64);
            this.gbStatics.TabIndex = 11;
            this.gbStatics.TabStop = false;
            this.gbStatics.Text = "__Statics";
            // 
            // tableLayoutPanel31
            // 
            this.tableLayoutPanel31.AutoSize = true;
            this.tableLayoutPanel31.ColumnCount = 6;
            this.tableLayoutPanel31.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel31.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel31.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel31.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel31.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel31.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel31.Controls.Add(this.dtbDeflectionAbsolute, 0, 0);
            this.tableLayoutPanel31.Controls.Add(this.lLValue, 3, 0);
            this.tableLayoutPanel31.Controls.Add(this.velranexLabel20, 4, 0);
            this.tableLayoutPanel31.Controls.Add(this.dtbDeflectionRelative, 5, 0);
            this.tableLayoutPanel31.Controls.Add(this.velranexLabel12, 2, 0);
            this.tableLayoutPanel31.Controls.Add(this.lEdgeDeflection, 0, 0);
            this.tableLayoutPanel31.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel31.Location = new System.Drawing.Point(5, 20);
            this.tableLayoutPanel31.MinimumSize = new System.Drawing.Size(0, 32);
            this.tableLayoutPanel31.Name = "tableLayoutPanel31";
            this.tableLayoutPanel31.RowCount = 1;
            this.tableLayoutPanel31.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel31.Size = new System.Drawing.Size(364, 39);
            this.tableLayoutPanel31.TabIndex = 0;
            // 
            // dtbDeflectionAbsolute
            // 
            this.dtbDeflectionAbsolute.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbDeflectionAbsolute.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbDeflectionAbsolute.DisabledBackColor = System.Drawing.Color.White;
            this.dtbDeflectionAbsolute.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbDeflectionAbsolute.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbDeflectionAbsolute.Location = new System.Drawing.Point(154, 3);
            this.dtbDeflectionAbsolute.MinimumSize = new System.Drawing.Size(4, 20);
            this.dtbDeflectionAbsolute.Name = "dtbDeflectionAbsolute";
            this.dtbDeflectionAbsolute.Size = new System.Drawing.Size(44, 35);
            this.dtbDeflectionAbsolute.TabIndex = 67;
            this.dtbDeflectionAbsolute.Text = "0.00";
            this.dtbDeflectionAbsolute.Value = 0;
            this.dtbDeflectionAbsolute.WordWrap = false;
            // 
            // lLValue
            // 
            this.lLValue.AutoSize = true;
            this.lLValue.BackColor = System.Drawing.Color.Transparent;
            // 
            // lLValue.BackgroundStyle
            // 
            this.lLValue.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lLValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lLValue.Location = new System.Drawing.Point(234, 3);
            this.lLValue.MinimumSize = new System.Drawing.Size(0, 15);
            this.lLValue.Name = "lLValue";
            this.lLValue.Size = new System.Drawing.Size(10, 17);
            this.lLValue.TabIndex = 66;
            this.lLValue.Text = "L";
            // 
            // lLValue.TextAlignment
            // 
            this.lLValue.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // velranexLabel20
            // 
            this.velranexLabel20.AutoSize = true;
            this.velranexLabel20.BackColor = System.Drawing.Color.Transparent;
            // 
            // velranexLabel20.BackgroundStyle
            // 
            this.velranexLabel20.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.velranexLabel20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velranexLabel20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.velranexLabel20.Location = new System.Drawing.Point(250, 3);
            this.velranexLabel20.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabel20.Name = "velranexLabel20";
            this.velranexLabel20.Size = new System.Drawing.Size(6, 17);
            this.velranexLabel20.TabIndex = 60;
            this.velranexLabel20.Text = @"\";
            // 
            // dtbDeflectionRelative
            // 
            this.dtbDeflectionRelative.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbDeflectionRelative.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbDeflectionRelative.DisabledBackColor = System.Drawing.Color.White;
            this.dtbDeflectionRelative.Dock = System.Windows.Forms.DockStyle.Left;
            this.dtbDeflectionRelative.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbDeflectionRelative.Location = new System.Drawing.Point(262, 3);
            this.dtbDeflectionRelative.MinimumSize = new System.Drawing.Size(10, 20);
            this.dtbDeflectionRelative.Name = "dtbDeflectionRelative";
            this.dtbDeflectionRelative.Size = new System.Drawing.Size(62, 35);
            this.dtbDeflectionRelative.TabIndex = 57;
            this.dtbDeflectionRelative.Text = "0.00";
            this.dtbDeflectionRelative.Value = 0;
            this.dtbDeflectionRelative.WordWrap = false;
            // 
            // velranexLabel12
            // 
            this.velranexLabel12.AutoSize = true;
            this.velranexLabel12.BackColor = System.Drawing.Color.Transparent;
            // 
            // velranexLabel12.BackgroundStyle
            // 
            this.velranexLabel12.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.velranexLabel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velranexLabel12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.velranexLabel12.Location = new System.Drawing.Point(204, 3);
            this.velranexLabel12.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabel12.Name = "velranexLabel12";
            this.velranexLabel12.Size = new System.Drawing.Size(24, 17);
            this.velranexLabel12.TabIndex = 65;
            this.velranexLabel12.Text = "mm";
            // 
            // lEdgeDeflection
            // 
            this.lEdgeDeflection.AutoSize = true;
            this.lEdgeDeflection.BackColor = System.Drawing.Color.Transparent;
            // 
            // lEdgeDeflection.BackgroundStyle
            // 
            this.lEdgeDeflection.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lEdgeDeflection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lEdgeDeflection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lEdgeDeflection.Location = new System.Drawing.Point(3, 3);
            this.lEdgeDeflection.MinimumSize = new System.Drawing.Size(0, 15);
            this.lEdgeDeflection.Name = "lEdgeDeflection";
            this.lEdgeDeflection.Size = new System.Drawing.Size(145, 17);
            this.lEdgeDeflection.TabIndex = 64;
            this.lEdgeDeflection.Text = "__Panel edge deflection:";
            // 
            // tbDesigner
            // 
            this.tbDesigner.Controls.Add(this.sHorizontalSpliter);
            this.tbDesigner.Controls.Add(this.tsDesigner);
            this.tbDesigner.Location = new System.Drawing.Point(4, 25);
            this.tbDesigner.Name = "tbDesigner";
            this.tbDesigner.Padding = new System.Windows.Forms.Padding(3);
            this.tbDesigner.Size = new System.Drawing.Size(841, 546);
            this.tbDesigner.TabIndex = 3;
            this.tbDesigner.Text = "_Designer";
            this.tbDesigner.UseVisualStyleBackColor = true;
            // 
            // sHorizontalSpliter
            // 
            this.sHorizontalSpliter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sHorizontalSpliter.Location = new System.Drawing.Point(3, 34);
            this.sHorizontalSpliter.Name = "sHorizontalSpliter";
            // 
            // sHorizontalSpliter.Panel1
            // 
            this.sHorizontalSpliter.Panel1.Controls.Add(this.gvPanelsViewer);
            this.sHorizontalSpliter.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.splitContainer2_Panel1_MouseMove);
            // 
            // sHorizontalSpliter.Panel2
            // 
            this.sHorizontalSpliter.Panel2.Controls.Add(this.gvPanelsVerticalViewer);
            this.sHorizontalSpliter.Size = new System.Drawing.Size(835, 509);
            this.sHorizontalSpliter.SplitterDistance = 413;
            this.sHorizontalSpliter.TabIndex = 2;
            // 
            // gvPanelsViewer
            // 
            this.gvPanelsViewer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gvPanelsViewer.BackColor = System.Drawing.Color.Gray;
            this.gvPanelsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvPanelsViewer.Location = new System.Drawing.Point(0, 0);
            this.gvPanelsViewer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gvPanelsViewer.Mode3D = true;
            this.gvPanelsViewer.Name = "gvPanelsViewer";
            this.gvPanelsViewer.Size = new System.Drawing.Size(413, 509);
            this.gvPanelsViewer.TabIndex = 0;
            this.gvPanelsViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvGeneralView_MouseDown);
            this.gvPanelsViewer.Resize += new System.EventHandler(this.gvPanelsViewer_Resize);
            // 
            // gvPanelsVerticalViewer
            // 
            this.gvPanelsVerticalViewer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gvPanelsVerticalViewer.BackColor = System.Drawing.Color.Gray;
            this.gvPanelsVerticalViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvPanelsVerticalViewer.Location = new System.Drawing.Point(0, 0);
            this.gvPanelsVerticalViewer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gvPanelsVerticalViewer.Mode3D = true;
            this.gvPanelsVerticalViewer.Name = "gvPanelsVerticalViewer";
            this.gvPanelsVerticalViewer.Size = new System.Drawing.Size(418, 509);
            this.gvPanelsVerticalViewer.TabIndex = 0;
            this.gvPanelsVerticalViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvGeneralView_MouseDown);
            this.gvPanelsVerticalViewer.Resize += new System.EventHandler(this.gvPanelsVerticalViewer_Resize);
            // 
            // tsDesigner
            // 
            this.tsDesigner.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tsDesigner.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddOutsideImage,
            this.tsbAddInsideImage,
            this.toolStripSeparator1,
            this.tsbRotateRearImage,
            this.tsbMirrorRearImage,
            this.tsbRemoveSelectedImage});
            this.tsDesigner.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tsDesigner.Location = new System.Drawing.Point(3, 3);
            this.tsDesigner.Name = "tsDesigner";
            this.tsDesigner.Size = new System.Drawing.Size(835, 31);
            this.tsDesigner.TabIndex = 1;
            // 
            // tsbAddOutsideImage
            // 
            this.tsbAddOutsideImage.Image = global::HDialogs.Properties.Resources.Plus_32;
            this.tsbAddOutsideImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddOutsideImage.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.tsbAddOutsideImage.Name = "tsbAddOutsideImage";
            this.tsbAddOutsideImage.Size = new System.Drawing.Size(146, 28);
            this.tsbAddOutsideImage.Text = "__Outside image";
            this.tsbAddOutsideImage.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.tsbAddOutsideImage.Click += new System.EventHandler(this.tsbAddOutsideImage_Click);
            // 
            // tsbAddInsideImage
            // 
            this.tsbAddInsideImage.Image = global::HDialogs.Properties.Resources.Plus_32;
            this.tsbAddInsideImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddInsideImage.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.tsbAddInsideImage.Name = "tsbAddInsideImage";
            this.tsbAddInsideImage.Size = new System.Drawing.Size(134, 28);
            this.tsbAddInsideImage.Text = "__Inside image";
            this.tsbAddInsideImage.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.tsbAddInsideImage.Click += new System.EventHandler(this.tsbAddInsideImage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbRotateRearImage
            // 
            this.tsbRotateRearImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRotateRearImage.Enabled = false;
            this.tsbRotateRearImage.Image = global::HDialogs.Properties.Resources.rotate;
            this.tsbRotateRearImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRotateRearImage.Name = "tsbRotateRearImage";
            this.tsbRotateRearImage.Size = new System.Drawing.Size(28, 28);
            this.tsbRotateRearImage.Text = "_Rotate selected image";
            this.tsbRotateRearImage.Click += new System.EventHandler(this.tsbRotateRearImage_Click);
            // 
            // tsbMirrorRearImage
            // 
            this.tsbMirrorRearImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMirrorRearImage.Enabled = false;
            this.tsbMirrorRearImage.Image = global::HDialogs.Properties.Resources.mirror;
            this.tsbMirrorRearImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMirrorRearImage.Name = "tsbMirrorRearImage";
            this.tsbMirrorRearImage.Size = new System.Drawing.Size(28, 28);
            this.tsbMirrorRearImage.Text = "_Mirror selected image";
            this.tsbMirrorRearImage.Click += new System.EventHandler(this.tsbMirrorRearImage_Click);
            // 
            // tsbRemoveSelectedImage
            // 
            this.tsbRemoveSelectedImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRemoveSelectedImage.Enabled = false;
            this.tsbRemoveSelectedImage.Image = global::HDialogs.Properties.Resources.Delete_32;
            this.tsbRemoveSelectedImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRemoveSelectedImage.Name = "tsbRemoveSelectedImage";
            this.tsbRemoveSelectedImage.Size = new System.Drawing.Size(28, 28);
            this.tsbRemoveSelectedImage.Text = "_Remove selected image";
            this.tsbRemoveSelectedImage.Click += new System.EventHandler(this.tsbRemoveSelectedImage_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Text = "Thickness";
            this.columnHeader1.Width.Absolute = 80;
            // 
            // cmColumnEdit
            // 
            this.cmColumnEdit.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmColumnEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAppendColumn,
            this.tsInserColumn,
            this.tlDeleteColumn,
            this.tsEditColumn});
            this.cmColumnEdit.Name = "cmColumnEdit";
            this.cmColumnEdit.Size = new System.Drawing.Size(70, 92);
            // 
            // tsAppendColumn
            // 
            this.tsAppendColumn.Name = "tsAppendColumn";
            this.tsAppendColumn.Size = new System.Drawing.Size(69, 22);
            // 
            // tsInserColumn
            // 
            this.tsInserColumn.Name = "tsInserColumn";
            this.tsInserColumn.Size = new System.Drawing.Size(69, 22);
            // 
            // tlDeleteColumn
            // 
            this.tlDeleteColumn.Name = "tlDeleteColumn";
            this.tlDeleteColumn.Size = new System.Drawing.Size(69, 22);
            // 
            // tsEditColumn
            // 
            this.tsEditColumn.Name = "tsEditColumn";
            this.tsEditColumn.Size = new System.Drawing.Size(69, 22);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width.Absolute = 150;
            this.columnHeader2.Width.AutoSize = true;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Name = "columnHeader3";
            this.columnHeader3.Text = "Material";
            this.columnHeader3.Width.Absolute = 180;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Name = "columnHeader4";
            this.columnHeader4.Text = "Weight [kg/m²]";
            this.columnHeader4.Width.Absolute = 90;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Name = "columnHeader5";
            this.columnHeader5.Text = "Color";
            this.columnHeader5.Width.Absolute = 220;
            // 
            // cmRowEdit
            // 
            this.cmRowEdit.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmRowEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlAppendLine,
            this.tsInsertLine,
            this.tsNewLine,
            this.tsDeleteLine,
            this.tsRepeatLine,
            this.tsEditLine});
            this.cmRowEdit.Name = "cmRowEdit";
            this.cmRowEdit.Size = new System.Drawing.Size(160, 148);
            // 
            // tlAppendLine
            // 
            this.tlAppendLine.Name = "tlAppendLine";
            this.tlAppendLine.Size = new System.Drawing.Size(159, 24);
            this.tlAppendLine.Text = "Append line";
            // 
            // tsInsertLine
            // 
            this.tsInsertLine.Name = "tsInsertLine";
            this.tsInsertLine.Size = new System.Drawing.Size(159, 24);
            this.tsInsertLine.Text = "Insert line";
            // 
            // tsNewLine
            // 
            this.tsNewLine.Name = "tsNewLine";
            this.tsNewLine.Size = new System.Drawing.Size(159, 24);
            this.tsNewLine.Text = "New line";
            // 
            // tsDeleteLine
            // 
            this.tsDeleteLine.Name = "tsDeleteLine";
            this.tsDeleteLine.Size = new System.Drawing.Size(159, 24);
            this.tsDeleteLine.Text = "Delete line";
            // 
            // tsRepeatLine
            // 
            this.tsRepeatLine.Name = "tsRepeatLine";
            this.tsRepeatLine.Size = new System.Drawing.Size(159, 24);
            this.tsRepeatLine.Text = "Repeat line";
            // 
            // tsEditLine
            // 
            this.tsEditLine.Name = "tsEditLine";
            this.tsEditLine.Size = new System.Drawing.Size(159, 24);
            this.tsEditLine.Text = "Edit line";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "JPG|*.jpg|PNG|*.png";
            // 
            // Dlg_WU_GlassPanelTable
            // 
            this.AutoSize = true;
            this.Controls.Add(this.tbMain);
            this.Controls.Add(this.gbBasic);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(820, 565);
            this.Name = "Dlg_WU_GlassPanelTable";
            this.Size = new System.Drawing.Size(849, 661);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.Dlg_WU_GlassPanelTable_Layout);
            this.gbBasic.ResumeLayout(false);
            this.gbBasic.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tpCommercialData.ResumeLayout(false);
            this.tpCommercialData.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            this.tlCommercialDataCurrency.ResumeLayout(false);
            this.tlCommercialDataCurrency.PerformLayout();
            this.tlCommercialDataCurrency1.ResumeLayout(false);
            this.tlCommercialDataCurrency1.PerformLayout();
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.tableLayoutPanel20.ResumeLayout(false);
            this.tableLayoutPanel20.PerformLayout();
            this.tableLayoutPanel21.ResumeLayout(false);
            this.tableLayoutPanel21.PerformLayout();
            this.tlCPrice.ResumeLayout(false);
            this.tlCPrice.PerformLayout();
            this.gbAdditionalPrices.ResumeLayout(false);
            this.gbAdditionalPrices.PerformLayout();
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            this.gbIrregularShapedGlass.ResumeLayout(false);
            this.gbIrregularShapedGlass.PerformLayout();
            this.gbSurcharges.ResumeLayout(false);
            this.tbSurcharges.ResumeLayout(false);
            this.tpSurface.ResumeLayout(false);
            this.tpSurface.PerformLayout();
            this.tpHeightWidthRatio.ResumeLayout(false);
            this.tpHeightWidthRatio.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.gbSupplier.ResumeLayout(false);
            this.gbSupplier.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tlOrderNumber.ResumeLayout(false);
            this.tlOrderNumber.PerformLayout();
            this.gbCalculationVariable.ResumeLayout(false);
            this.gbCalculationVariable.PerformLayout();
            this.tplCalVar.ResumeLayout(false);
            this.tplCalVar.PerformLayout();
            this.gbPriceTable.ResumeLayout(false);
            this.gbPriceTable.PerformLayout();
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel19.ResumeLayout(false);
            this.tableLayoutPanel19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceTable)).EndInit();
            this.cmAddColumnRow.ResumeLayout(false);
            this.tbDefinition.ResumeLayout(false);
            this.spGeneral.Panel1.ResumeLayout(false);
            this.spGeneral.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spGeneral)).EndInit();
            this.spGeneral.ResumeLayout(false);
            this.tlpGeneralPanel.ResumeLayout(false);
            this.tlpGeneralPanel.PerformLayout();
            this.GRBOX_SwapingDimension.ResumeLayout(false);
            this.GRBOX_SwapingDimension.PerformLayout();
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.tlGeneral.ResumeLayout(false);
            this.tlpMaxHWRatio.ResumeLayout(false);
            this.tlTotalThickness.ResumeLayout(false);
            this.gbGeneralView.ResumeLayout(false);
            this.gbSummary.ResumeLayout(false);
            this.gbSummary.PerformLayout();
            this.tlpSummary.ResumeLayout(false);
            this.tlpSummary.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tCompositions)).EndInit();
            this.tbMain.ResumeLayout(false);
            this.tpTechnicalData.ResumeLayout(false);
            this.tpTechnicalData.PerformLayout();
            this.tlpTechnicalData.ResumeLayout(false);
            this.tlpTechnicalData.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.gbSurfaceFinishAndColor.ResumeLayout(false);
            this.gbSurfaceFinishAndColor.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.gbColor.ResumeLayout(false);
            this.gbColor.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel29.ResumeLayout(false);
            this.tableLayoutPanel29.PerformLayout();
            this.gbPanel.ResumeLayout(false);
            this.gbPanel.PerformLayout();
            this.tableLayoutPanel30.ResumeLayout(false);
            this.tableLayoutPanel30.PerformLayout();
            this.gbSurfaceFinishOnly.ResumeLayout(false);
            this.gbSurfaceFinishOnly.PerformLayout();
            this.gbGlass.ResumeLayout(false);
            this.gbGlass.PerformLayout();
            this.tableLayoutPanel27.ResumeLayout(false);
            this.tableLayoutPanel27.PerformLayout();
            this.pLeftTechnicalData.ResumeLayout(false);
            this.pLeftTechnicalData.PerformLayout();
            this.gbSolarFactorUw.ResumeLayout(false);
            this.gbSolarFactorUw.PerformLayout();
            this.gbStatics.ResumeLayout(false);
            this.gbStatics.PerformLayout();
            this.tableLayoutPanel31.ResumeLayout(false);
            this.tableLayoutPanel31.PerformLayout();
            this.tbDesigner.ResumeLayout(false);
            this.tbDesigner.PerformLayout();
            this.sHorizontalSpliter.Panel1.ResumeLayout(false);
            this.sHorizontalSpliter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sHorizontalSpliter)).EndInit();
            this.sHorizontalSpliter.ResumeLayout(false);
            this.tsDesigner.ResumeLayout(false);
            this.tsDesigner.PerformLayout();
            this.cmColumnEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.cmRowEdit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
