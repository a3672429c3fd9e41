/*
 * Edits three relative deflection limits and moves them between the dialog controls and the
 * model's LimitChannelDisplacements. These are a rafter vertical limit, a transom horizontal
 * limit, and a transom vertical limit with a checkbox-selected absolute part. The constructor
 * builds and translates the controls and binds three combo boxes to separate deflection-limit
 * lists. It sets their defaults and then attaches the base ValueChanged handler to the combos and
 * the checkbox. UpdateFromModel and UpdateToModel read and write the same three limit types, so a
 * round trip through the form keeps the same entries.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.Winforms.Translation;

#endregion

namespace Presentation.StaticConstruction.Dialog.Calculation
{
    /// <summary>
    /// Calculation page for the two-pane case with a single rafter and transom set.
    /// </summary>
    public class CalculationTwoPanesForm : CalculationForm
    {
        /// <summary>
        /// Translate must follow InitializeComponent because it reads and overwrites the captions
        /// the designer code creates.
        /// </summary>
        public CalculationTwoPanesForm() : base()
        {
            InitializeComponent();
            Translate();

            // Each combo gets its own BindingSource over a fresh list, so the selections stay
            // independent; Key holds the int value and Value the shown text.
            cbRaftVertical.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbRaftVertical.DisplayMember = "Value";
            cbRaftVertical.ValueMember = "Key";
            // The default is set before the handler is attached, so setting defaults raises no
            // ValueChanged; transom vertical defaults to 500, the others to 200.
            cbRaftVertical.SelectedValue = 200;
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

            // Unlike the combos, the checkbox reports changes as well, so toggling it also raises
            // ValueChanged.
            cbxTranVertical.CheckedChanged += ValueChanged;
        }

        /// <summary>
        /// Caption lookups for the "STT_CSR" message set, bracketed by Begin and End.
        /// </summary>
        private void Translate()
        {
            string message = "STT_CSR";
            Translation translationInterface = Translation.amadeusTranslationInterface;
            translationInterface.Begin(message);
            lRafter.Text = translationInterface.TranslateMessage(94, lRafter.Text);
            lTransomIX.Text = translationInterface.TranslateMessage(92, lTransomIX.Text);
            lTransomIY.Text = translationInterface.TranslateMessage(93, lTransomIY.Text);
            translationInterface.End();
        }

        /// <summary>
        /// Returns early on an empty model so the constructor defaults remain; otherwise all three
        /// combos and the checkbox are set, each assignment able to raise ValueChanged.
        /// </summary>
        public override void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            Kernel.StaticConstruction.FrameworkHelper.StaticLimitChannelDisplacement limits = model.LimitChannelDisplacements;
            if (limits.IsEmpty())
            {
                return;
            }

            cbTranHorizontal.SelectedValue = limits.GetRelLimit
                (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.TransomHorizontal);
            cbTranVertical.SelectedValue = limits.GetRelLimit
                (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.TransomVertical);
            cbRaftVertical.SelectedValue = limits.GetRelLimit
                (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RaftVertical);
            // Ticked only when the TransomVertical absolute limit is 0.3 within 0.00001, allowing
            // for floating-point storage.
            cbxTranVertical.Checked = (Math.Abs(limits.GetAbsLimit
                (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.TransomVertical)  - 0.3) < 0.00001);
        }

        /// <summary>
        /// Replaces the model's limits with a new object holding exactly three entries; the (int)
        /// casts rely on the combo keys being ints.
        /// </summary>
        public override void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            Kernel.StaticConstruction.FrameworkHelper.StaticLimitChannelDisplacement limits = new Kernel.StaticConstruction.FrameworkHelper.StaticLimitChannelDisplacement();

            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RaftVertical,
                0.0, (int)cbRaftVertical.SelectedValue);
            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.TransomHorizontal,
                0.0, (int)cbTranHorizontal.SelectedValue);

            // Only TransomVertical carries an absolute part: 0.3 when ticked, else 0.0.
            double deflection = 0.0;
            if (cbxTranVertical.Checked)
            {
                deflection = 0.3;
            }
            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.TransomVertical,
                deflection, (int)cbTranVertical.SelectedValue);

            // The model changes only at this assignment.
            model.LimitChannelDisplacements = limits;
        }

        #region Components Designer generated code

        /// <summary>
        /// InitializeComponent never assigns components, so the null check avoids disposing null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out labels and combos in one column with the checkbox beside the transom vertical
        /// combo; the checkbox starts ticked, so an untouched form writes 0.3.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbRaftVertical = new System.Windows.Forms.ComboBox();
            this.cbTranVertical = new System.Windows.Forms.ComboBox();
            this.cbTranHorizontal = new System.Windows.Forms.ComboBox();
            this.lTransomIY = new System.Windows.Forms.Label();
            this.lTransomIX = new System.Windows.Forms.Label();
            this.lRafter = new System.Windows.Forms.Label();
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
            // lRafter
            // 
            this.lRafter.AutoSize = true;
            this.lRafter.Location = new System.Drawing.Point(4, 4);
            this.lRafter.Name = "lRafter";
            this.lRafter.Size = new System.Drawing.Size(42, 13);
            this.lRafter.TabIndex = 0;
            this.lRafter.Text = "_Rafter";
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
            // CalculationTwoPanesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cbxTranVertical);
            this.Controls.Add(this.cbRaftVertical);
            this.Controls.Add(this.lTransomIY);
            this.Controls.Add(this.cbTranVertical);
            this.Controls.Add(this.cbTranHorizontal);
            this.Controls.Add(this.lTransomIX);
            this.Controls.Add(this.lRafter);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculationTwoPanesForm";
            this.Size = new System.Drawing.Size(158, 134);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stays null here; Dispose handles that case.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbRaftVertical;
        private System.Windows.Forms.Label lTransomIY;
        private System.Windows.Forms.ComboBox cbTranVertical;
        private System.Windows.Forms.ComboBox cbTranHorizontal;
        private System.Windows.Forms.Label lTransomIX;
        private System.Windows.Forms.Label lRafter;
        /// <summary>
        /// Ticked means an absolute limit of 0.3 is written for TransomVertical.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxTranVertical;

        #endregion
    }
}
