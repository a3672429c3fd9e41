/*
 * A Windows Forms dialog that asks for one line of text and, optionally, a font size. The
 * parameterless constructor sets Normal mode: the font size control is hidden, the form is
 * shortened, and the form opens centred on its parent. The other constructor sets Documentation
 * mode: it stores the mouse position and the parent's bounds, and on Load it places the dialog
 * beside the cursor, pushed back inside the parent. Size changes from the font size control are
 * passed on through TextSizeChanged. Return takes the OK path and Escape closes the dialog.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Welnevan.Math.LinearAlgebra;
using System.Drawing;
using Point = System.Drawing.Point;
using RenviRen.Common.Controls;
using System;

namespace RenviRen.Common.Forms {
    public class InsertTextDialog : Form {
        /// <summary>
        /// Pixel shift added to the mouse position so the dialog opens just below and to the right
        /// of the cursor.
        /// </summary>
        private Point _offset = new Point(5, 5);
        /// <summary>
        /// Both constructors overwrite this value, and Load reads it to decide whether to move the
        /// form.
        /// </summary>
        private Mode _mode = Mode.Documentation;
        private enum Mode {
            Normal,
            Documentation,
        }
        private TextBox textBox;
        /// <summary>
        /// Offset inside the parent, set only by the Documentation constructor; Normal mode never
        /// reads it because Load returns early.
        /// </summary>
        private readonly Vect2 _mousePos;
        private readonly Size _parentSize;
        private readonly Point _parentLocation;
        private Panel panelEx1;
        private DevComponents.DotNetBar.ButtonX btnOk;
        private RenviRen.Common.Controls.FontSizeControl fontSizeControl1;

        /// <summary>
        /// Ctor
        /// </summary>
        public InsertTextDialog() {
            InitializeComponent();
            Init();
            // Hiding the control also shrinks the form by the control's height, so the form shows
            // no empty band.
            ShowFontSizeControl(false);
            _mode = Mode.Normal;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="mousepos"></param>
        /// <param name="parentLocation"></param>
        /// <param name="parentSize"></param>
        /// <param name="textSize"></param>
        /// <param name="text"></param>
        public InsertTextDialog(Vect2 mousepos, Point parentLocation, Size parentSize, double textSize, string text = "") {
            InitializeComponent();
            Init();
            ShowFontSizeControl(true);
            _mode = Mode.Documentation;

            this._mousePos = mousepos;
            this._parentLocation = parentLocation;
            this._parentSize = parentSize;
            // EnteredText is set last, and its TextChanged handler enables OK when the given text
            // is not empty.
            this.TextSize = textSize;
            this.EnteredText = text;
        }

        private IContainer components;

        private void Init() {
            // Starts as Cancel, so closing with Escape or the title bar reports Cancel; only
            // btnOk_Click changes it to OK.
            DialogResult = DialogResult.Cancel;

            this.Text = FrameworkLocalization.Instance["InsertTextDialogTitle"];
            btnOk.Text = FrameworkLocalization.Instance["InsertTextDialogOk"];

            this.fontSizeControl1.LocalizeControls();
            this.fontSizeControl1.TextSizeChanged += FontSizeControl_TextSizeChanged;
        }

        private void FontSizeControl_TextSizeChanged(double textSize) {
            if(this.TextSizeChanged != null) {
                TextSizeChanged(textSize);
            }
        }

        /// <summary>
        /// Gets or sets the entered text
        /// </summary>
        public string EnteredText {
            get {
                // Returns trimmed text, so input of spaces only enables OK but gives an empty
                // string.
                return this.textBox.Text.Trim();
            }
            set {
                this.textBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the font size
        /// </summary>
        public double TextSize {
            get {
                return fontSizeControl1.TextSize;
            }
            set {
                fontSizeControl1.TextSize = value;
            }
        }

        /// <summary>
        /// Enables or disables the textbox
        /// </summary>
        public bool TextBoxEnabled {
            get {
                return this.textBox.Enabled;
            }
            set {
                this.textBox.Enabled = value;
            }
        }

        /// <summary>
        /// Shows or hides the text size control
        /// </summary>
        public bool TextSizeControlVisible {
            get {
                return fontSizeControl1.Visible;
            }
            set {
                // Passing false shrinks the form by the control's height each time; passing true
                // makes it visible but does not restore the height.
                ShowFontSizeControl(value);
            }
        }

        /// <summary>
        /// Fires when the user modifies the size of the text
        /// </summary>
        public event Action<double> TextSizeChanged;

        private void InsertTextDialog_Activated(object sender, EventArgs e) {
            // Selecting all lets typing replace text passed in through the constructor.
            this.textBox.Focus();
            this.textBox.SelectAll();

        }

        private void InsertTextDialog_Load(object sender, EventArgs e) {
            if (_mode == Mode.Normal) return;

            // Screen point equals parent location plus mouse plus offset. With the parent at
            // (100,100) and size 400x300, the mouse at (390,20) and a 300x73 form, position is
            // (495,125) and bottomRight is (795,198).
            var position = new Point((int)_mousePos.x + _offset.X + _parentLocation.X, (int)_mousePos.y + _offset.Y + _parentLocation.Y);
            var bottomRight = new Point(position.X + this.Width, position.Y + this.Height);

            var parentX = _parentLocation.X;
            var parentY = _parentLocation.Y;
            var parentMaxX = _parentLocation.X + _parentSize.Width;
            var parentMaxY = _parentLocation.Y + _parentSize.Height;

            // gapX is positive only when the left edge sticks out, and it is clamped so it only
            // pushes right; gapY does the same for the top.
            var gapX = parentX - position.X;
            gapX = gapX < 0 ? 0 : gapX;
            var gapY = parentY - position.Y;
            gapY = gapY < 0 ? 0 : gapY;

            // In the example rightGap is 500-795 = -295, so X becomes 200; bottomGap is 202,
            // clamps to 0, and Y stays 125.
            var rightGap = parentMaxX - bottomRight.X;
            rightGap = rightGap > 0 ? 0 : rightGap;
            var bottomGap = parentMaxY - bottomRight.Y;
            bottomGap = bottomGap > 0 ? 0 : bottomGap;

            // Left and top fixes take precedence, so a form larger than the parent stays aligned
            // to the parent's left and top edges.
            if (gapX != 0) {
                position.X += gapX;
            } else if (rightGap != 0) {
                position.X += rightGap;
            }

            if (gapY != 0) {
                position.Y += gapY;
            } else if (bottomGap != 0) {
                position.Y += bottomGap;
            }

            this.Location = position;
        }

        private void textBox_TextChanged(object sender, EventArgs e) {
            // Checks the raw length, so whitespace counts as input here.
            this.btnOk.Enabled = this.textBox.Text.Length > 0;
        }

        private void textBox_KeyUp(object sender, KeyEventArgs e) {
            On_KeyUp(e);
        }

        private void btnOk_Click(object sender, EventArgs e) {
            // OK must be set before Close so the caller of ShowDialog reads OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnOk_KeyUp(object sender, KeyEventArgs e) {
            On_KeyUp(e);
        }

        /// <summary>
        /// Overriden, closes the dialog when escape or return is pressed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e) {
            base.OnKeyUp(e);
            On_KeyUp(e);
        }

        private void On_KeyUp(KeyEventArgs e) {
            // Return uses the button's click path, so OK is set in one place; the return stops the
            // Escape check.
            if(e.KeyCode == Keys.Return) {
                this.btnOk.PerformClick();
                return;
            }
            if(e.KeyCode == Keys.Escape) {
                // Closes with the Cancel result that Init set.
                this.Close();
            }
        }

        /// <summary>
        /// Designer sets this control's height to 28, which is the amount removed from the form
        /// when it is hidden.
        /// </summary>
        private void ShowFontSizeControl(bool show) {
            this.fontSizeControl1.Visible = show;
            if (show) return;
            this.Height -= this.fontSizeControl1.Height;
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.textBox = new System.Windows.Forms.TextBox();
            this.panelEx1 = new System.Windows.Forms.Panel();
            this.fontSizeControl1 = new RenviRen.Common.Controls.FontSizeControl(this.components);
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(12, 16);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(184, 20);
            this.textBox.TabIndex = 0;
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.fontSizeControl1);
            this.panelEx1.Controls.Add(this.btnOk);
            this.panelEx1.Controls.Add(this.textBox);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(292, 73);
            this.panelEx1.TabIndex = 0;
            // 
            // fontSizeControl1
            // 
            this.fontSizeControl1.Location = new System.Drawing.Point(13, 43);
            this.fontSizeControl1.Name = "fontSizeControl1";
            this.fontSizeControl1.Size = new System.Drawing.Size(100, 28);
            this.fontSizeControl1.TabIndex = 1;
            this.fontSizeControl1.TextSize = 8;
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(202, 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 20);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnOk.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnOk_KeyUp);
            // 
            // InsertTextDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 73);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertTextDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter text";
            this.Activated += new System.EventHandler(this.InsertTextDialog_Activated);
            this.Load += new System.EventHandler(this.InsertTextDialog_Load);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
