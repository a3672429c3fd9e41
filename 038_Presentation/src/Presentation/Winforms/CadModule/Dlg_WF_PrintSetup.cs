/*
 * Modal print-setup dialog that takes the printer's page size and margins in HIMETRIC units
 * (hundredths of a millimetre), shows them in millimetres or inches, and lets the user pick custom
 * or maximum-area margins, a frame, colour and a scale. The constructor stores every HIMETRIC
 * figure in fields, then selects the unit combo, whose handler calls UpdateControlValues to fill
 * the labels and spin boxes. Each later change of margin mode, spin value, frame or units goes
 * through UpdatePrintableArea, which recomputes the printable area and the scale that fits the
 * drawing onto it. The HIMETRIC fields are the unit-independent store, while the spin boxes hold
 * values in the current unit. After the dialog closes, the caller reads the result through the
 * public getters and GetScale.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;

using Kernel.dotnet;
using Presentation.Winforms.Translation;


using Presentation.Winforms.CadModule;
namespace Presentation.Winforms.CadModule
{
    /// <summary>
    /// Summary description for Dlg_WF_PrintSetup.
    /// </summary>
    public class Dlg_WF_PrintSetup : System.Windows.Forms.Form
    {
        /// <summary>
        /// True when labels and spin boxes show millimetres, false for inches; every unit
        /// conversion in the form branches on it.
        /// </summary>
        private bool _useMillimetersUnit;
        /// <summary>
        /// Scale that fits the drawing into the printable area after the frame allowance is
        /// removed, when the frame box is checked.
        /// </summary>
        private double _drawingScale;
        /// <summary>
        /// Scale that fits the drawing into the printable area without the frame allowance;
        /// GetScale divides by it when the frame is checked.
        /// </summary>
        private double _drawingScaleWithoutFrame;
        private int _paperWidth_HIMETRIC;
        private int _paperHeight_HIMETRIC;
        private int _printerLeftMargin_HIMETRIC;
        private int _printerTopMargin_HIMETRIC;
        private int _printerRightMargin_HIMETRIC;
        private int _printerBottomMargin_HIMETRIC;
        /// <summary>
        /// Custom margins in HIMETRIC, kept so the spin boxes can be refilled after a unit change
        /// without losing the user's values.
        /// </summary>
        private int _leftCustomMargin_HIMETRIC;
        private int _topCustomMargin_HIMETRIC;
        private int _rightCustomMargin_HIMETRIC;
        private int _bottomCustomMargin_HIMETRIC;
        private double _drawingWidth;
        private double _drawingHeight;
        /// <summary>
        /// Set while the constructor runs so cbUnits_SelectedIndexChanged does not overwrite the
        /// stored custom margins with the spin boxes' designer values.
        /// </summary>
        private bool _lockEvent;
        private H_Translate _translate;
        string DictionaryCode = "PRINTSETUP";

        /// <summary>
        /// Label prefixes, replaced by translated text in TranslateMessages before any label is
        /// built from them.
        /// </summary>
        private string _txtPrintableArea = "Printable area:";
        private string _txtPrinter = "Printer:";
        private string _txtLeftMargin = "Left margin:";
        private string _txtRightMargin = "Right margin:";
        private string _txtTopMargin = "Top margin:";
        private string _txtBottomMargin = "Bottom margin:";
        private string _txtOrientation = "Page orientation:";
        private string _txtLandscape = "landscape";
        private string _txtPortrait = "portrait";
        private string _txtPaperSize = "Paper size:";
        private PrintPreviewDialog printPreviewDialog1;
        private Label lLeftMargin;
        private Label lBottomMargin;
        private GroupBox gPrinter;
        private Label lPrinter;
        private Label lOrientation;
        private Label lPaper;
        private Label lTopMargin;
        private Label lRightMargin;
        private GroupBox gOptions;
        private Button bOk;
        private Button bCancel;
        private CheckBox cbColor;
        private CheckBox cbFrame;
        private Label lCustomBottomMargin;
        private Label lCustomTopMargin;
        private Label lCustomRightMargin;
        private Label lCustomLeftMargin;
        private NumericUpDown nBottomMargin;
        private NumericUpDown nTopMargin;
        private NumericUpDown nRightMargin;
        private NumericUpDown nLeftMargin;
        private Label lScale;
        private PictureBox pictureBox1;
        private ComboBox cbMargin;
        private Label lPrintableArea;
        private ComboBox cbUnits;
        private Label lMeasureUnit;
        private EvnoroComponents.VelranexDecimalTextBox dtbScale;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Margins and paper sizes arrive in HIMETRIC. Translation runs first so the translated
        /// prefixes are in place before UpdateControlValues and the orientation label use them.
        /// </summary>
        public Dlg_WF_PrintSetup(string printerName, int leftMargin, int rightMargin, int topMargin, int bottomMargin, int leftCustomMargin, int rightCustomtMargin, int topCustomMargin, int bottomCustomMargin, int paperWidth, int paperHeight, bool landscapeOriented, bool useCustomMargin, bool frame, bool color, double drawingWidth, double drawingHeight, bool useMillimetersUnit, bool printDirectly, bool colorPossible)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Icon = HN_Utils.GetBrandIcon();

            _lockEvent = true;
            // 76.2 mm and 3 inches are the same length, so both units share one ceiling for the
            // margin spin boxes.
            decimal maxValue = new decimal(76.2);
            if (!useMillimetersUnit)
                maxValue = new decimal(3);

            _translate = new H_Translate(DictionaryCode);
            _translate.InitControlColor(Controls);
            _translate.InitEventOnTranslationControls(Controls);
            TranslateComponents(_translate, printDirectly);
            TranslateMessages(DictionaryCode);

            // The fields must be filled before SetMillimetersUnits, because selecting a unit calls
            // UpdateControlValues, which reads them.
            _paperHeight_HIMETRIC = paperHeight;
            _paperWidth_HIMETRIC = paperWidth;
            _printerLeftMargin_HIMETRIC = leftMargin;
            _printerTopMargin_HIMETRIC = topMargin;
            _printerRightMargin_HIMETRIC = rightMargin;
            _printerBottomMargin_HIMETRIC = bottomMargin;
            _leftCustomMargin_HIMETRIC = leftCustomMargin;
            _topCustomMargin_HIMETRIC = topCustomMargin;
            _rightCustomMargin_HIMETRIC = rightCustomtMargin;
            _bottomCustomMargin_HIMETRIC = bottomCustomMargin;

            lPrinter.Text = _txtPrinter + " " + printerName;

            // Setting cbUnits.SelectedIndex raises its handler. With _lockEvent still true, the
            // handler skips reading the spin boxes and only refreshes the controls.
            SetMillimetersUnits(useMillimetersUnit);
            UpdateControlValues();

            _drawingHeight = drawingHeight;
            _drawingWidth = drawingWidth;

            lOrientation.Text = _txtOrientation + " " + (landscapeOriented ? _txtLandscape : _txtPortrait);

            // Index 0 of cbMargin is "custom margin" and index 1 is "maximum area". Changing the
            // selection runs cbMargin_SelectedIndexChanged, which enables or disables the spin
            // boxes and recalculates.
            if (useCustomMargin)
                cbMargin.SelectedIndex = 0;
            else
                cbMargin.SelectedIndex = 1;

            cbColor.Checked = color;
            cbFrame.Checked = frame;
            SetMaringsValues(leftCustomMargin, rightCustomtMargin, topCustomMargin, bottomCustomMargin, maxValue);
            // This placeholder is overwritten by UpdatePrintableArea at the end of the
            // constructor, which writes the fitted scale into the box.
            dtbScale.Value = 1.0;

            if (printDirectly)
            {
                lScale.Visible = true;
                dtbScale.Visible = true;
            }
            else
            {
                lScale.Visible = false;
                dtbScale.Visible = false;
            }

            if (colorPossible)
                cbColor.Visible = true;
            else
                cbColor.Visible = false;

            UpdatePrintableArea();
            // Only from here on does a unit change re-read the spin boxes into the HIMETRIC
            // fields.
            _lockEvent = false;
        }

        /// <summary>
        /// Formats a HIMETRIC value in the current unit with one decimal for millimetres or three
        /// for inches, with a leading space. Commas are replaced by dots, so 12,5 shows as 12.5.
        /// </summary>
        private string HIMETRICtoUnitString(int value)
        {
            string s = "";

            if (_useMillimetersUnit)
                s = " " + HIMETRICtoUnit(value).ToString("N1");
            else
                s = " " + HIMETRICtoUnit(value).ToString("N3");

            return s.Replace(",", ".");
        }

        /// <summary>
        /// Converts the spin box value back to HIMETRIC in double precision, for example 10 mm
        /// gives 1000 and 0.5 inch gives 1270. The other three margin getters work the same way.
        /// </summary>
        public double GetLeftMargin_HIMETRIC()
        {
            if (_useMillimetersUnit)
                return (double)nLeftMargin.Value * 100.0;
            else
                return (double)nLeftMargin.Value * 2540.0;
        }

        public double GetRightMargin_HIMETRIC()
        {
            if (_useMillimetersUnit)
                return (double)nRightMargin.Value * 100.0;
            else
                return (double)nRightMargin.Value * 2540.0;
        }

        public double GetTopMargin_HIMETRIC()
        {
            if (_useMillimetersUnit)
                return (double)nTopMargin.Value * 100.0;
            else
                return (double)nTopMargin.Value * 2540.0;
        }

        public double GetBottomMargin_HIMETRIC()
        {
            if (_useMillimetersUnit)
                return (double)nBottomMargin.Value * 100.0;
            else
                return (double)nBottomMargin.Value * 2540.0;
        }

        /// <summary>
        /// True only when the first combo entry (custom margin) is selected.
        /// </summary>
        public bool UseCustomMargin()
        {
            if (cbMargin.SelectedIndex == 0)
                return true;
            else
                return false;
        }

        public bool UseColor()
        {
            return cbColor.Checked;
        }

        public bool PrintFrame()
        {
            return cbFrame.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form disposes its
            // controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_PrintSetup));
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.lLeftMargin = new System.Windows.Forms.Label();
            this.lBottomMargin = new System.Windows.Forms.Label();
            this.gPrinter = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lPrinter = new System.Windows.Forms.Label();
            this.lOrientation = new System.Windows.Forms.Label();
            this.lPaper = new System.Windows.Forms.Label();
            this.lTopMargin = new System.Windows.Forms.Label();
            this.lRightMargin = new System.Windows.Forms.Label();
            this.gOptions = new System.Windows.Forms.GroupBox();
            this.dtbScale = new EvnoroComponents.VelranexDecimalTextBox();
            this.lPrintableArea = new System.Windows.Forms.Label();
            this.cbMargin = new System.Windows.Forms.ComboBox();
            this.lScale = new System.Windows.Forms.Label();
            this.lCustomBottomMargin = new System.Windows.Forms.Label();
            this.lCustomTopMargin = new System.Windows.Forms.Label();
            this.lCustomRightMargin = new System.Windows.Forms.Label();
            this.lCustomLeftMargin = new System.Windows.Forms.Label();
            this.nBottomMargin = new System.Windows.Forms.NumericUpDown();
            this.nTopMargin = new System.Windows.Forms.NumericUpDown();
            this.nRightMargin = new System.Windows.Forms.NumericUpDown();
            this.nLeftMargin = new System.Windows.Forms.NumericUpDown();
            this.cbColor = new System.Windows.Forms.CheckBox();
            this.cbFrame = new System.Windows.Forms.CheckBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.cbUnits = new System.Windows.Forms.ComboBox();
            this.lMeasureUnit = new System.Windows.Forms.Label();
            this.gPrinter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nBottomMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTopMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nRightMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nLeftMargin)).BeginInit();
            this.SuspendLayout();
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // lLeftMargin
            // 
            this.lLeftMargin.AutoSize = true;
            this.lLeftMargin.Location = new System.Drawing.Point(17, 46);
            this.lLeftMargin.Name = "lLeftMargin";
            this.lLeftMargin.Size = new System.Drawing.Size(45, 13);
            this.lLeftMargin.TabIndex = 1;
            this.lLeftMargin.Text = "Margin";
            // 
            // lBottomMargin
            // 
            this.lBottomMargin.AutoSize = true;
            this.lBottomMargin.Location = new System.Drawing.Point(17, 90);
            this.lBottomMargin.Name = "lBottomMargin";
            this.lBottomMargin.Size = new System.Drawing.Size(45, 13);
            this.lBottomMargin.TabIndex = 2;
            this.lBottomMargin.Text = "Margin";
            // 
            // gPrinter
            // 
            this.gPrinter.Controls.Add(this.pictureBox1);
            this.gPrinter.Controls.Add(this.lPrinter);
            this.gPrinter.Controls.Add(this.lOrientation);
            this.gPrinter.Controls.Add(this.lPaper);
            this.gPrinter.Controls.Add(this.lTopMargin);
            this.gPrinter.Controls.Add(this.lRightMargin);
            this.gPrinter.Controls.Add(this.lLeftMargin);
            this.gPrinter.Controls.Add(this.lBottomMargin);
            this.gPrinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gPrinter.Location = new System.Drawing.Point(18, 18);
            this.gPrinter.Name = "gPrinter";
            this.gPrinter.Size = new System.Drawing.Size(250, 189);
            this.gPrinter.TabIndex = 3;
            this.gPrinter.TabStop = false;
            this.gPrinter.Text = "Printer settings";
            this.gPrinter.Enter += new System.EventHandler(this.gPrinter_Enter);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Presentation.Winforms.Properties.Resources.Print_Property_32;
            this.pictureBox1.InitialImage = global::Presentation.Winforms.Properties.Resources.Print_Property_32;
            this.pictureBox1.Location = new System.Drawing.Point(209, 145);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 36);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // lPrinter
            // 
            this.lPrinter.AutoSize = true;
            this.lPrinter.Location = new System.Drawing.Point(17, 24);
            this.lPrinter.Name = "lPrinter";
            this.lPrinter.Size = new System.Drawing.Size(44, 13);
            this.lPrinter.TabIndex = 7;
            this.lPrinter.Text = "Printer";
            // 
            // lOrientation
            // 
            this.lOrientation.AutoSize = true;
            this.lOrientation.Location = new System.Drawing.Point(17, 156);
            this.lOrientation.Name = "lOrientation";
            this.lOrientation.Size = new System.Drawing.Size(69, 13);
            this.lOrientation.TabIndex = 6;
            this.lOrientation.Text = "Orientation";
            // 
            // lPaper
            // 
            this.lPaper.AutoSize = true;
            this.lPaper.Location = new System.Drawing.Point(17, 134);
            this.lPaper.Name = "lPaper";
            this.lPaper.Size = new System.Drawing.Size(40, 13);
            this.lPaper.TabIndex = 5;
            this.lPaper.Text = "Paper";
            // 
            // lTopMargin
            // 
            this.lTopMargin.AutoSize = true;
            this.lTopMargin.Location = new System.Drawing.Point(17, 112);
            this.lTopMargin.Name = "lTopMargin";
            this.lTopMargin.Size = new System.Drawing.Size(45, 13);
            this.lTopMargin.TabIndex = 4;
            this.lTopMargin.Text = "Margin";
            // 
            // lRightMargin
            // 
            this.lRightMargin.AutoSize = true;
            this.lRightMargin.Location = new System.Drawing.Point(17, 68);
            this.lRightMargin.Name = "lRightMargin";
            this.lRightMargin.Size = new System.Drawing.Size(45, 13);
            this.lRightMargin.TabIndex = 3;
            this.lRightMargin.Text = "Margin";
            // 
            // gOptions
            // 
            this.gOptions.Controls.Add(this.dtbScale);
            this.gOptions.Controls.Add(this.lPrintableArea);
            this.gOptions.Controls.Add(this.cbMargin);
            this.gOptions.Controls.Add(this.lScale);
            this.gOptions.Controls.Add(this.lCustomBottomMargin);
            this.gOptions.Controls.Add(this.lCustomTopMargin);
            this.gOptions.Controls.Add(this.lCustomRightMargin);
            this.gOptions.Controls.Add(this.lCustomLeftMargin);
            this.gOptions.Controls.Add(this.nBottomMargin);
            this.gOptions.Controls.Add(this.nTopMargin);
            this.gOptions.Controls.Add(this.nRightMargin);
            this.gOptions.Controls.Add(this.nLeftMargin);
            this.gOptions.Controls.Add(this.cbColor);
            this.gOptions.Controls.Add(this.cbFrame);
            this.gOptions.Location = new System.Drawing.Point(286, 18);
            this.gOptions.Name = "gOptions";
            this.gOptions.Size = new System.Drawing.Size(293, 189);
            this.gOptions.TabIndex = 4;
            this.gOptions.TabStop = false;
            this.gOptions.Text = "Additional options";
            this.gOptions.Enter += new System.EventHandler(this.gOptions_Enter);
            // 
            // dtbScale
            // 
            // 
            // 
            // 
            this.dtbScale.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbScale.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.dtbScale.Border.Class = "TextBoxBorder";
            this.dtbScale.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbScale.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbScale.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbScale.Location = new System.Drawing.Point(201, 148);
            this.dtbScale.MinimumSize = new System.Drawing.Size(0, 20);
            this.dtbScale.Name = "dtbScale";
            this.dtbScale.PreventEnterBeep = true;
            this.dtbScale.Size = new System.Drawing.Size(70, 20);
            this.dtbScale.TabIndex = 19;
            this.dtbScale.Text = "0.00";
            this.dtbScale.Value = 0D;
            this.dtbScale.WordWrap = false;
            // 
            // lPrintableArea
            // 
            this.lPrintableArea.AutoSize = true;
            this.lPrintableArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lPrintableArea.Location = new System.Drawing.Point(23, 112);
            this.lPrintableArea.Name = "lPrintableArea";
            this.lPrintableArea.Size = new System.Drawing.Size(94, 13);
            this.lPrintableArea.TabIndex = 18;
            this.lPrintableArea.Text = "Printable area: ";
            // 
            // cbMargin
            // 
            this.cbMargin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMargin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMargin.FormattingEnabled = true;
            this.cbMargin.Items.AddRange(new object[] {
            "Use custom margin",
            "Maximum available area"});
            this.cbMargin.Location = new System.Drawing.Point(23, 21);
            this.cbMargin.Name = "cbMargin";
            this.cbMargin.Size = new System.Drawing.Size(248, 21);
            this.cbMargin.TabIndex = 17;
            this.cbMargin.SelectedIndexChanged += new System.EventHandler(this.cbMargin_SelectedIndexChanged);
            // 
            // lScale
            // 
            this.lScale.Location = new System.Drawing.Point(121, 152);
            this.lScale.Name = "lScale";
            this.lScale.Size = new System.Drawing.Size(75, 13);
            this.lScale.TabIndex = 16;
            this.lScale.Text = "Scale";
            this.lScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lCustomBottomMargin
            // 
            this.lCustomBottomMargin.Location = new System.Drawing.Point(147, 75);
            this.lCustomBottomMargin.Name = "lCustomBottomMargin";
            this.lCustomBottomMargin.Size = new System.Drawing.Size(59, 20);
            this.lCustomBottomMargin.TabIndex = 10;
            this.lCustomBottomMargin.Text = "Bottom";
            this.lCustomBottomMargin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lCustomTopMargin
            // 
            this.lCustomTopMargin.Location = new System.Drawing.Point(18, 75);
            this.lCustomTopMargin.Name = "lCustomTopMargin";
            this.lCustomTopMargin.Size = new System.Drawing.Size(59, 20);
            this.lCustomTopMargin.TabIndex = 9;
            this.lCustomTopMargin.Text = "Top";
            this.lCustomTopMargin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lCustomRightMargin
            // 
            this.lCustomRightMargin.Location = new System.Drawing.Point(147, 49);
            this.lCustomRightMargin.Name = "lCustomRightMargin";
            this.lCustomRightMargin.Size = new System.Drawing.Size(59, 20);
            this.lCustomRightMargin.TabIndex = 8;
            this.lCustomRightMargin.Text = "Right";
            this.lCustomRightMargin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lCustomLeftMargin
            // 
            this.lCustomLeftMargin.Location = new System.Drawing.Point(18, 49);
            this.lCustomLeftMargin.Name = "lCustomLeftMargin";
            this.lCustomLeftMargin.Size = new System.Drawing.Size(59, 20);
            this.lCustomLeftMargin.TabIndex = 7;
            this.lCustomLeftMargin.Text = "Left";
            this.lCustomLeftMargin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nBottomMargin
            // 
            this.nBottomMargin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.nBottomMargin.Location = new System.Drawing.Point(212, 75);
            this.nBottomMargin.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nBottomMargin.Name = "nBottomMargin";
            this.nBottomMargin.Size = new System.Drawing.Size(59, 20);
            this.nBottomMargin.TabIndex = 6;
            this.nBottomMargin.ValueChanged += new System.EventHandler(this.nLeftMargin_ValueChanged);
            // 
            // nTopMargin
            // 
            this.nTopMargin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.nTopMargin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.nTopMargin.Location = new System.Drawing.Point(82, 75);
            this.nTopMargin.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nTopMargin.Name = "nTopMargin";
            this.nTopMargin.Size = new System.Drawing.Size(59, 20);
            this.nTopMargin.TabIndex = 5;
            this.nTopMargin.ValueChanged += new System.EventHandler(this.nLeftMargin_ValueChanged);
            // 
            // nRightMargin
            // 
            this.nRightMargin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.nRightMargin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.nRightMargin.Location = new System.Drawing.Point(212, 49);
            this.nRightMargin.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nRightMargin.Name = "nRightMargin";
            this.nRightMargin.Size = new System.Drawing.Size(59, 20);
            this.nRightMargin.TabIndex = 4;
            this.nRightMargin.ValueChanged += new System.EventHandler(this.nLeftMargin_ValueChanged);
            // 
            // nLeftMargin
            // 
            this.nLeftMargin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.nLeftMargin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.nLeftMargin.Location = new System.Drawing.Point(82, 49);
            this.nLeftMargin.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nLeftMargin.Name = "nLeftMargin";
            this.nLeftMargin.Size = new System.Drawing.Size(59, 20);
            this.nLeftMargin.TabIndex = 3;
            this.nLeftMargin.ValueChanged += new System.EventHandler(this.nLeftMargin_ValueChanged);
            // 
            // cbColor
            // 
            this.cbColor.AutoSize = true;
            this.cbColor.Location = new System.Drawing.Point(23, 152);
            this.cbColor.Name = "cbColor";
            this.cbColor.Size = new System.Drawing.Size(50, 17);
            this.cbColor.TabIndex = 1;
            this.cbColor.Text = "Color";
            this.cbColor.UseVisualStyleBackColor = true;
            // 
            // cbFrame
            // 
            this.cbFrame.AutoSize = true;
            this.cbFrame.Location = new System.Drawing.Point(23, 133);
            this.cbFrame.Name = "cbFrame";
            this.cbFrame.Size = new System.Drawing.Size(98, 17);
            this.cbFrame.TabIndex = 0;
            this.cbFrame.Text = "Print with frame";
            this.cbFrame.UseVisualStyleBackColor = true;
            this.cbFrame.CheckedChanged += new System.EventHandler(this.cbFrame_CheckedChanged);
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Location = new System.Drawing.Point(492, 222);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(87, 25);
            this.bOk.TabIndex = 5;
            this.bOk.Text = "Print";
            this.bOk.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(374, 222);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(99, 25);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // cbUnits
            // 
            this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnits.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbUnits.FormattingEnabled = true;
            this.cbUnits.Items.AddRange(new object[] {
            "Milimeters",
            "Inches"});
            this.cbUnits.Location = new System.Drawing.Point(149, 224);
            this.cbUnits.Name = "cbUnits";
            this.cbUnits.Size = new System.Drawing.Size(119, 21);
            this.cbUnits.TabIndex = 18;
            this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // lMeasureUnit
            // 
            this.lMeasureUnit.AutoSize = true;
            this.lMeasureUnit.Location = new System.Drawing.Point(22, 226);
            this.lMeasureUnit.Name = "lMeasureUnit";
            this.lMeasureUnit.Size = new System.Drawing.Size(99, 13);
            this.lMeasureUnit.TabIndex = 19;
            this.lMeasureUnit.Text = "Measurement units:";
            // 
            // Dlg_WF_PrintSetup
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(594, 261);
            this.Controls.Add(this.lMeasureUnit);
            this.Controls.Add(this.cbUnits);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.gOptions);
            this.Controls.Add(this.gPrinter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_WF_PrintSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print drawing";
            this.gPrinter.ResumeLayout(false);
            this.gPrinter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gOptions.ResumeLayout(false);
            this.gOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nBottomMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTopMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nRightMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nLeftMargin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Each number picks an entry in the PRINTSETUP dictionary. The OK button gets entry 31
        /// when printing directly and 33 otherwise. If any call throws, the rest of the controls
        /// keep their designer text.
        /// </summary>
        private void TranslateComponents(H_Translate translate, bool printDirectly)
        {
            try
            {
                translate.Begin();
                lMeasureUnit.Text = translate.TranslateComponent(lMeasureUnit, 2);
                gPrinter.Text = translate.TranslateComponent(gPrinter, 5);
                gOptions.Text = translate.TranslateComponent(gOptions, 20);
                lCustomLeftMargin.Text = translate.TranslateComponent(lCustomLeftMargin, 23);
                lCustomRightMargin.Text = translate.TranslateComponent(lCustomRightMargin, 24);
                lCustomTopMargin.Text = translate.TranslateComponent(lCustomTopMargin, 25);
                lCustomBottomMargin.Text = translate.TranslateComponent(lCustomBottomMargin, 26);
                cbFrame.Text = translate.TranslateComponent(cbFrame, 28);
                cbColor.Text = translate.TranslateComponent(cbColor, 29);
                lScale.Text = translate.TranslateComponent(lScale, 30);

                if (printDirectly)
                    bOk.Text = translate.TranslateComponent(bOk, 31);
                else
                    bOk.Text = translate.TranslateComponent(bOk, 33);

                bCancel.Text = translate.TranslateComponent(bCancel, 32);
                translate.End();
            }
            catch { }
        }

        /// <summary>
        /// Each call supplies the English default used when no translation is found. Combo items
        /// are replaced in place, so index 0 stays millimetres and index 1 stays inches, matching
        /// SetMillimetersUnits.
        /// </summary>
        private void TranslateMessages(string code)
        {
            try
            {
                H_Translate translate = new H_Translate(code);
                this.Text = translate.TranslateMessage(code, 1, "Print drawing");
                cbUnits.Items[1] = translate.TranslateMessage(code, 3, "Inches");
                cbUnits.Items[0] = translate.TranslateMessage(code, 4, "Millimeters");
                _txtPrinter = translate.TranslateMessage(code, 6, "Printer:");
                _txtLeftMargin = translate.TranslateMessage(code, 7, "Left margin:");
                _txtRightMargin = translate.TranslateMessage(code, 8, "Right margin:");
                _txtTopMargin = translate.TranslateMessage(code, 9, "Top margin:");
                _txtBottomMargin = translate.TranslateMessage(code, 10, "Bottom margin:");
                _txtOrientation = translate.TranslateMessage(code, 11, "Page orientation:");
                _txtLandscape = translate.TranslateMessage(code, 12, "landscape");
                _txtPortrait = translate.TranslateMessage(code, 13, "portrait");
                _txtPaperSize = translate.TranslateMessage(code, 14, "Paper size:");
                cbMargin.Items[0] = translate.TranslateMessage(code, 21, "Use custom margin");
                cbMargin.Items[1] = translate.TranslateMessage(code, 22, "Maximum available area");
                _txtPrintableArea = translate.TranslateMessage(code, 27, "Printable area:");
            }
            catch { }
        }

        /// <summary>
        /// Rounds to whole millimetres, for example 19049 HIMETRIC gives 190.
        /// </summary>
        private int HIMETRICtoMM(double value)
        {
            return (int)Math.Round(value / 100.0);
        }

        /// <summary>
        /// Sets the flag and the combo index. When the index actually changes, the combo's
        /// SelectedIndexChanged handler runs and re-renders the controls.
        /// </summary>
        private void SetMillimetersUnits(bool useMillimeters)
        {
            _useMillimetersUnit = useMillimeters;

            if (useMillimeters)
                cbUnits.SelectedIndex = 0;
            else
                cbUnits.SelectedIndex = 1;
        }

        /// <summary>
        /// Rebuilds the printer-margin and paper labels in the current unit and reconfigures the
        /// four spin boxes. Millimetres use a step of 1, one decimal and a maximum of 76.2. Inches
        /// use a step of 0.1, three decimals and a maximum of 3. The maximum is set before
        /// SetMaringsValues refills the values from the stored HIMETRIC margins.
        /// </summary>
        private void UpdateControlValues()
        {
            lLeftMargin.Text = _txtLeftMargin + HIMETRICtoUnitString(_printerLeftMargin_HIMETRIC);
            lRightMargin.Text = _txtRightMargin + HIMETRICtoUnitString(_printerRightMargin_HIMETRIC);
            lTopMargin.Text = _txtTopMargin + HIMETRICtoUnitString(_printerTopMargin_HIMETRIC);
            lBottomMargin.Text = _txtBottomMargin + HIMETRICtoUnitString(_printerBottomMargin_HIMETRIC);

            decimal maxValue = new decimal(76.2);
            // The starting values are overwritten in both branches below.
            decimal increment = new decimal(0);
            int decimalPlaces = 3;

            if (_useMillimetersUnit)
            {
                increment = 1;
                maxValue = new decimal(76.2);
                decimalPlaces = 1;
            }
            else
            {
                increment = new decimal(0.1);
                maxValue = new decimal(3);
                decimalPlaces = 3;
            }

            nLeftMargin.Increment = increment;
            nRightMargin.Increment = increment;
            nTopMargin.Increment = increment;
            nBottomMargin.Increment = increment;

            nLeftMargin.Maximum = maxValue;
            nRightMargin.Maximum = maxValue;
            nTopMargin.Maximum = maxValue;
            nBottomMargin.Maximum = maxValue;

            nLeftMargin.DecimalPlaces = decimalPlaces;
            nRightMargin.DecimalPlaces = decimalPlaces;
            nTopMargin.DecimalPlaces = decimalPlaces;
            nBottomMargin.DecimalPlaces = decimalPlaces;


            SetMaringsValues(_leftCustomMargin_HIMETRIC, _rightCustomMargin_HIMETRIC, _topCustomMargin_HIMETRIC, _bottomCustomMargin_HIMETRIC, maxValue);
            lPaper.Text = _txtPaperSize + HIMETRICtoUnitString(_paperWidth_HIMETRIC) + " x" + HIMETRICtoUnitString(_paperHeight_HIMETRIC);
        }

        /// <summary>
        /// Converts each HIMETRIC margin to the current unit. Any value at or above maxValue is
        /// replaced by the minimum default of 6 mm or 0.236 inch. For example, in inches 8000
        /// HIMETRIC is about 3.15 and becomes 0.236. A value below the spin box's Minimum, which is
        /// left at its default of zero, would make the Value setter throw.
        /// </summary>
        private void SetMaringsValues(int leftMargin, int rightMargin, int topMargin, int bottomMargin, decimal maxValue)
        {
            decimal minValue = new decimal(6);
            if (!_useMillimetersUnit)
                minValue = new decimal(0.236);

            if ((decimal)HIMETRICtoUnit(leftMargin) >= maxValue)
                nLeftMargin.Value = minValue;
            else
                nLeftMargin.Value = (decimal)HIMETRICtoUnit(leftMargin);

            if ((decimal)HIMETRICtoUnit(rightMargin) >= maxValue)
                nRightMargin.Value = minValue;
            else
                nRightMargin.Value = (decimal)HIMETRICtoUnit(rightMargin);

            if ((decimal)HIMETRICtoUnit(topMargin) >= maxValue)
                nTopMargin.Value = minValue;
            else
                nTopMargin.Value = (decimal)HIMETRICtoUnit(topMargin);

            if ((decimal)HIMETRICtoUnit(bottomMargin) >= maxValue)
                nBottomMargin.Value = minValue;
            else
                nBottomMargin.Value = (decimal)HIMETRICtoUnit(bottomMargin);
        }

        /// <summary>
        /// HIMETRIC conversion: 100 units per millimetre and 2540 per inch.
        /// </summary>
        private double HIMETRICtoUnit(int value)
        {
            if (_useMillimetersUnit)
                return value / 100.0; // 1 mm = 100 HIMETRIC units (considing HIMETRIC in .01mm)
            else
                return value / 2540.0; // 1 Inch = 2540 HIMETRIC units
        }

        /// <summary>
        /// Divides the printable size in whole millimetres by the drawing size and keeps the
        /// smaller ratio, so the drawing fits both ways. For example, 190 x 277 mm of printable
        /// area against a 380 x 277 drawing gives 0.5 and 1.0, so the result is 0.5. A zero drawing
        /// dimension makes the double division yield infinity, not an exception.
        /// </summary>
        private double UpdateScaleValue(int printableWidth_HIMETRIC, int printableHeight_HIMETRIC, double drawingWidth, double drawingHeight)
        {
            double newWidthScale = HIMETRICtoMM(printableWidth_HIMETRIC) / drawingWidth;
            double newHeightScale = HIMETRICtoMM(printableHeight_HIMETRIC) / drawingHeight;

            if (newWidthScale < newHeightScale)
                return newWidthScale;
            else
                return newHeightScale;
        }

        /// <summary>
        /// In custom mode, the printable area is the paper minus the spin box margins, truncated to
        /// int. Otherwise it is the paper minus the printer's own margins. For example, 21000 x
        /// 29700 paper with 1000 on every side gives 19000 x 27700.
        /// </summary>
        private void UpdatePrintableArea()
        {
            int printableWidth_HIMETRIC = 0;
            int printableHeight_HIMETRIC = 0;

            if (UseCustomMargin())
            {
                printableWidth_HIMETRIC = (int)(_paperWidth_HIMETRIC - GetLeftMargin_HIMETRIC() - GetRightMargin_HIMETRIC());
                printableHeight_HIMETRIC = (int)(_paperHeight_HIMETRIC - GetTopMargin_HIMETRIC() - GetBottomMargin_HIMETRIC());
            }
            else 
            {
                printableWidth_HIMETRIC = _paperWidth_HIMETRIC - _printerLeftMargin_HIMETRIC - _printerRightMargin_HIMETRIC;
                printableHeight_HIMETRIC = _paperHeight_HIMETRIC - _printerTopMargin_HIMETRIC - _printerBottomMargin_HIMETRIC;
            }

            // The unframed scale is taken before the frame allowance is subtracted, so GetScale
            // can relate the two scales.
            _drawingScaleWithoutFrame = UpdateScaleValue(printableWidth_HIMETRIC, printableHeight_HIMETRIC, _drawingWidth, _drawingHeight);

            // With the frame box checked, 600 HIMETRIC (6 mm) comes off each dimension. In the
            // example above this gives 18400 x 27100, and both the label and the scale box use the
            // reduced size.
            if (cbFrame.Checked)
            {
                printableWidth_HIMETRIC -= 600;
                printableHeight_HIMETRIC -= 600;                
            }

            lPrintableArea.Text = _txtPrintableArea + " " + HIMETRICtoUnitString(printableWidth_HIMETRIC)+ " x " + HIMETRICtoUnitString(printableHeight_HIMETRIC);
            _drawingScale = UpdateScaleValue(printableWidth_HIMETRIC, printableHeight_HIMETRIC, _drawingWidth, _drawingHeight);
            dtbScale.Value = _drawingScale;
        }

        /// <summary>
        /// Custom margin inputs are editable only while "custom margin" is selected. The area and
        /// scale are recalculated either way.
        /// </summary>
        private void cbMargin_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableControls = false;
            if (cbMargin.SelectedIndex == 0)
                enableControls = true;
            else
                enableControls = false;

            lCustomLeftMargin.Enabled = enableControls;
            lCustomTopMargin.Enabled = enableControls;
            lCustomRightMargin.Enabled = enableControls;
            lCustomBottomMargin.Enabled = enableControls;
            nLeftMargin.Enabled = enableControls;
            nTopMargin.Enabled = enableControls;
            nRightMargin.Enabled = enableControls;
            nBottomMargin.Enabled = enableControls;

            UpdatePrintableArea();
        }

        /// <summary>
        /// Truncates toward zero rather than rounding, for example 0.236 inch gives 599 HIMETRIC.
        /// </summary>
        private int UnitToHIMETRIC(decimal value)
        {
            if (_useMillimetersUnit)
                return (int)((double)value * 100.0);
            else
                return (int)((double)value * 2540);
        }

        /// <summary>
        /// All four margin spin boxes share this handler through the designer wiring, so any margin
        /// edit refreshes the printable area and scale.
        /// </summary>
        private void nLeftMargin_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            UpdatePrintableArea();
        }

        /// <summary>
        /// Closing happens through the button's DialogResult and the form's CancelButton, not
        /// through this handler.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            
        }

        private void gOptions_Enter(object sender, EventArgs e)
        {

        }

        private void gPrinter_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The current spin values must be saved in HIMETRIC using the old unit before the flag
        /// flips. For example, 25.4 mm is saved as 2540 and then shown as 1.000 inch.
        /// </summary>
        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_lockEvent)
            {
                _leftCustomMargin_HIMETRIC = UnitToHIMETRIC(nLeftMargin.Value);
                _topCustomMargin_HIMETRIC = UnitToHIMETRIC(nTopMargin.Value);
                _rightCustomMargin_HIMETRIC = UnitToHIMETRIC(nRightMargin.Value);
                _bottomCustomMargin_HIMETRIC = UnitToHIMETRIC(nBottomMargin.Value);
            }

            if (cbUnits.SelectedIndex == 0)
                _useMillimetersUnit = true;
            else
                _useMillimetersUnit = false;

            UpdateControlValues();
        }

        /// <summary>
        /// Turns the scale in the box into a factor relative to the fitted scale. Left unchanged
        /// with no frame, it returns 1.0. With the frame checked, the box holds the framed scale
        /// but is divided by the unframed one. For example, 0.48 / 0.5 gives 0.96.
        /// </summary>
        public double GetScale()
        {
            double printScale = 1.0;

            if (cbFrame.Checked)
                printScale = 1.0 / (_drawingScaleWithoutFrame);
            else
                printScale = 1.0 / _drawingScale;

            return dtbScale.Value * printScale;
        }

        /// <summary>
        /// Toggling the frame changes the printable area, so the area label and the fitted scale
        /// are recomputed.
        /// </summary>
        private void cbFrame_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePrintableArea();
        }
    }
}
