/*
 * A Windows Forms dialog, one part of a partial class, lists drawings in a grid with a check
 * column and lets the user pick outputs: print, PDF, DXF and DWG, each in its own check group.
 * Checking any output group enables the start button. Its click handler defers the work through
 * BeginInvoke to BT_PrintAll_DoClick. The filter, select-all and deselect-all buttons forward to
 * helper methods, and the select helpers keep m_NumberSelectedRows in step with the grid. Dispose
 * calls ReleaseUnmanagedResources on both its paths, and on closing the PDF report id is saved as
 * the user's default.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Windows.Forms;
using Kernel.dotnet;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using EvnoroComponents;
using Presentation.Winforms;
using System.Collections.Generic;
using HGraphicsViewerLib;
using DevComponents.DotNetBar;
using Presentation.Winforms.Translation;
using HColorSettingLib.Dxf;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using HColorSettingLib.Generator.Dxf;
using HColorSetting;

namespace Velranex {
    /// <summary>
    /// This class contains Drawings Selections and gives you possibility to generate
    /// output files
    /// </summary>
    public partial class Dlg_WF_DrawingSelection : Form {
        //***** Private fields
        unsafe private H_JobItemList* m_pJobItems;
        /// <summary>
        /// These fields are declared unsafe, so any code that reads or dereferences the pointers
        /// must itself run in an unsafe context.
        /// </summary>
        unsafe private H_DxfConfig* m_pDxfConfig;
        private HN_Manager m_pManager;
        unsafe private H_JobResultHandler* m_pJobResult;
        private HN_SelectItemList m_pSIListTextMode;
        private HN_SelectItemList m_pSIListVersions;
        unsafe private H_PrinterInformation* _printerInformation = null;
        unsafe private H_CadModulePrinter* _cadModulePrinter = null;

        bool m_bRetPrint;
        bool m_bRetDWG;
        bool m_bRetDXF;
        /// <summary>
        /// SelectAll sets this count and DeselectAll resets it. A single toggle in
        /// dgvDrawingsNames_CellClick leaves it unchanged.
        /// </summary>
        private int m_NumberSelectedRows;

        //designer fields
        private GroupBox gbDrawings;
        private DataGridView dgvDrawingsNames;
        private DataGridViewCheckBoxColumn ColChecked;
        private DataGridViewTextBoxColumn NbJobItem;
        private DataGridViewTextBoxColumn DrawingName;
        private GroupBox gbOutput;
        private VelranexCheckGroupBox CheckGroup_PDF;
        private Button BT_PDFPath;
        private TextBox TXT_PDFPath;
        private VelranexCheckGroupBox CheckGroup_DXF;
        private Button BT_DxfPath;
        private VelranexComboBox CB_DxfCoding;
        private TextBox TXT_DxfPath;
        private VelranexCheckGroupBox CheckGroup_DWG;
        private Button BT_DWGPath;
        private VelranexComboBox CB_DwgVersion;
        private TextBox TXT_DWGPath;
        private ProgressBar TSB_ProgressBar;
        private Label LabelFilter;
        private TextBox TextFilter;
        private Button velranexButtHelpFilter;
        private Button velranexButtApplyFilter;
        private Button velranexButtSelectAll;
        private Button velranexButtDeselectAll;
        private Panel panelEx1;
        private VelranexCheckGroupBox CheckGroup_Print;
        private ErrorProvider errorProvider1;
        private ErrorProvider errorProvider2;
        private SelectIDUserControl siducPrint;
        private SelectIDUserControl siducPDF;
        private Label LabeProcessingFile;
        private bool m_bRetPDF;
        private DataGridViewTextBoxColumn DrawingNbJobItem;
        private Button BT_PrintAll;
        private Button BT_Close;
        private Panel velranexPanelV21;
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        #region global helpers
        /// <summary>
        /// Path.Combine joins with a separator, so "C:\out" and "a.pdf" give "C:\out\a.pdf". If
        /// fileName is itself rooted, Path.Combine returns fileName alone.
        /// </summary>
        private string DisplayProcessingFile(string path, string fileName) {
            return Path.Combine(path, fileName);
        }

        /// Clean up any resources being used.
        private void DisposeManagedResources() {
            // InitializeComponent creates toolTip1 and both ErrorProviders with this container, so
            // disposing it disposes them too.
            if (components != null) { components.Dispose(); }
            ReleaseUnmanagedResources();
        }

        /// <summary>
        /// The grid and its columns are ReadOnly, so the check box cannot be edited directly. A
        /// click anywhere in a row toggles that row's column 0 (ColChecked) here instead.
        /// </summary>
        private void dgvDrawingsNames_CellClick(object sender, DataGridViewCellEventArgs e) {
            // The cell must hold a bool for this cast to succeed.
            Boolean isChecked = (Boolean)this.dgvDrawingsNames.Rows[e.RowIndex].Cells[0].Value;
            // The flip goes through an int: true gives 0, which gives false, and false gives 1,
            // which gives true.
            var newChecked = isChecked ? 0 : 1;
            this.dgvDrawingsNames.Rows[e.RowIndex].Cells[0].Value = newChecked != 0;
        }


        /// <summary> 
        /// Translate all components of the form
        /// </summary>
        private void Translate() {
            // Each TransStatic/TransGroupBox call takes a numeric key in the "WF_DRAWSEL" section
            // plus the control's current text or a "__" default.
            HN_Translation itf = new HN_Translation("WF_DRAWSEL");
            this.Text = itf.TransStatic(1, this.Text);
            this.gbDrawings.Text = itf.InitTranslateTransStatic(this.gbDrawings, 15, "__Selection");
            this.gbOutput.Text = itf.InitTranslateTransStatic(this.gbOutput, 3, this.gbOutput.Text);
            this.CheckGroup_Print.Text = itf.TransGroupBox(CheckGroup_Print, 4, this.CheckGroup_Print.Text);
            this.CheckGroup_DWG.Text = itf.TransGroupBox(this.CheckGroup_DWG, 5, this.CheckGroup_DWG.Text);
            this.CheckGroup_DXF.Text = itf.TransGroupBox(this.CheckGroup_DXF, 6, this.CheckGroup_DXF.Text);
            this.CheckGroup_PDF.Text = itf.TransGroupBox(this.CheckGroup_PDF, 7, this.CheckGroup_PDF.Text);
            this.BT_PrintAll.Text = itf.TransDefButton(24, this.BT_PrintAll.Text);
            this.BT_Close.Text = itf.TransDefButton(9, this.BT_Close.Text);
            this.LabelFilter.Text = itf.TransStatic(8, this.LabelFilter.Text);
            HN_Translation tooltipTranslation = new HN_Translation("TOOLTIP");
            if (null != tooltipTranslation) {
                toolTip1.SetToolTip(this.velranexButtHelpFilter, tooltipTranslation.TransStatic(5, "__Help"));
                toolTip1.SetToolTip(this.velranexButtSelectAll, tooltipTranslation.TransStatic(29, "__AddAll"));
                toolTip1.SetToolTip(this.velranexButtApplyFilter, tooltipTranslation.TransStatic(30, "__ApplyFilter"));
                toolTip1.SetToolTip(this.velranexButtDeselectAll, tooltipTranslation.TransStatic(28, "__RemoveAll"));
                tooltipTranslation.Dispose();
            }
            // This call has to run before itf is disposed on the next line.
            itf.InitEventOnTranslationControls(this.Controls);
            if (null != itf) itf.Dispose();
        }

        /// <summary>
        /// The start button is enabled only while at least one of the four output groups is
        /// checked. The same expression sits in all four CheckedChanged handlers, so a change to
        /// the rule must be made in each one.
        /// </summary>
        private void CheckGroup_Print_CheckedChanged(object sender, EventArgs e) {
            BT_PrintAll.Enabled = (CheckGroup_Print.Checked || CheckGroup_DWG.Checked || CheckGroup_DXF.Checked || CheckGroup_PDF.Checked) ? true : false;
        }

        private void BT_PrintAll_Click(object sender, EventArgs e) {
            // BeginInvoke posts the delegate to the form's message queue. The click handler
            // returns first, and BT_PrintAll_DoClick then runs later on the UI thread.
            MFCallBack callback = new MFCallBack(this.BT_PrintAll_DoClick);

            this.BeginInvoke(callback);
        }

        private void BT_Cancel_KeyDown(object sender, KeyEventArgs e) {
            // 27 is the Escape key code. Suppressing the key press stops further handling, and
            // setting DialogResult closes the form when it is shown modally.
            if (27 == e.KeyValue) {
                e.SuppressKeyPress = true;
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Open ProgressBar with Maximun value
        /// </summary>
        /// <param name="aMaximunValue">value</param>
        private void OpenProgressBar(Int32 aMaximunValue) {
            // Maximum is set before Value, so the reset to 0 stays within Minimum..Maximum, which
            // ProgressBar requires. With Step 1, each PerformStep advances by one item; for
            // example, 8 drawings give a Maximum of 8.
            TSB_ProgressBar.Maximum = aMaximunValue;
            TSB_ProgressBar.Minimum = 0;
            TSB_ProgressBar.Step = 1;
            TSB_ProgressBar.Value = 0;
            this.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Close ProgressBar
        /// </summary>
        private void CloseProgressBar() {
            // This restores the bar to a 0..100 range at zero and brings back the default cursor
            // after OpenProgressBar set the wait cursor.
            TSB_ProgressBar.Maximum = 100;
            TSB_ProgressBar.Minimum = 0;
            TSB_ProgressBar.Step = 1;
            TSB_ProgressBar.Value = 0;
            this.Cursor = Cursors.Default;
        }

        private void CheckGroup_PDF_CheckedChanged(object sender, EventArgs e) {
            BT_PrintAll.Enabled = (CheckGroup_Print.Checked || CheckGroup_DWG.Checked || CheckGroup_DXF.Checked || CheckGroup_PDF.Checked) ? true : false;
        }

        private void CheckGroup_DXF_CheckedChanged(object sender, EventArgs e) {
            BT_PrintAll.Enabled = (CheckGroup_Print.Checked || CheckGroup_DWG.Checked || CheckGroup_DXF.Checked || CheckGroup_PDF.Checked) ? true : false;
        }

        private void CheckGroup_DWG_CheckedChanged(object sender, EventArgs e) {
            BT_PrintAll.Enabled = (CheckGroup_Print.Checked || CheckGroup_DWG.Checked || CheckGroup_DXF.Checked || CheckGroup_PDF.Checked) ? true : false;
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_DrawingSelection));
            this.BT_Close = new System.Windows.Forms.Button();
            this.BT_PrintAll = new System.Windows.Forms.Button();
            this.velranexPanelV21 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbDrawings = new System.Windows.Forms.GroupBox();
            this.dgvDrawingsNames = new System.Windows.Forms.DataGridView();
            this.ColChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.NbJobItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DrawingName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbOutput = new System.Windows.Forms.GroupBox();
            this.CheckGroup_Print = new EvnoroComponents.VelranexCheckGroupBox();
            this.siducPrint = new Presentation.Winforms.SelectIDUserControl();
            this.CheckGroup_PDF = new EvnoroComponents.VelranexCheckGroupBox();
            this.siducPDF = new Presentation.Winforms.SelectIDUserControl();
            this.BT_PDFPath = new System.Windows.Forms.Button();
            this.TXT_PDFPath = new System.Windows.Forms.TextBox();
            this.CheckGroup_DXF = new EvnoroComponents.VelranexCheckGroupBox();
            this.BT_DxfPath = new System.Windows.Forms.Button();
            this.CB_DxfCoding = new EvnoroComponents.VelranexComboBox();
            this.TXT_DxfPath = new System.Windows.Forms.TextBox();
            this.CheckGroup_DWG = new EvnoroComponents.VelranexCheckGroupBox();
            this.BT_DWGPath = new System.Windows.Forms.Button();
            this.CB_DwgVersion = new EvnoroComponents.VelranexComboBox();
            this.TXT_DWGPath = new System.Windows.Forms.TextBox();
            this.TSB_ProgressBar = new System.Windows.Forms.ProgressBar();
            this.LabelFilter = new System.Windows.Forms.Label();
            this.TextFilter = new System.Windows.Forms.TextBox();
            this.velranexButtHelpFilter = new System.Windows.Forms.Button();
            this.velranexButtApplyFilter = new System.Windows.Forms.Button();
            this.velranexButtSelectAll = new System.Windows.Forms.Button();
            this.velranexButtDeselectAll = new System.Windows.Forms.Button();
            this.panelEx1 = new System.Windows.Forms.Panel();
            this.LabeProcessingFile = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.velranexPanelV21.SuspendLayout();
            this.gbDrawings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrawingsNames)).BeginInit();
            this.gbOutput.SuspendLayout();
            this.CheckGroup_Print.SuspendLayout();
            this.CheckGroup_PDF.SuspendLayout();
            this.CheckGroup_DXF.SuspendLayout();
            this.CheckGroup_DWG.SuspendLayout();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            this.SuspendLayout();
            // 
            // BT_Close
            // 
            this.BT_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BT_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_Close.BackColor = System.Drawing.Color.Transparent;
            this.BT_Close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BT_Close.Location = new System.Drawing.Point(546, 6);
            this.BT_Close.MinimumSize = new System.Drawing.Size(0, 20);
            this.BT_Close.Name = "BT_Close";
            this.BT_Close.Size = new System.Drawing.Size(75, 23);
            this.BT_Close.TabIndex = 1;
            this.BT_Close.Text = "__Close";
            this.BT_Close.UseVisualStyleBackColor = false;
            this.BT_Close.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BT_Cancel_KeyDown);
            // 
            // BT_PrintAll
            // 
            this.BT_PrintAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BT_PrintAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_PrintAll.BackColor = System.Drawing.Color.Transparent;
            this.BT_PrintAll.CausesValidation = false;
            this.BT_PrintAll.Location = new System.Drawing.Point(465, 6);
            this.BT_PrintAll.MinimumSize = new System.Drawing.Size(0, 20);
            this.BT_PrintAll.Name = "BT_PrintAll";
            this.BT_PrintAll.Size = new System.Drawing.Size(75, 23);
            this.BT_PrintAll.TabIndex = 0;
            this.BT_PrintAll.Text = "__Start";
            this.BT_PrintAll.UseVisualStyleBackColor = false;
            this.BT_PrintAll.Click += new System.EventHandler(this.BT_PrintAll_Click);
            // 
            // velranexPanelV21
            // 
            this.velranexPanelV21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.velranexPanelV21.BackColor = System.Drawing.SystemColors.Control;
            this.velranexPanelV21.Controls.Add(this.BT_Close);
            this.velranexPanelV21.Controls.Add(this.BT_PrintAll);
            this.velranexPanelV21.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.velranexPanelV21.Location = new System.Drawing.Point(0, 456);
            this.velranexPanelV21.Name = "velranexPanelV21";
            this.velranexPanelV21.Size = new System.Drawing.Size(624, 35);
            this.velranexPanelV21.TabIndex = 1;
            // 
            // gbDrawings
            // 
            this.gbDrawings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDrawings.Controls.Add(this.dgvDrawingsNames);
            this.gbDrawings.Location = new System.Drawing.Point(12, 39);
            this.gbDrawings.Name = "gbDrawings";
            this.gbDrawings.Size = new System.Drawing.Size(379, 388);
            this.gbDrawings.TabIndex = 0;
            this.gbDrawings.TabStop = false;
            this.gbDrawings.Text = "__Drawing selection";
            // 
            // dgvDrawingsNames
            // 
            this.dgvDrawingsNames.AllowUserToAddRows = false;
            this.dgvDrawingsNames.AllowUserToDeleteRows = false;
            this.dgvDrawingsNames.AllowUserToResizeColumns = false;
            this.dgvDrawingsNames.AllowUserToResizeRows = false;
            this.dgvDrawingsNames.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvDrawingsNames.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvDrawingsNames.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvDrawingsNames.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDrawingsNames.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDrawingsNames.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDrawingsNames.ColumnHeadersVisible = false;
            this.dgvDrawingsNames.Columns.AddRange(new DataGridViewColumn[] {
            this.ColChecked,
            this.NbJobItem,
            this.DrawingName});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDrawingsNames.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDrawingsNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDrawingsNames.GridColor = System.Drawing.SystemColors.WindowText;
            this.dgvDrawingsNames.Location = new System.Drawing.Point(3, 16);
            this.dgvDrawingsNames.MinimumSize = new System.Drawing.Size(50, 50);
            this.dgvDrawingsNames.Name = "dgvDrawingsNames";
            this.dgvDrawingsNames.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200))))); //set a light gray color
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDrawingsNames.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvDrawingsNames.RowHeadersVisible = false;
            this.dgvDrawingsNames.RowHeadersWidth = 20;
            this.dgvDrawingsNames.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvDrawingsNames.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDrawingsNames.Size = new System.Drawing.Size(373, 369);
            this.dgvDrawingsNames.TabIndex = 0;
            this.dgvDrawingsNames.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDrawingsNames_CellClick);
            // 
            // ColChecked
            // 
            this.ColChecked.Frozen = true;
            this.ColChecked.HeaderText = "";
            this.ColChecked.Name = "ColChecked";
            this.ColChecked.ReadOnly = true;
            this.ColChecked.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColChecked.Width = 50;
            // 
            // NbJobItem
            // 
            this.NbJobItem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NbJobItem.HeaderText = "";
            this.NbJobItem.Name = "NbJobItem";
            this.NbJobItem.ReadOnly = true;
            this.NbJobItem.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.NbJobItem.Width = 5;
            // 
            // DrawingName
            // 
            this.DrawingName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.DrawingName.HeaderText = "";
            this.DrawingName.MinimumWidth = 246;
            this.DrawingName.Name = "DrawingName";
            this.DrawingName.ReadOnly = true;
            this.DrawingName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DrawingName.Width = 246;
            // 
            // gbOutput
            // 
            this.gbOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOutput.Controls.Add(this.CheckGroup_Print);
            this.gbOutput.Controls.Add(this.CheckGroup_PDF);
            this.gbOutput.Controls.Add(this.CheckGroup_DXF);
            this.gbOutput.Controls.Add(this.CheckGroup_DWG);
            this.gbOutput.Location = new System.Drawing.Point(397, 11);
            this.gbOutput.Name = "gbOutput";
            this.gbOutput.Size = new System.Drawing.Size(217, 416);
            this.gbOutput.TabIndex = 1;
            this.gbOutput.TabStop = false;
            this.gbOutput.Text = "__Output";
            // 
            // CheckGroup_Print
            // 
            this.CheckGroup_Print.Controls.Add(this.siducPrint);
            this.CheckGroup_Print.Location = new System.Drawing.Point(7, 19);
            this.CheckGroup_Print.Name = "CheckGroup_Print";
            this.CheckGroup_Print.Size = new System.Drawing.Size(204, 84);
            this.CheckGroup_Print.TabIndex = 16;
            this.CheckGroup_Print.TabStop = false;
            this.CheckGroup_Print.Text = "Print";
            this.CheckGroup_Print.CheckedChanged += new System.EventHandler(this.CheckGroup_Print_CheckedChanged);
            // 
            // siducPrint
            // 
            this.siducPrint.GroupName = null;
            this.siducPrint.Location = new System.Drawing.Point(3, 19);
            this.siducPrint.Name = "siducPrint";
            this.siducPrint.Size = new System.Drawing.Size(195, 28);
            this.siducPrint.TabIndex = 9;
            // 
            // CheckGroup_PDF
            // 
            this.CheckGroup_PDF.Controls.Add(this.siducPDF);
            this.CheckGroup_PDF.Controls.Add(this.BT_PDFPath);
            this.CheckGroup_PDF.Controls.Add(this.TXT_PDFPath);
            this.CheckGroup_PDF.Location = new System.Drawing.Point(7, 109);
            this.CheckGroup_PDF.Name = "CheckGroup_PDF";
            this.CheckGroup_PDF.Size = new System.Drawing.Size(204, 84);
            this.CheckGroup_PDF.TabIndex = 14;
            this.CheckGroup_PDF.TabStop = false;
            this.CheckGroup_PDF.Text = "PDF";
            this.CheckGroup_PDF.CheckedChanged += new System.EventHandler(this.CheckGroup_PDF_CheckedChanged);
            // 
            // siducPDF
            // 
            this.siducPDF.GroupName = null;
            this.siducPDF.Location = new System.Drawing.Point(6, 19);
            this.siducPDF.Name = "siducPDF";
            this.siducPDF.Size = new System.Drawing.Size(192, 28);
            this.siducPDF.TabIndex = 8;
            // 
            // BT_PDFPath
            // 
            this.BT_PDFPath.Location = new System.Drawing.Point(173, 53);
            this.BT_PDFPath.Name = "BT_PDFPath";
            this.BT_PDFPath.Size = new System.Drawing.Size(25, 20);
            this.BT_PDFPath.TabIndex = 6;
            this.BT_PDFPath.Text = "...";
            this.BT_PDFPath.UseVisualStyleBackColor = true;
            this.BT_PDFPath.Click += new System.EventHandler(this.BT_PDFPath_Click);
            // 
            // TXT_PDFPath
            // 
            this.TXT_PDFPath.Location = new System.Drawing.Point(9, 54);
            this.TXT_PDFPath.Name = "TXT_PDFPath";
            this.TXT_PDFPath.Size = new System.Drawing.Size(158, 20);
            this.TXT_PDFPath.TabIndex = 7;
            // 
            // CheckGroup_DXF
            // 
            this.CheckGroup_DXF.Controls.Add(this.BT_DxfPath);
            this.CheckGroup_DXF.Controls.Add(this.CB_DxfCoding);
            this.CheckGroup_DXF.Controls.Add(this.TXT_DxfPath);
            this.CheckGroup_DXF.Location = new System.Drawing.Point(7, 199);
            this.CheckGroup_DXF.Name = "CheckGroup_DXF";
            this.CheckGroup_DXF.Size = new System.Drawing.Size(204, 89);
            this.CheckGroup_DXF.TabIndex = 14;
            this.CheckGroup_DXF.TabStop = false;
            this.CheckGroup_DXF.Text = "DXF";
            this.CheckGroup_DXF.CheckedChanged += new System.EventHandler(this.CheckGroup_DXF_CheckedChanged);
            // 
            // BT_DxfPath
            // 
            this.BT_DxfPath.Location = new System.Drawing.Point(169, 26);
            this.BT_DxfPath.Name = "BT_DxfPath";
            this.BT_DxfPath.Size = new System.Drawing.Size(25, 20);
            this.BT_DxfPath.TabIndex = 7;
            this.BT_DxfPath.Text = "...";
            this.BT_DxfPath.UseVisualStyleBackColor = true;
            this.BT_DxfPath.Click += new System.EventHandler(this.BT_DxfPath_Click);
            // 
            // CB_DxfCoding
            // 
            this.CB_DxfCoding.AutoSizeDropDown = true;
            this.CB_DxfCoding.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.CB_DxfCoding.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.CB_DxfCoding.DisplayMember = "Text";
            this.CB_DxfCoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CB_DxfCoding.DropDownHeight = 200;
            this.CB_DxfCoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_DxfCoding.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CB_DxfCoding.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.CB_DxfCoding.FormattingEnabled = true;
            this.CB_DxfCoding.IntegralHeight = false;
            this.CB_DxfCoding.IsStandalone = false;
            this.CB_DxfCoding.ItemHeight = 15;
            this.CB_DxfCoding.Location = new System.Drawing.Point(6, 56);
            this.CB_DxfCoding.MaxDropDownItems = 60;
            this.CB_DxfCoding.Name = "CB_DxfCoding";
            this.CB_DxfCoding.Size = new System.Drawing.Size(157, 21);
            this.CB_DxfCoding.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.CB_DxfCoding.TabIndex = 9;
            // 
            // TXT_DxfPath
            // 
            this.TXT_DxfPath.Location = new System.Drawing.Point(6, 26);
            this.TXT_DxfPath.Name = "TXT_DxfPath";
            this.TXT_DxfPath.Size = new System.Drawing.Size(157, 20);
            this.TXT_DxfPath.TabIndex = 8;
            // 
            // CheckGroup_DWG
            // 
            this.CheckGroup_DWG.Controls.Add(this.BT_DWGPath);
            this.CheckGroup_DWG.Controls.Add(this.CB_DwgVersion);
            this.CheckGroup_DWG.Controls.Add(this.TXT_DWGPath);
            this.CheckGroup_DWG.Location = new System.Drawing.Point(6, 294);
            this.CheckGroup_DWG.Name = "CheckGroup_DWG";
            this.CheckGroup_DWG.Size = new System.Drawing.Size(204, 89);
            this.CheckGroup_DWG.TabIndex = 9;
            this.CheckGroup_DWG.TabStop = false;
            this.CheckGroup_DWG.Text = "DWG";
            this.CheckGroup_DWG.CheckedChanged += new System.EventHandler(this.CheckGroup_DWG_CheckedChanged);
            // 
            // BT_DWGPath
            // 
            this.BT_DWGPath.Location = new System.Drawing.Point(169, 25);
            this.BT_DWGPath.Name = "BT_DWGPath";
            this.BT_DWGPath.Size = new System.Drawing.Size(25, 20);
            this.BT_DWGPath.TabIndex = 8;
            this.BT_DWGPath.Text = "...";
            this.BT_DWGPath.UseVisualStyleBackColor = true;
            this.BT_DWGPath.Click += new System.EventHandler(this.BT_DWGPath_Click);
            // 
            // CB_DwgVersion
            // 
            this.CB_DwgVersion.AutoSizeDropDown = true;
            this.CB_DwgVersion.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.CB_DwgVersion.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.CB_DwgVersion.DisplayMember = "Text";
            this.CB_DwgVersion.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CB_DwgVersion.DropDownHeight = 200;
            this.CB_DwgVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_DwgVersion.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CB_DwgVersion.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.CB_DwgVersion.FormattingEnabled = true;
            this.CB_DwgVersion.IntegralHeight = false;
            this.CB_DwgVersion.IsStandalone = false;
            this.CB_DwgVersion.ItemHeight = 15;
            this.CB_DwgVersion.Location = new System.Drawing.Point(6, 56);
            this.CB_DwgVersion.MaxDropDownItems = 60;
            this.CB_DwgVersion.Name = "CB_DwgVersion";
            this.CB_DwgVersion.Size = new System.Drawing.Size(157, 21);
            this.CB_DwgVersion.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.CB_DwgVersion.TabIndex = 10;
            // 
            // TXT_DWGPath
            // 
            this.TXT_DWGPath.Location = new System.Drawing.Point(6, 25);
            this.TXT_DWGPath.Name = "TXT_DWGPath";
            this.TXT_DWGPath.Size = new System.Drawing.Size(157, 20);
            this.TXT_DWGPath.TabIndex = 9;
            // 
            // TSB_ProgressBar
            // 
            this.TSB_ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TSB_ProgressBar.Location = new System.Drawing.Point(3, 433);
            this.TSB_ProgressBar.Name = "TSB_ProgressBar";
            this.TSB_ProgressBar.Size = new System.Drawing.Size(616, 16);
            this.TSB_ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.TSB_ProgressBar.TabIndex = 2;
            this.TSB_ProgressBar.TabStop = false;
            // 
            // LabelFilter
            // 
            this.LabelFilter.Location = new System.Drawing.Point(10, 17);
            this.LabelFilter.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LabelFilter.MaximumSize = new System.Drawing.Size(45, 14);
            this.LabelFilter.MinimumSize = new System.Drawing.Size(28, 14);
            this.LabelFilter.Name = "LabelFilter";
            this.LabelFilter.Size = new System.Drawing.Size(43, 14);
            this.LabelFilter.TabIndex = 3;
            this.LabelFilter.Text = "Filter";
            // 
            // TextFilter
            // 
            this.TextFilter.Location = new System.Drawing.Point(49, 15);
            this.TextFilter.Margin = new System.Windows.Forms.Padding(2);
            this.TextFilter.Name = "TextFilter";
            this.TextFilter.Size = new System.Drawing.Size(191, 20);
            this.TextFilter.TabIndex = 7;
            // 
            // velranexButtHelpFilter
            // 
            this.velranexButtHelpFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtHelpFilter.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtHelpFilter.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtHelpFilter.Image")));
            this.velranexButtHelpFilter.Location = new System.Drawing.Point(243, 14);
            this.velranexButtHelpFilter.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtHelpFilter.Name = "velranexButtHelpFilter";
            this.velranexButtHelpFilter.Size = new System.Drawing.Size(20, 20);
            this.velranexButtHelpFilter.TabIndex = 10;
            this.velranexButtHelpFilter.Text = " ";
            this.velranexButtHelpFilter.UseVisualStyleBackColor = false;
            this.velranexButtHelpFilter.Click += new System.EventHandler(this.velranexButtHelpFilter_Click);
            // 
            // velranexButtApplyFilter
            // 
            this.velranexButtApplyFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtApplyFilter.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtApplyFilter.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtApplyFilter.Image")));
            this.velranexButtApplyFilter.Location = new System.Drawing.Point(268, 14);
            this.velranexButtApplyFilter.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtApplyFilter.Name = "velranexButtApplyFilter";
            this.velranexButtApplyFilter.Size = new System.Drawing.Size(20, 20);
            this.velranexButtApplyFilter.TabIndex = 11;
            this.velranexButtApplyFilter.Text = " ";
            this.velranexButtApplyFilter.UseVisualStyleBackColor = false;
            this.velranexButtApplyFilter.Click += new System.EventHandler(this.velranexButtApplyFilter_Click);
            // 
            // velranexButtSelectAll
            // 
            this.velranexButtSelectAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtSelectAll.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtSelectAll.Image")));
            this.velranexButtSelectAll.Location = new System.Drawing.Point(302, 14);
            this.velranexButtSelectAll.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtSelectAll.Name = "velranexButtSelectAll";
            this.velranexButtSelectAll.Size = new System.Drawing.Size(20, 20);
            this.velranexButtSelectAll.TabIndex = 12;
            this.velranexButtSelectAll.Text = " ";
            this.velranexButtSelectAll.UseVisualStyleBackColor = false;
            this.velranexButtSelectAll.Click += new System.EventHandler(this.velranexButtSelectAll_Click);
            // 
            // velranexButtDeselectAll
            // 
            this.velranexButtDeselectAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtDeselectAll.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtDeselectAll.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtDeselectAll.Image")));
            this.velranexButtDeselectAll.Location = new System.Drawing.Point(326, 14);
            this.velranexButtDeselectAll.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtDeselectAll.Name = "velranexButtDeselectAll";
            this.velranexButtDeselectAll.Size = new System.Drawing.Size(20, 20);
            this.velranexButtDeselectAll.TabIndex = 13;
            this.velranexButtDeselectAll.Text = " ";
            this.velranexButtDeselectAll.UseVisualStyleBackColor = false;
            this.velranexButtDeselectAll.Click += new System.EventHandler(this.velranexButtDeselectAll_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEx1.Controls.Add(this.velranexButtDeselectAll);
            this.panelEx1.Controls.Add(this.velranexButtSelectAll);
            this.panelEx1.Controls.Add(this.velranexButtApplyFilter);
            this.panelEx1.Controls.Add(this.velranexButtHelpFilter);
            this.panelEx1.Controls.Add(this.TextFilter);
            this.panelEx1.Controls.Add(this.LabelFilter);
            this.panelEx1.Controls.Add(this.TSB_ProgressBar);
            this.panelEx1.Controls.Add(this.gbOutput);
            this.panelEx1.Controls.Add(this.gbDrawings);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(624, 456);
            this.panelEx1.TabIndex = 0;
            // 
            // LabeProcessingFile
            // 
            this.LabeProcessingFile.Location = new System.Drawing.Point(11, 10);
            this.LabeProcessingFile.Margin = new System.Windows.Forms.Padding(0);
            this.LabeProcessingFile.MaximumSize = new System.Drawing.Size(450, 14);
            this.LabeProcessingFile.MinimumSize = new System.Drawing.Size(28, 14);
            this.LabeProcessingFile.Name = "LabeProcessingFile";
            this.LabeProcessingFile.Size = new System.Drawing.Size(450, 14);
            this.LabeProcessingFile.TabIndex = 14;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // Dlg_WF_DrawingSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.BT_Close;
            this.ClientSize = new System.Drawing.Size(624, 491);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.velranexPanelV21);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 530);
            this.Name = "Dlg_WF_DrawingSelection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "__Drawing selection";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(Dlg_WF_DrawingSelection_Load);
            this.velranexPanelV21.ResumeLayout(false);
            this.gbDrawings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrawingsNames)).EndInit();
            this.gbOutput.ResumeLayout(false);
            this.CheckGroup_Print.ResumeLayout(false);
            this.CheckGroup_Print.PerformLayout();
            this.CheckGroup_PDF.ResumeLayout(false);
            this.CheckGroup_PDF.PerformLayout();
            this.CheckGroup_DXF.ResumeLayout(false);
            this.CheckGroup_DXF.PerformLayout();
            this.CheckGroup_DWG.ResumeLayout(false);
            this.CheckGroup_DWG.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

        /// <summary>
        /// The four filter-panel buttons only forward to their helpers; the filter text is read
        /// from TextFilter there, not here.
        /// </summary>
        private void velranexButtHelpFilter_Click(object sender, EventArgs e) {
            this.DisplayHelp();
        }

        private void velranexButtApplyFilter_Click(object sender, EventArgs e) {
            this.ApplyFilter();
        }

        private void velranexButtSelectAll_Click(object sender, EventArgs e) {
            this.SelectAll();
        }

        private void velranexButtDeselectAll_Click(object sender, EventArgs e) {
            this.DeselectAll();
        }

        /// <summary>
        /// Every row is checked, including rows the user had already checked, so the count ends
        /// equal to RowCount. For example, 12 rows give 12. An empty grid gives 0.
        /// </summary>
        private void SelectAll() {
            int lineCounter;
            int l_iDrawingsCount;

            l_iDrawingsCount = this.dgvDrawingsNames.RowCount;
            m_NumberSelectedRows = 0;
            for (lineCounter = 0; lineCounter < l_iDrawingsCount; lineCounter++) {
                this.dgvDrawingsNames.Rows[lineCounter].Cells["ColChecked"].Value = true;
                m_NumberSelectedRows++;
            }

        }

        /// <summary>
        /// The count is reset once after the loop rather than decremented per row.
        /// </summary>
        private void DeselectAll() {
            int lineCounter;
            int l_iDrawingsCount;

            l_iDrawingsCount = this.dgvDrawingsNames.RowCount;
            for (lineCounter = 0; lineCounter < l_iDrawingsCount; lineCounter++) {
                this.dgvDrawingsNames.Rows[lineCounter].Cells["ColChecked"].Value = false;
            }
            m_NumberSelectedRows = 0;
        }

        /// <summary>
        /// The result is true only when dbid is non-empty, the text exists and the text is WYSIWYG.
        /// Each failure appends exactly one translated message to errors, which must not be null. A
        /// null or empty id produces the same message as a missing text.
        /// </summary>
        bool checkReportID(String dbid, List<String> errors) {
            if (null != dbid && !string.IsNullOrEmpty(dbid)) {
                var textPtr = HP_FormLanguageTextPtr.Get(dbid);
                if (null == textPtr) {
                    errors.Add(HN_Localization.Translate("REPORT_GEN", 653, "__Text could not be found"));
                    return false;
                }
                var retWYSIWYG = textPtr.IsWYSIWYG();
                // Release is called before the WYSIWYG result is checked, so the text pointer is
                // released on both the success and failure outcomes.
                textPtr.Release();
                if (!retWYSIWYG) {
                    errors.Add(HN_Localization.Translate("REPORT_GEN", 698, "__Report must be WYSIWYG"));
                    return false;
                }
                return true;
            } else {
                errors.Add(HN_Localization.Translate("REPORT_GEN", 653, "__Text could not be found"));
                return false;
            }
        }

        /// <summary>
        /// This runs on every close, including Escape or Close, so the PDF report id last shown in
        /// siducPDF always becomes the user's default.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e) {
            HN_UserConfiguration.GetInstance().SetDefaultDrawingSelectionReport(siducPDF.GetText());
        }

        /// <summary>
        /// With disposing true, managed components and unmanaged resources are both released
        /// through DisposeManagedResources; the finalizer path releases only unmanaged resources.
        /// Each finally block makes sure base.Dispose still runs if releasing throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    DisposeManagedResources();
                } finally {
                    base.Dispose(true);
                }
            } else {
                try {
                    ReleaseUnmanagedResources();
                } finally {
                    base.Dispose(false);
                }
            }
        }
    }
}
