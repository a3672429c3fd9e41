using System;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
    using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

    public class CalculationWindowForm : CalculationForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lCentralOP;
        private System.Windows.Forms.ComboBox cbVertical;
        private System.Windows.Forms.CheckBox cbxVertical;

        public CalculationWindowForm()
        {
            this.InitializeComponent();
            this.Translate();

            this.cbVertical.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbVertical.DisplayMember = "Value";
            this.cbVertical.ValueMember = "Key";
            this.cbVertical.SelectedValue = 150;
            this.cbVertical.SelectedValueChanged += this.ValueChanged;
            // Unlike the veranda form, the check box also raises a change here, since its state is
            // written to the model.
            this.cbxVertical.CheckedChanged += this.ValueChanged;
        }

        private void Translate()
        {
            string module = "STT_CSR";
            Translation amadeusTranslationInterface = Translation.amadeusTranslationInterface;
            amadeusTranslationInterface.Begin(module);
            this.lCentralOP.Text = amadeusTranslationInterface.TranslateMessage(96, this.lCentralOP.Text);
            amadeusTranslationInterface.End();
        }

        public override void UpdateFromModel(StaticConstruction model)
        {
            StaticLimitChannelDisplacement limit = model.LimitChannelDisplacements;

            if (limit.IsEmpty())
            {
                return;
            }

            if (limit.GetRelLimit(LimitChannelDisplacementType.I) != -1)
            {
                this.cbVertical.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.I);
                // The absolute limit is a double, so it is compared with a 1e-05 tolerance; e.g.
                // 1.5 checks the box and 0 clears it.
                this.cbxVertical.Checked = Math.Abs(limit.GetAbsLimit(LimitChannelDisplacementType.I) - 1.5) < 1e-05 ? true : false;
            }
            else
            {
                this.cbVertical.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.II);
                this.cbxVertical.Checked = Math.Abs(limit.GetAbsLimit(LimitChannelDisplacementType.II) - 1.5) < 1e-05 ? true : false;
            }
        }

        public override void UpdateToModel(StaticConstruction model)
        {
            // Builds a fresh limit set holding only type II; the (int) unboxing throws if no
            // relative limit is selected.
            StaticLimitChannelDisplacement limit = new StaticLimitChannelDisplacement();
            double abslimit = 0;
            if (this.cbxVertical.Checked)
            {
                abslimit = 1.5;
            }
            limit.Add(LimitChannelDisplacementType.II, abslimit, (int)this.cbVertical.SelectedValue);
            model.LimitChannelDisplacements = limit;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lCentralOP = new System.Windows.Forms.Label();
            this.cbVertical = new System.Windows.Forms.ComboBox();
            this.cbxVertical = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lCentralOP
            // 
            this.lCentralOP.AutoSize = true;
            this.lCentralOP.Location = new System.Drawing.Point(4, 4);
            this.lCentralOP.Name = "lCentralOP";
            this.lCentralOP.Size = new System.Drawing.Size(124, 13);
            this.lCentralOP.TabIndex = 0;
            this.lCentralOP.Text = "_Central openning profile";
            // 
            // cbVertical
            // 
            this.cbVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVertical.FormattingEnabled = true;
            this.cbVertical.Location = new System.Drawing.Point(35, 25);
            this.cbVertical.Name = "cbVertical";
            this.cbVertical.Size = new System.Drawing.Size(63, 21);
            this.cbVertical.TabIndex = 1;
            // 
            // cbxVertical
            // 
            this.cbxVertical.AutoSize = true;
            this.cbxVertical.Checked = true;
            this.cbxVertical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxVertical.Location = new System.Drawing.Point(104, 27);
            this.cbxVertical.Name = "cbxVertical";
            this.cbxVertical.Size = new System.Drawing.Size(57, 17);
            this.cbxVertical.TabIndex = 2;
            this.cbxVertical.Text = "15 mm";
            this.cbxVertical.UseVisualStyleBackColor = true;
            // 
            // CalculationWindowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cbxVertical);
            this.Controls.Add(this.cbVertical);
            this.Controls.Add(this.lCentralOP);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculationWindowForm";
            this.Size = new System.Drawing.Size(164, 49);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
