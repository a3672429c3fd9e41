/*
 * Edits the model's limit-channel deflection limits for the left transom, upper transom and
 * mullion, using three combo boxes and a checkbox. The combos hold relative limits keyed by
 * integers, and the checkbox adds an absolute part of 0.3 to the upper transom. The mullion list
 * has an extra key 3005. UpdateToModel splits that key into relative -300 plus absolute 0.5, and
 * UpdateFromModel restores it when the stored absolute part is 0.5. Every control change is
 * forwarded to ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
    public class CalculationFacadeForm : CalculationForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbMullVertical;
        private System.Windows.Forms.Label lMullion;
        private System.Windows.Forms.ComboBox cbTranVertical;
        private System.Windows.Forms.ComboBox cbTranHorizontal;
        private System.Windows.Forms.Label lTransomIY;
        private System.Windows.Forms.Label lTransomIX;
        private System.Windows.Forms.CheckBox cbxTranVertical;

        public CalculationFacadeForm()
        {
            InitializeComponent();
            Translate();

            // The mullion has its own list. Its keys are written to the model as they are, except
            // 3005, which UpdateToModel translates before storing.
            var mullionVerticleDeflectionLimits = new Dictionary<int, string>
            {
              { 200, "1/200" },
              { 250, "1/250" },
              { 300, "1/300" },
              { 3005, "1/300 + 5mm" },
            };

            cbMullVertical.DataSource = new BindingSource(mullionVerticleDeflectionLimits, null);
            // DisplayMember and ValueMember name the KeyValuePair properties, so the combo shows
            // the text and SelectedValue yields the integer key.
            cbMullVertical.DisplayMember = "Value";
            cbMullVertical.ValueMember = "Key";
            cbMullVertical.SelectedValue = 200;
            // The handler is attached after the default selection is set, so that assignment does
            // not raise ValueChanged.
            cbMullVertical.SelectedValueChanged += ValueChanged;

            // Each combo gets its own BindingSource, so selecting in one does not move the current
            // item of another.
            cbTranHorizontal.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbTranHorizontal.DisplayMember = "Value";
            cbTranHorizontal.ValueMember = "Key";
            cbTranHorizontal.SelectedValue = 200;
            cbTranHorizontal.SelectedValueChanged += ValueChanged;

            cbTranVertical.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbTranVertical.DisplayMember = "Value";
            cbTranVertical.ValueMember = "Key";
            cbTranVertical.SelectedValue = 500;
            cbTranVertical.SelectedValueChanged += ValueChanged;
            cbxTranVertical.CheckedChanged += ValueChanged;
        }

        void Translate()
        {
            var literalClass = "STT_CSR";
            var translation = Winforms.Translation.Translation.amadeusTranslationInterface;

            translation.Begin(literalClass);
            lMullion.Text = translation.TranslateMessage(91, lMullion.Text);
            lTransomIX.Text = translation.TranslateMessage(92, lTransomIX.Text);
            lTransomIY.Text = translation.TranslateMessage(93, lTransomIY.Text);
            translation.End();
        }

        public override void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            var channelLimits = model.LimitChannelDisplacements;

            // With no stored limits, the controls keep their current selections, which start as
            // the constructor defaults.
            if (channelLimits.IsEmpty()) return;

            cbTranHorizontal.SelectedValue = channelLimits.GetRelLimit(LimitChannelDisplacementType.VERTICAL_CURT_LEFT_TRANSOM);
            cbTranVertical.SelectedValue = channelLimits.GetRelLimit(LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM);
            cbMullVertical.SelectedValue = channelLimits.GetRelLimit(LimitChannelDisplacementType.VERTICAL_CURT_MULLION);
            // The absolute limit is a double, so it is compared with a tolerance of 0.00001 rather
            // than with equality.
            cbxTranVertical.Checked = Math.Abs(channelLimits.GetAbsLimit(LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM) - 0.3) < 0.00001;
            // This runs after the mullion's relative limit has been assigned, so it overrides that
            // assignment: any stored absolute part of 0.5 selects key 3005, whatever the relative
            // value is.
            if (Math.Abs(channelLimits.GetAbsLimit(LimitChannelDisplacementType.VERTICAL_CURT_MULLION) - 0.5) < 0.00001)
            {
                cbMullVertical.SelectedValue = 3005;
            }
        }

        public override void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            // A fresh set holding only these three entries is built and assigned to the model.
            var channelLimits = new StaticLimitChannelDisplacement();

            // The casts assume each combo has a selected integer key; the DropDownList style
            // prevents free text.
            channelLimits.Add(LimitChannelDisplacementType.VERTICAL_CURT_LEFT_TRANSOM, 0, (int)cbTranHorizontal.SelectedValue);
            double absValue = 0;
            if (cbxTranVertical.Checked)
            {
                absValue = 0.3;
            }
            channelLimits.Add(LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM, absValue, (int)cbTranVertical.SelectedValue);
            // The reset keeps the upper transom's absolute part from carrying into the mullion
            // entry.
            absValue = 0;
            var relValue = (int)cbMullVertical.SelectedValue;
            // Example: choosing 1/300 + 5mm gives relValue 3005, which is stored as relative -300
            // and absolute 0.5. Any other key is stored unchanged with absolute 0.
            if (relValue == 3005)
            {
                relValue = -300;
                absValue = 0.5;
            }

            channelLimits.Add(LimitChannelDisplacementType.VERTICAL_CURT_MULLION, absValue, relValue);

            model.LimitChannelDisplacements = channelLimits;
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
            this.cbMullVertical = new System.Windows.Forms.ComboBox();
            this.lMullion = new System.Windows.Forms.Label();
            this.cbTranVertical = new System.Windows.Forms.ComboBox();
            this.cbTranHorizontal = new System.Windows.Forms.ComboBox();
            this.lTransomIY = new System.Windows.Forms.Label();
            this.lTransomIX = new System.Windows.Forms.Label();
            this.cbxTranVertical = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cbMullVertical
            // 
            this.cbMullVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMullVertical.FormattingEnabled = true;
            this.cbMullVertical.Location = new System.Drawing.Point(35, 22);
            this.cbMullVertical.Margin = new System.Windows.Forms.Padding(5);
            this.cbMullVertical.Name = "cbMullVertical";
            this.cbMullVertical.Size = new System.Drawing.Size(117, 21);
            this.cbMullVertical.TabIndex = 3;
            // 
            // lMullion
            // 
            this.lMullion.AutoSize = true;
            this.lMullion.Location = new System.Drawing.Point(4, 4);
            this.lMullion.Name = "lMullion";
            this.lMullion.Size = new System.Drawing.Size(46, 13);
            this.lMullion.TabIndex = 0;
            this.lMullion.Text = "_Mullion";
            // 
            // cbTranVertical
            // 
            this.cbTranVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTranVertical.FormattingEnabled = true;
            this.cbTranVertical.Location = new System.Drawing.Point(35, 110);
            this.cbTranVertical.Name = "cbTranVertical";
            this.cbTranVertical.Size = new System.Drawing.Size(63, 21);
            this.cbTranVertical.TabIndex = 5;
            // 
            // cbTranHorizontal
            // 
            this.cbTranHorizontal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTranHorizontal.FormattingEnabled = true;
            this.cbTranHorizontal.Location = new System.Drawing.Point(35, 66);
            this.cbTranHorizontal.Name = "cbTranHorizontal";
            this.cbTranHorizontal.Size = new System.Drawing.Size(63, 21);
            this.cbTranHorizontal.TabIndex = 4;
            // 
            // lTransomIY
            // 
            this.lTransomIY.AutoSize = true;
            this.lTransomIY.Location = new System.Drawing.Point(4, 92);
            this.lTransomIY.Name = "lTransomIY";
            this.lTransomIY.Size = new System.Drawing.Size(67, 13);
            this.lTransomIY.TabIndex = 2;
            this.lTransomIY.Text = "_Transom IY";
            // 
            // lTransomIX
            // 
            this.lTransomIX.AutoSize = true;
            this.lTransomIX.Location = new System.Drawing.Point(4, 48);
            this.lTransomIX.Name = "lTransomIX";
            this.lTransomIX.Size = new System.Drawing.Size(67, 13);
            this.lTransomIX.TabIndex = 1;
            this.lTransomIX.Text = "_Transom IX";
            // 
            // cbxTranVertical
            // 
            this.cbxTranVertical.AutoSize = true;
            this.cbxTranVertical.Checked = true;
            this.cbxTranVertical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxTranVertical.Location = new System.Drawing.Point(106, 112);
            this.cbxTranVertical.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbxTranVertical.Name = "cbxTranVertical";
            this.cbxTranVertical.Size = new System.Drawing.Size(51, 17);
            this.cbxTranVertical.TabIndex = 6;
            this.cbxTranVertical.Text = "3 mm";
            this.cbxTranVertical.UseVisualStyleBackColor = true;
            // 
            // CalculationFacadeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cbxTranVertical);
            this.Controls.Add(this.cbMullVertical);
            this.Controls.Add(this.lMullion);
            this.Controls.Add(this.cbTranVertical);
            this.Controls.Add(this.cbTranHorizontal);
            this.Controls.Add(this.lTransomIY);
            this.Controls.Add(this.lTransomIX);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculationFacadeForm";
            this.Size = new System.Drawing.Size(157, 134);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
