/*
 * A Windows Forms palette that collects numeric coordinates. It holds a replaceable CoordsControl
 * above a separator, Done and Cancel buttons, and a pushpin toggle. The Show methods swap in a
 * coordinate control with a given field count and labels, and ArrangeControls then repositions
 * everything and resizes the form. Return inside the coordinate control clicks Done, and Escape
 * anywhere clicks Cancel; those buttons raise InputApplied or InputDiscarded. Input starts
 * disabled until EnableNumericInput is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.CustomGeometry.Properties;


namespace Welnevan.CustomGeometry {

    public class CGDefinitionPalette : DefinitionPalette {

        /// <summary>
        /// Backing state for IsAlwaysVisible, written only by cbFixed_CheckedChanged, so it always
        /// follows the pin checkbox.
        /// </summary>
        private bool mIsAlwaysVisible;
        private System.ComponentModel.IContainer components = null;

        protected Button btnApply;
        protected Button btnDiscard;
        protected CheckBox cbFixed;
        private GroupBox separator;

        /// <summary>
        /// Occurs when the user applied the input.
        /// </summary>
        public event EventHandler InputApplied;
        /// <summary>
        /// Occurs when the user discarded the input.
        /// </summary>
        public event EventHandler InputDiscarded;

        public CustomGeometryManager Manager { get; set; }

        public bool IsAlwaysVisible {
            get {
                return mIsAlwaysVisible; 
            }
            // The setter only changes the checkbox; the backing field is updated through its
            // CheckedChanged handler.
            set {
                cbFixed.Checked = value; 
            }
        }

        public CoordsControl CoordsControl { get; private set; }

        /// <summary>
        /// InitializeComponent must run first because ArrangeControls and DisableNumericInput use
        /// the buttons; no coordinate control exists yet, so disabling affects only the buttons and
        /// the pin.
        /// </summary>
        public CGDefinitionPalette(CustomGeometryManager pManager) {
            this.Manager = pManager;
            InitializeComponent();
            ArrangeControls();
            this.DisableNumericInput();
            this.Shown += OnShown;
        }

        private void OnShown(object sender, EventArgs e) {
            // Localized texts replace the designer defaults "Done", "Cancel" and "Positioning"
            // once the form is displayed.
            LocalizeTexts();

            CoordsControl?.SetFocusOnFirst();
        }

        private void LocalizeTexts() {
            this.Text = CultureData.CG_Positioning;
            this.btnApply.Text = CultureData.CG_Done;
            this.btnDiscard.Text = CultureData.CG_Cancel;
        }

        /// <summary>
        /// Enables the numeric input.
        /// </summary>
        public void EnableNumericInput() {
            btnApply.Enabled = true;
            btnDiscard.Enabled = true;
            cbFixed.Enabled = true;
            if (CoordsControl != null) {
                CoordsControl.EnableCoords();
                CoordsControl.ShowCoordSys();
            }
        }

        /// <summary>
        /// Disables the numeric input.
        /// </summary>
        public void DisableNumericInput() {
            btnApply.Enabled = false;
            btnDiscard.Enabled = false;
            cbFixed.Enabled = false;
            if (CoordsControl != null) {
                CoordsControl.DisableCoords();
                CoordsControl.HideCoordSys();
            }
        }

        public void ShowSingleCoordControl(string pLabel) {
            ShowCoordsControl(1, pLabel);
        }

        public void ShowXYCoordsControl() {
            ShowCoordsControl(2, "x", "y");
        }

        public void ShowXYZCoordsControl() {
            ShowCoordsControl(3, "x", "y", "z");
        }

        public void ShowXYZLengthCoordsControl() {
            ShowCoordsControl(4, "x", "y", "z", CultureData.CG_Length);
        }

        public void ShowLengthAngleControl() {
            ShowCoordsControl(2, CultureData.CG_Length, CultureData.CG_Angle);
        }

        /// <summary>
        /// Any existing coordinate control is removed and disposed before its replacement is built.
        /// The new one receives KeyHandler, so Return in its fields triggers Done.
        /// </summary>
        public void ShowCoordsControl(int pCoordsCount, params string[] pLabels) {
            if (CoordsControl != null) {
                Controls.Remove(CoordsControl);
                CoordsControl.Dispose();
            }

            CoordsControl = new CoordsControl(pCoordsCount, pLabels, KeyHandler, this.Manager);
            Controls.Add(CoordsControl);
            ArrangeControls();
        }

        /// <summary>
        /// Requires a coordinate control to be present; with none, the Dispose call fails on null.
        /// </summary>
        public void HideCoordsControl()
        {
            Controls.Remove(CoordsControl);
            CoordsControl.Dispose();
            CoordsControl = null;
            ArrangeControls();
        }

        /// <summary>
        /// Arranges the buttons and text box.
        /// </summary>
        public override sealed void ArrangeControls() {
            // With no coordinate control and the designer layout, posX = 86 + 75 + 5 = 166, the
            // pin lands at x 166, and posX becomes 192. A wider coordinate control replaces 166
            // with its own width.
            int y = 0;
            int posX = btnDiscard.Location.X + btnDiscard.Width + 5;
            // position Coords first so everything relates to them
            if (this.CoordsControl != null) {
                this.CoordsControl.Location = new Point(0, y);
                y += this.CoordsControl.Height;
                if (this.CoordsControl.Width > posX) {
                    posX = this.CoordsControl.Width;
                }
            }

            // Position Pin
            cbFixed.Size = new System.Drawing.Size(16, 16);
            cbFixed.Location = new Point(posX, 3);
            posX += cbFixed.Width + 10;

            // position separator
            this.separator.Location = new Point(16, y + 10);
            // Only the 10-pixel gap above the separator is added; the separator's own 2-pixel
            // height is not counted.
            y += 10;

            // Position buttons
            this.btnApply.Location = new Point(5, y + 10);
            this.btnDiscard.Location = new Point(5 + btnApply.Width + 5, y + 10);

            // Width is never reduced below the current width. Without coordinates the height is 10
            // + 30 + 23 plus the caption height.
            this.Size = new System.Drawing.Size(System.Math.Max(Width, posX), y + 30 + this.btnApply.Height + SystemInformation.CaptionHeight);
        }

        /// <summary>
        /// Simulate the "Done" button click.
        /// </summary>
        public void PressApply() {
            btnApply.PerformClick();
        }

        /// <summary>
        /// Simulate the "Cancel" button click.
        /// </summary>
        public void PressDiscard() {
            btnDiscard.PerformClick();
        }

        /// <summary>
        /// Only Return is acted on; every other key is left untouched.
        /// </summary>
        private void KeyHandler(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                this.btnApply.PerformClick();
                return;
            }
        }

        private void btnApply_Click(object sender, EventArgs e) {
            // The sender passed on is the Done button, including clicks simulated through
            // PerformClick.
            this.InputApplied?.Invoke(sender, e);
        }

        private void btnDiscard_Click(object sender, EventArgs e) {
            this.InputDiscarded?.Invoke(sender, e);
        }

        /// <summary>
        /// Handled at command-key level, so Escape cancels whichever child has focus; returning
        /// true stops further processing of the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.Escape) {
                this.btnDiscard.PerformClick();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);

        }

        /// <summary>
        /// Focus goes back to the first coordinate field so typing can continue after toggling the
        /// pin.
        /// </summary>
        private void cbFixed_CheckedChanged(object sender, EventArgs e) {
            mIsAlwaysVisible = cbFixed.Checked;
            this.CoordsControl?.SetFocusOnFirst();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; ArrangeControls overwrites these positions. When the form is shown
        /// modally, the buttons' DialogResult values also close it after a click.
        /// </summary>
        private void InitializeComponent() {
            this.btnApply = new System.Windows.Forms.Button();
            this.btnDiscard = new System.Windows.Forms.Button();
            this.cbFixed = new System.Windows.Forms.CheckBox();
            this.separator = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.Location = new System.Drawing.Point(5, 212);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "Done";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnDiscard
            // 
            this.btnDiscard.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDiscard.Location = new System.Drawing.Point(86, 212);
            this.btnDiscard.Name = "btnDiscard";
            this.btnDiscard.Size = new System.Drawing.Size(75, 23);
            this.btnDiscard.TabIndex = 1;
            this.btnDiscard.Text = "Cancel";
            this.btnDiscard.UseVisualStyleBackColor = true;
            this.btnDiscard.Click += new System.EventHandler(this.btnDiscard_Click);
            // 
            // cbFixed
            // 
            this.cbFixed.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbFixed.AutoSize = true;
            this.cbFixed.Image = global::Welnevan.CustomGeometry.Properties.Resources.pushpin_s;
            this.cbFixed.Location = new System.Drawing.Point(128, 3);
            this.cbFixed.Name = "cbFixed";
            this.cbFixed.Size = new System.Drawing.Size(33, 24);
            this.cbFixed.TabIndex = 3;
            this.cbFixed.Text = " ";
            this.cbFixed.UseVisualStyleBackColor = true;
            this.cbFixed.CheckedChanged += new System.EventHandler(this.cbFixed_CheckedChanged);
            // 
            // separator
            // 
            this.separator.Location = new System.Drawing.Point(16, 200);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(133, 2);
            this.separator.TabIndex = 4;
            this.separator.TabStop = false;
            // 
            // CGDefinitionPalette
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(166, 249);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.cbFixed);
            this.Controls.Add(this.btnDiscard);
            this.Controls.Add(this.btnApply);
            this.Name = "CGDefinitionPalette";
            this.ShowIcon = false;
            this.Text = "Positioning";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
