/*
 * Edits the model's limit-channel deflection limits for the rafter, left transom and upper
 * transom, using combo boxes filled from the shared deflection-limit list. A checkbox adds an
 * absolute part of 0.3 to the upper transom. UpdateFromModel copies the stored values into the
 * controls, and UpdateToModel replaces the model's set with a new one built from them. Every
 * control change is forwarded to ValueChanged.
 */
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using System.Windows.Forms;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
    public class CalculationOnePaneForm : CalculationForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbRaftVertical;
        private System.Windows.Forms.Label lRafter;
        private System.Windows.Forms.ComboBox cbTranVertical;
        private System.Windows.Forms.ComboBox cbTranHorizontal;
        private System.Windows.Forms.Label lTransomIY;
        private System.Windows.Forms.Label lTransomIX;
        private System.Windows.Forms.CheckBox cbxTranVertical;

        public CalculationOnePaneForm()
        {
            InitializeComponent();
            Translate();

            // Each combo gets its own BindingSource, so selections stay independent. DisplayMember
            // and ValueMember name the KeyValuePair properties, so the text is shown and
            // SelectedValue yields the integer key.
            cbRaftVertical.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbRaftVertical.DisplayMember = "Value";
            cbRaftVertical.ValueMember = "Key";
            cbRaftVertical.SelectedValue = 200;
            // The handlers are attached after the defaults 200, 200 and 500 are selected, so those
            // assignments do not raise ValueChanged.
            cbRaftVertical.SelectedValueChanged += ValueChanged;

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
            // Each label's text is replaced by the result for its message id within the STT_CSR
            // literal class, with the designer text passed along. Begin and End bracket the calls.
            lRafter.Text = translation.TranslateMessage(94, lRafter.Text);
            lTransomIX.Text = translation.TranslateMessage(92, lTransomIX.Text);
            lTransomIY.Text = translation.TranslateMessage(93, lTransomIY.Text);
            translation.End();
        }

        public override void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            var channelLimits = model.LimitChannelDisplacements;

            // An empty set leaves the controls on their current selections.
            if (channelLimits.IsEmpty()) return;

            cbTranHorizontal.SelectedValue = channelLimits.GetRelLimit(LimitChannelDisplacementType.VERTICAL_CURT_LEFT_TRANSOM);
            cbTranVertical.SelectedValue = channelLimits.GetRelLimit(LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM);
            cbRaftVertical.SelectedValue = channelLimits.GetRelLimit(LimitChannelDisplacementType.ONE_PANE_RAFTER);
            // The box is checked only when the stored absolute part is within 0.00001 of 0.3, the
            // value UpdateToModel writes when it is checked. Any other value, including 0,
            // unchecks it.
            cbxTranVertical.Checked = System.Math.Abs(channelLimits.GetAbsLimit(LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM) - 0.3) < 0.00001;
        }

        public override void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            // The new set contains only these three entries. The casts assume every combo has a
            // selected integer key, which the DropDownList style guarantees by preventing free
            // text.
            var channelLimits = new StaticLimitChannelDisplacement();

            channelLimits.Add(LimitChannelDisplacementType.ONE_PANE_RAFTER, 0, (int)cbRaftVertical.SelectedValue);
            channelLimits.Add(LimitChannelDisplacementType.VERTICAL_CURT_LEFT_TRANSOM, 0, (int)cbTranHorizontal.SelectedValue);
            double absValue = 0;
            // Example: with the box checked, the upper transom is stored as absolute 0.3 plus the
            // chosen relative key, such as 500. With it unchecked, the absolute part is 0.
            if (cbxTranVertical.Checked)
            {
                absValue = 0.3;
            }
            channelLimits.Add(LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM, absValue, (int)cbTranVertical.SelectedValue);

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
            this.cbRaftVertical = new System.Windows.Forms.ComboBox();
            this.lRafter = new System.Windows.Forms.Label();
            this.cbTranVertical = new System.Windows.Forms.ComboBox();
            this.cbTranHorizontal = new System.Windows.Forms.ComboBox();
            this.lTransomIY = new System.Windows.Forms.Label();
            this.lTransomIX = new System.Windows.Forms.Label();
            this.cbxTranVertical = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cbRaftVertical
            // 
            this.cbRaftVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRaftVertical.FormattingEnabled = true;
            this.cbRaftVertical.Location = new System.Drawing.Point(35, 22);
            this.cbRaftVertical.Name = "cbRaftVertical";
            this.cbRaftVertical.Size = new System.Drawing.Size(63, 21);
            this.cbRaftVertical.TabIndex = 3;
            // 
            // lRafter
            // 
            this.lRafter.AutoSize = true;
            this.lRafter.Location = new System.Drawing.Point(4, 4);
            this.lRafter.Name = "lRafter";
            this.lRafter.Size = new System.Drawing.Size(42, 13);
            this.lRafter.TabIndex = 0;
            this.lRafter.Text = "_Rafter";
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
            this.cbxTranVertical.Location = new System.Drawing.Point(104, 112);
            this.cbxTranVertical.Name = "cbxTranVertical";
            this.cbxTranVertical.Size = new System.Drawing.Size(51, 17);
            this.cbxTranVertical.TabIndex = 6;
            this.cbxTranVertical.Text = "3 mm";
            this.cbxTranVertical.UseVisualStyleBackColor = true;
            // 
            // CalculationOnePaneForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cbxTranVertical);
            this.Controls.Add(this.cbRaftVertical);
            this.Controls.Add(this.lRafter);
            this.Controls.Add(this.cbTranVertical);
            this.Controls.Add(this.cbTranHorizontal);
            this.Controls.Add(this.lTransomIY);
            this.Controls.Add(this.lTransomIX);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculationOnePaneForm";
            this.Size = new System.Drawing.Size(158, 134);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
