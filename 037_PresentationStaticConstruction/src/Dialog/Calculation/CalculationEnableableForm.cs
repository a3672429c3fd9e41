/*
 * Hosts another calculation form in a panel below a checkbox. The checkbox enables or disables
 * that panel and is stored as the model's DisplacementLimitsEnabled flag. Model reads and writes
 * go first to the hosted form and then to the checkbox.
 */
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using System;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
    public class CalculationEnableableForm : CalculationForm
    {
        /// <summary>
        /// This stays null when the parameterless constructor is used, and both update methods then
        /// skip delegation through their null-conditional calls.
        /// </summary>
        CalculationForm _targetForm;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pCalculationForm;
        private System.Windows.Forms.CheckBox cbEnableLimits;

        public CalculationEnableableForm()
        {
            InitializeComponent();
            Translate();

            // The designer already wires cbEnableLimits_CheckedChanged, so each toggle runs both
            // that handler and ValueChanged.
            cbEnableLimits.CheckedChanged += ValueChanged;
        }

        void Translate()
        {
            var literalClass = "STT_CSR";
            var translation = Winforms.Translation.Translation.amadeusTranslationInterface;

            translation.Begin(literalClass);
            cbEnableLimits.Text = translation.TranslateMessage(97, cbEnableLimits.Text);
            translation.End();
        }

        /// <summary>
        /// Chaining to the parameterless constructor makes sure the panel exists before the target
        /// form is added to it.
        /// </summary>
        public CalculationEnableableForm(CalculationForm targetForm) : this()
        {
            _targetForm = targetForm;

            pCalculationForm.Controls.Add(targetForm);
        }

        public override void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            DisableOnValueChanged = true;

            _targetForm?.UpdateFromModel(model);

            // The flag is cleared before the checkbox is set, so the checkbox assignment falls
            // outside the span it covers.
            DisableOnValueChanged = false;

            cbEnableLimits.Checked = model.DisplacementLimitsEnabled;
        }

        public override void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            _targetForm?.UpdateToModel(model);

            model.DisplacementLimitsEnabled = cbEnableLimits.Checked;
        }

        private void cbEnableLimits_CheckedChanged(object sender, EventArgs e)
        {
            pCalculationForm.Enabled = cbEnableLimits.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pCalculationForm = new System.Windows.Forms.Panel();
            this.cbEnableLimits = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.pCalculationForm, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbEnableLimits, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(93, 79);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pCalculationForm
            // 
            this.pCalculationForm.AutoSize = true;
            this.pCalculationForm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pCalculationForm.Location = new System.Drawing.Point(0, 26);
            this.pCalculationForm.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pCalculationForm.MinimumSize = new System.Drawing.Size(50, 50);
            this.pCalculationForm.Name = "pCalculationForm";
            this.pCalculationForm.Size = new System.Drawing.Size(50, 50);
            this.pCalculationForm.TabIndex = 0;
            // 
            // cbEnableLimits
            // 
            this.cbEnableLimits.AutoSize = true;
            this.cbEnableLimits.Checked = true;
            this.cbEnableLimits.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEnableLimits.Location = new System.Drawing.Point(3, 3);
            this.cbEnableLimits.Name = "cbEnableLimits";
            this.cbEnableLimits.Size = new System.Drawing.Size(87, 17);
            this.cbEnableLimits.TabIndex = 1;
            this.cbEnableLimits.Text = "_Apply Limits";
            this.cbEnableLimits.UseVisualStyleBackColor = true;
            this.cbEnableLimits.CheckedChanged += new System.EventHandler(this.cbEnableLimits_CheckedChanged);
            // 
            // CalculationEnableableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CalculationEnableableForm";
            this.Size = new System.Drawing.Size(93, 79);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
