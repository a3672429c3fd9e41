/*
 * Modal options dialog with three checkboxes choosing which total lengths to include in the
 * complete parts list. The caller passes the initial states to the constructor, shows the dialog,
 * and reads the choices back through the three getters. The OK button carries DialogResult.OK and
 * is the AcceptButton, so either clicking it or pressing Enter closes the dialog with OK.
 */
using System.Windows.Forms;
using Kernel.dotnet;

namespace Presentation.Winforms.Forms
{
    /// <summary>
    /// Form to configurate the complete part list
    /// </summary>
    public class PartListConfiguration : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox cbTotalLengthGaskets;
        private System.Windows.Forms.CheckBox cbTotalLengthThermalBreak;
        private System.Windows.Forms.CheckBox cbTotalLengthFireResistant;
        private System.Windows.Forms.Button btnOK;

        public PartListConfiguration(bool gaskets, bool thermalBreak, bool fireResistant)
        {
            InitializeComponent();

            // Initial states come from the caller, so the dialog reflects the current settings.
            cbTotalLengthGaskets.Checked = gaskets;
            cbTotalLengthThermalBreak.Checked = thermalBreak;
            cbTotalLengthFireResistant.Checked = fireResistant;

            // Runs after InitializeComponent because it overwrites the designer's placeholder
            // texts.
            this.translate();
        }

        /// <summary>
        /// Translate the literals of the form
        /// </summary>
        private void translate()
        {
            // All texts come from the "KONSTUECK" context; each call passes a numeric id and the
            // designer's placeholder text.
            HN_Localization localization = new HN_Localization("KONSTUECK");
            this.Text = localization.Translate(100, "__Complete parts list");
            btnOK.Text = localization.Translate(0, "__OK");
            cbTotalLengthGaskets.Text = localization.Translate(12, "__Total length of gaskets");
            cbTotalLengthThermalBreak.Text = localization.Translate(13, "__Total length of thermal break");
            cbTotalLengthFireResistant.Text = localization.Translate(111, "__Total length of fire resistant strips");
        }

        #region Public methods

        /// <summary>
        /// Get the check state of the checkbox cbTotalLengthGaskets
        /// </summary>
        public bool GetTotalLengthGaskets()
        {
            // Reads the live checkbox state; the caller reads it after ShowDialog returns.
            return cbTotalLengthGaskets.Checked;
        }

        /// <summary>
        /// Get the check state of the checkbox cbTotalLengthThermalBreak
        /// </summary>
        public bool GetTotalLengthThermalBreak()
        {
            return cbTotalLengthThermalBreak.Checked;
        }

        /// <summary>
        /// Get the check state of the checkbox cbTotalLengthFireResistant
        /// </summary>
        public bool GetTotalLengthFireResistant()
        {
            return cbTotalLengthFireResistant.Checked;
        }

        #endregion Public methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            cbTotalLengthGaskets = new System.Windows.Forms.CheckBox();
            cbTotalLengthThermalBreak = new System.Windows.Forms.CheckBox();
            cbTotalLengthFireResistant = new System.Windows.Forms.CheckBox();
            btnOK = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // cbTotalLengthGaskets
            // 
            cbTotalLengthGaskets.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbTotalLengthGaskets.Location = new System.Drawing.Point(12, 12);
            cbTotalLengthGaskets.Name = "cbTotalLengthGaskets";
            cbTotalLengthGaskets.Size = new System.Drawing.Size(326, 24);
            cbTotalLengthGaskets.TabIndex = 0;
            cbTotalLengthGaskets.Text = "__Total length of gaskets";
            cbTotalLengthGaskets.UseVisualStyleBackColor = true;
            // 
            // cbTotalLengthThermalBreak
            // 
            cbTotalLengthThermalBreak.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbTotalLengthThermalBreak.Location = new System.Drawing.Point(12, 42);
            cbTotalLengthThermalBreak.Name = "cbTotalLengthThermalBreak";
            cbTotalLengthThermalBreak.Size = new System.Drawing.Size(326, 17);
            cbTotalLengthThermalBreak.TabIndex = 1;
            cbTotalLengthThermalBreak.Text = "__Total length of thermal break";
            cbTotalLengthThermalBreak.UseVisualStyleBackColor = true;
            // 
            // cbTotalLengthFireResistant
            // 
            cbTotalLengthFireResistant.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbTotalLengthFireResistant.Location = new System.Drawing.Point(12, 65);
            cbTotalLengthFireResistant.Name = "cbTotalLengthFireResistant";
            cbTotalLengthFireResistant.Size = new System.Drawing.Size(326, 17);
            cbTotalLengthFireResistant.TabIndex = 2;
            cbTotalLengthFireResistant.Text = "__Total length of fire resistant strips";
            cbTotalLengthFireResistant.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(263, 100);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "__OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // PartListConfiguration
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(350, 135);
            Controls.Add(btnOK);
            Controls.Add(cbTotalLengthFireResistant);
            Controls.Add(cbTotalLengthThermalBreak);
            Controls.Add(cbTotalLengthGaskets);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PartListConfiguration";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "__Complete parts list";
            ResumeLayout(false);
        }

        #endregion
    }
}
