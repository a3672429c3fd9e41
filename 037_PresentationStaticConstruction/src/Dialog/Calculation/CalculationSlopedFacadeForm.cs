/*
 * Edits the relative deflection limits for a roof group and a facade group, three members each,
 * and moves them between the dialog controls and the model's LimitChannelDisplacements. The
 * constructor builds the controls, translates their captions, and binds six combo boxes to
 * separate deflection-limit lists. It sets their defaults and only then hooks the base
 * ValueChanged handler. UpdateFromModel fills the controls from the model, preferring a group-wide
 * limit over per-member limits. UpdateToModel always writes a new limits object with six
 * per-member entries, and one checkbox per group selects an absolute limit of 0.3 on the transom
 * IY entry.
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
    /// Calculation page for the sloped facade case; the roof and facade groups use the same control
    /// layout and are handled by parallel code.
    /// </summary>
    public class CalculationSlopedFacadeForm : CalculationForm
    {
        /// <summary>
        /// Translate must follow InitializeComponent because it reads and overwrites the captions
        /// the designer code creates.
        /// </summary>
        public CalculationSlopedFacadeForm() : base()
        {
            InitializeComponent();
            Translate();

            // Each combo gets its own BindingSource over a fresh list, so selecting in one combo
            // does not move the current item of another; Key is the int value and Value the shown
            // text.
            cbRafter.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbRafter.DisplayMember = "Value";
            cbRafter.ValueMember = "Key";
            // The default is set before the handler is attached, so filling in defaults does not
            // raise ValueChanged.
            cbRafter.SelectedValue = 200;
            cbRafter.SelectedValueChanged += ValueChanged;

            cbRoofTransomIX.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbRoofTransomIX.DisplayMember = "Value";
            cbRoofTransomIX.ValueMember = "Key";
            cbRoofTransomIX.SelectedValue = 200;
            cbRoofTransomIX.SelectedValueChanged += ValueChanged;

            cbRoofTransomIY.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbRoofTransomIY.DisplayMember = "Value";
            cbRoofTransomIY.ValueMember = "Key";
            // Transom IY combos default to 500, the other members to 200.
            cbRoofTransomIY.SelectedValue = 500;
            cbRoofTransomIY.SelectedValueChanged += ValueChanged;

            cbMullion.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbMullion.DisplayMember = "Value";
            cbMullion.ValueMember = "Key";
            cbMullion.SelectedValue = 200;
            cbMullion.SelectedValueChanged += ValueChanged;

            cbFacadeTransomIX.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbFacadeTransomIX.DisplayMember = "Value";
            cbFacadeTransomIX.ValueMember = "Key";
            cbFacadeTransomIX.SelectedValue = 200;
            cbFacadeTransomIX.SelectedValueChanged += ValueChanged;

            cbFacadeTransomIY.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            cbFacadeTransomIY.DisplayMember = "Value";
            cbFacadeTransomIY.ValueMember = "Key";
            cbFacadeTransomIY.SelectedValue = 500;
            cbFacadeTransomIY.SelectedValueChanged += ValueChanged;
        }

        /// <summary>
        /// Wraps the caption lookups in Begin/End for the "STT_CSR" message set, passing each
        /// control's designer text along with its message number.
        /// </summary>
        private void Translate()
        {
            string message = "STT_CSR";
            Translation translationInterface = Translation.amadeusTranslationInterface;
            translationInterface.Begin(message);
            gbRoof.Text = translationInterface.TranslateMessage(53, gbRoof.Text);
            lRafter.Text = translationInterface.TranslateMessage(39, lRafter.Text);
            lRoofTransomIX.Text = translationInterface.TranslateMessage(92, lRoofTransomIX.Text);
            lRoofTransomIY.Text = translationInterface.TranslateMessage(93, lRoofTransomIY.Text);
            gbFacade.Text = translationInterface.TranslateMessage(53, gbFacade.Text);
            lMullion.Text = translationInterface.TranslateMessage(35, lMullion.Text);
            lFacadeTransomIX.Text = translationInterface.TranslateMessage(92, lFacadeTransomIX.Text);
            lFacadeTransomIY.Text = translationInterface.TranslateMessage(93, lFacadeTransomIY.Text);
            translationInterface.End();
        }

        /// <summary>
        /// If the model holds no limits, the constructor defaults stay. Because the handlers are
        /// already attached, each SelectedValue assignment here can raise ValueChanged.
        /// </summary>
        public override void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            Kernel.StaticConstruction.FrameworkHelper.StaticLimitChannelDisplacement limits = model.LimitChannelDisplacements;
            if (limits.IsEmpty())
            {
                return;
            }
            int rafterRelLimit = limits.GetRelLimit
                (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RoofVertical);
            // GetRelLimit returns -1 for an absent group-wide limit; for example, a RoofVertical
            // value of 300 sets all three roof combos to 300 and skips the per-member roof reads
            // below.
            if (rafterRelLimit != -1)
            {
                cbRafter.SelectedValue = rafterRelLimit;
                cbRoofTransomIX.SelectedValue = rafterRelLimit;
                cbRoofTransomIY.SelectedValue = rafterRelLimit;
            }
            int mullionRelLimit = limits.GetRelLimit
                (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.FacadeVertical);
            if (mullionRelLimit != -1)
            {
                cbMullion.SelectedValue = mullionRelLimit;
                cbFacadeTransomIX.SelectedValue = mullionRelLimit;
                cbFacadeTransomIY.SelectedValue = mullionRelLimit;
            }
            // The per-member types below are read only for a group whose combined limit is absent.
            if (rafterRelLimit == -1)
            {
                cbRafter.SelectedValue = limits.GetRelLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RaftVertical);
                cbRoofTransomIX.SelectedValue = limits.GetRelLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RoofTranHorizontal);
                cbRoofTransomIY.SelectedValue = limits.GetRelLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RoofTranVertical);
                // The checkbox is ticked only when the absolute limit is 0.3 within 0.00001, a
                // tolerance that allows for floating-point storage. When a group-wide limit was
                // used, the checkbox keeps its current state.
                cbxRoofTransomIY.Checked = (Math.Abs(limits.GetAbsLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RoofTranVertical) - 0.3) < 0.00001);
            }

            if (mullionRelLimit == -1)
            {
                cbMullion.SelectedValue = limits.GetRelLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.MullionVertical);
                cbFacadeTransomIX.SelectedValue = limits.GetRelLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.FacadeTranHorizontal);
                cbFacadeTransomIY.SelectedValue = limits.GetRelLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.FacadeTranVertical);
                cbxFacadeTransomIY.Checked = (Math.Abs(limits.GetAbsLimit
                    (Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.FacadeTranVertical) - 0.3) < 0.00001);
            }
        }

        /// <summary>
        /// Builds a new limits object, so anything already in the model, including group-wide
        /// RoofVertical or FacadeVertical entries, is replaced by exactly the six per-member
        /// entries written here.
        /// </summary>
        public override void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            // The (int) casts below rely on the combo keys being ints, as the constructor's int
            // defaults assume.
            Kernel.StaticConstruction.FrameworkHelper.StaticLimitChannelDisplacement limits = new Kernel.StaticConstruction.FrameworkHelper.StaticLimitChannelDisplacement();

            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RaftVertical,
                0.0, (int)cbRafter.SelectedValue);
            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RoofTranHorizontal,
                0.0, (int)cbRoofTransomIX.SelectedValue);

            // Absolute limit is 0.0 for every entry except transom IY, which gets 0.3 when its
            // group's checkbox is ticked.
            double deflection = 0.0;
            if (cbxRoofTransomIY.Checked)
            {
                deflection = 0.3;
            }
            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.RoofTranVertical,
                deflection, (int)cbRoofTransomIY.SelectedValue);

            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.MullionVertical,
                0.0, (int)cbMullion.SelectedValue);
            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.FacadeTranHorizontal,
                0.0, (int)cbFacadeTransomIX.SelectedValue);

            deflection = 0.0;
            if (cbxFacadeTransomIY.Checked)
            {
                deflection = 0.3;
            }
            limits.Add(Kernel.StaticConstruction.FrameworkHelper.LimitChannelDisplacementType.FacadeTranVertical,
                deflection, (int)cbFacadeTransomIY.SelectedValue);

            // Assigning the whole object is the only point where the model changes.
            model.LimitChannelDisplacements = limits;
        }

        #region Components Designer generated code

        /// <summary>
        /// InitializeComponent never assigns components, so the null check keeps disposal from
        /// dereferencing null.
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
        /// Creates the two group boxes with a label, combo and checkbox each; layout is suspended
        /// while properties are set and resumed at the end. Both checkboxes start ticked, so an
        /// untouched form writes 0.3 for the transom IY entries.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbRoof = new System.Windows.Forms.GroupBox();
            this.cbxRoofTransomIY = new System.Windows.Forms.CheckBox();
            this.cbRafter = new System.Windows.Forms.ComboBox();
            this.lRoofTransomIX = new System.Windows.Forms.Label();
            this.lRafter = new System.Windows.Forms.Label();
            this.lRoofTransomIY = new System.Windows.Forms.Label();
            this.cbRoofTransomIY = new System.Windows.Forms.ComboBox();
            this.cbRoofTransomIX = new System.Windows.Forms.ComboBox();
            this.gbFacade = new System.Windows.Forms.GroupBox();
            this.cbxFacadeTransomIY = new System.Windows.Forms.CheckBox();
            this.lMullion = new System.Windows.Forms.Label();
            this.cbMullion = new System.Windows.Forms.ComboBox();
            this.lFacadeTransomIX = new System.Windows.Forms.Label();
            this.lFacadeTransomIY = new System.Windows.Forms.Label();
            this.cbFacadeTransomIY = new System.Windows.Forms.ComboBox();
            this.cbFacadeTransomIX = new System.Windows.Forms.ComboBox();
            this.gbRoof.SuspendLayout();
            this.gbFacade.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRoof
            // 
            this.gbRoof.Controls.Add(this.cbxRoofTransomIY);
            this.gbRoof.Controls.Add(this.cbRafter);
            this.gbRoof.Controls.Add(this.lRoofTransomIX);
            this.gbRoof.Controls.Add(this.lRafter);
            this.gbRoof.Controls.Add(this.lRoofTransomIY);
            this.gbRoof.Controls.Add(this.cbRoofTransomIY);
            this.gbRoof.Controls.Add(this.cbRoofTransomIX);
            this.gbRoof.Location = new System.Drawing.Point(4, 4);
            this.gbRoof.Name = "gbRoof";
            this.gbRoof.Size = new System.Drawing.Size(166, 155);
            this.gbRoof.TabIndex = 6;
            this.gbRoof.TabStop = false;
            this.gbRoof.Text = "_Roof";
            // 
            // cbxRoofTransomIY
            // 
            this.cbxRoofTransomIY.AutoSize = true;
            this.cbxRoofTransomIY.Checked = true;
            this.cbxRoofTransomIY.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxRoofTransomIY.Location = new System.Drawing.Point(108, 124);
            this.cbxRoofTransomIY.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbxRoofTransomIY.Name = "cbxRoofTransomIY";
            this.cbxRoofTransomIY.Size = new System.Drawing.Size(51, 17);
            this.cbxRoofTransomIY.TabIndex = 14;
            this.cbxRoofTransomIY.Text = "3 mm";
            this.cbxRoofTransomIY.UseVisualStyleBackColor = true;
            // 
            // cbRafter
            // 
            this.cbRafter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRafter.FormattingEnabled = true;
            this.cbRafter.Location = new System.Drawing.Point(37, 34);
            this.cbRafter.Margin = new System.Windows.Forms.Padding(5);
            this.cbRafter.Name = "cbRafter";
            this.cbRafter.Size = new System.Drawing.Size(63, 21);
            this.cbRafter.TabIndex = 11;
            // 
            // lRoofTransomIX
            // 
            this.lRoofTransomIX.AutoSize = true;
            this.lRoofTransomIX.Location = new System.Drawing.Point(6, 60);
            this.lRoofTransomIX.Name = "lRoofTransomIX";
            this.lRoofTransomIX.Size = new System.Drawing.Size(67, 13);
            this.lRoofTransomIX.TabIndex = 9;
            this.lRoofTransomIX.Text = "_Transom IX";
            // 
            // lRafter
            // 
            this.lRafter.AutoSize = true;
            this.lRafter.Location = new System.Drawing.Point(6, 16);
            this.lRafter.Name = "lRafter";
            this.lRafter.Size = new System.Drawing.Size(42, 13);
            this.lRafter.TabIndex = 8;
            this.lRafter.Text = "_Rafter";
            // 
            // lRoofTransomIY
            // 
            this.lRoofTransomIY.AutoSize = true;
            this.lRoofTransomIY.Location = new System.Drawing.Point(6, 104);
            this.lRoofTransomIY.Name = "lRoofTransomIY";
            this.lRoofTransomIY.Size = new System.Drawing.Size(67, 13);
            this.lRoofTransomIY.TabIndex = 10;
            this.lRoofTransomIY.Text = "_Transom IY";
            // 
            // cbRoofTransomIY
            // 
            this.cbRoofTransomIY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRoofTransomIY.FormattingEnabled = true;
            this.cbRoofTransomIY.Location = new System.Drawing.Point(37, 122);
            this.cbRoofTransomIY.Name = "cbRoofTransomIY";
            this.cbRoofTransomIY.Size = new System.Drawing.Size(63, 21);
            this.cbRoofTransomIY.TabIndex = 13;
            // 
            // cbRoofTransomIX
            // 
            this.cbRoofTransomIX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRoofTransomIX.FormattingEnabled = true;
            this.cbRoofTransomIX.Location = new System.Drawing.Point(37, 78);
            this.cbRoofTransomIX.Name = "cbRoofTransomIX";
            this.cbRoofTransomIX.Size = new System.Drawing.Size(63, 21);
            this.cbRoofTransomIX.TabIndex = 12;
            // 
            // gbFacade
            // 
            this.gbFacade.Controls.Add(this.cbxFacadeTransomIY);
            this.gbFacade.Controls.Add(this.lMullion);
            this.gbFacade.Controls.Add(this.cbMullion);
            this.gbFacade.Controls.Add(this.lFacadeTransomIX);
            this.gbFacade.Controls.Add(this.lFacadeTransomIY);
            this.gbFacade.Controls.Add(this.cbFacadeTransomIY);
            this.gbFacade.Controls.Add(this.cbFacadeTransomIX);
            this.gbFacade.Location = new System.Drawing.Point(4, 165);
            this.gbFacade.Name = "gbFacade";
            this.gbFacade.Size = new System.Drawing.Size(166, 155);
            this.gbFacade.TabIndex = 7;
            this.gbFacade.TabStop = false;
            this.gbFacade.Text = "_Facade";
            // 
            // cbxFacadeTransomIY
            // 
            this.cbxFacadeTransomIY.AutoSize = true;
            this.cbxFacadeTransomIY.Checked = true;
            this.cbxFacadeTransomIY.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxFacadeTransomIY.Location = new System.Drawing.Point(108, 124);
            this.cbxFacadeTransomIY.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbxFacadeTransomIY.Name = "cbxFacadeTransomIY";
            this.cbxFacadeTransomIY.Size = new System.Drawing.Size(51, 17);
            this.cbxFacadeTransomIY.TabIndex = 14;
            this.cbxFacadeTransomIY.Text = "3 mm";
            this.cbxFacadeTransomIY.UseVisualStyleBackColor = true;
            // 
            // lMullion
            // 
            this.lMullion.AutoSize = true;
            this.lMullion.Location = new System.Drawing.Point(6, 16);
            this.lMullion.Name = "lMullion";
            this.lMullion.Size = new System.Drawing.Size(46, 13);
            this.lMullion.TabIndex = 8;
            this.lMullion.Text = "_Mullion";
            // 
            // cbMullion
            // 
            this.cbMullion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMullion.FormattingEnabled = true;
            this.cbMullion.Location = new System.Drawing.Point(37, 34);
            this.cbMullion.Margin = new System.Windows.Forms.Padding(5);
            this.cbMullion.Name = "cbMullion";
            this.cbMullion.Size = new System.Drawing.Size(63, 21);
            this.cbMullion.TabIndex = 11;
            // 
            // lFacadeTransomIX
            // 
            this.lFacadeTransomIX.AutoSize = true;
            this.lFacadeTransomIX.Location = new System.Drawing.Point(6, 60);
            this.lFacadeTransomIX.Name = "lFacadeTransomIX";
            this.lFacadeTransomIX.Size = new System.Drawing.Size(67, 13);
            this.lFacadeTransomIX.TabIndex = 9;
            this.lFacadeTransomIX.Text = "_Transom IX";
            // 
            // lFacadeTransomIY
            // 
            this.lFacadeTransomIY.AutoSize = true;
            this.lFacadeTransomIY.Location = new System.Drawing.Point(6, 104);
            this.lFacadeTransomIY.Name = "lFacadeTransomIY";
            this.lFacadeTransomIY.Size = new System.Drawing.Size(67, 13);
            this.lFacadeTransomIY.TabIndex = 10;
            this.lFacadeTransomIY.Text = "_Transom IY";
            // 
            // cbFacadeTransomIY
            // 
            this.cbFacadeTransomIY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFacadeTransomIY.FormattingEnabled = true;
            this.cbFacadeTransomIY.Location = new System.Drawing.Point(37, 122);
            this.cbFacadeTransomIY.Name = "cbFacadeTransomIY";
            this.cbFacadeTransomIY.Size = new System.Drawing.Size(63, 21);
            this.cbFacadeTransomIY.TabIndex = 13;
            // 
            // cbFacadeTransomIX
            // 
            this.cbFacadeTransomIX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFacadeTransomIX.FormattingEnabled = true;
            this.cbFacadeTransomIX.Location = new System.Drawing.Point(37, 78);
            this.cbFacadeTransomIX.Name = "cbFacadeTransomIX";
            this.cbFacadeTransomIX.Size = new System.Drawing.Size(63, 21);
            this.cbFacadeTransomIX.TabIndex = 12;
            // 
            // CalculationSlopedFacadeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.gbFacade);
            this.Controls.Add(this.gbRoof);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculationSlopedFacadeForm";
            this.Size = new System.Drawing.Size(173, 323);
            this.gbRoof.ResumeLayout(false);
            this.gbRoof.PerformLayout();
            this.gbFacade.ResumeLayout(false);
            this.gbFacade.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stays null here; Dispose handles that case.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbRoof;
        private System.Windows.Forms.GroupBox gbFacade;
        /// <summary>
        /// Ticked means UpdateToModel writes an absolute limit of 0.3 for RoofTranVertical.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxRoofTransomIY;
        private System.Windows.Forms.ComboBox cbRafter;
        private System.Windows.Forms.Label lRoofTransomIX;
        private System.Windows.Forms.Label lRafter;
        private System.Windows.Forms.Label lRoofTransomIY;
        private System.Windows.Forms.ComboBox cbRoofTransomIY;
        private System.Windows.Forms.ComboBox cbRoofTransomIX;
        /// <summary>
        /// Same role as the roof checkbox, for FacadeTranVertical.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxFacadeTransomIY;
        private System.Windows.Forms.Label lMullion;
        private System.Windows.Forms.ComboBox cbMullion;
        private System.Windows.Forms.Label lFacadeTransomIX;
        private System.Windows.Forms.Label lFacadeTransomIY;
        private System.Windows.Forms.ComboBox cbFacadeTransomIY;
        private System.Windows.Forms.ComboBox cbFacadeTransomIX;

        #endregion
    }
}
