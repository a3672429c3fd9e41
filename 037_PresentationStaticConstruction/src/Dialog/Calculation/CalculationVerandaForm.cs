/*
 * Edits the veranda deflection limits as eight drop-down lists in roof, eave and facade groups,
 * each bound to its own list from CalculationDeflectionLimits.GetNewDeflectionLimits. The
 * constructor builds the controls, translates captions, binds each list with a default key and
 * only then hooks SelectedValueChanged to the base ValueChanged. UpdateFromModel fills the lists
 * from the model's StaticLimitChannelDisplacement, and UpdateToModel builds a fresh one from the
 * current selections and assigns it back. The two directions differ: a model holding a single
 * ITransom entry is loaded into all six transom and eave lists but saved back as six separate
 * entries.
 */
using Kernel.StaticConstruction.FrameworkHelper;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
    using System.Windows.Forms;
    using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

    public class CalculationVerandaForm : CalculationForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbEave;
        private System.Windows.Forms.GroupBox gbRoof;
        private System.Windows.Forms.CheckBox cbxRoofTransomIY;
        private System.Windows.Forms.ComboBox cbRafter;
        private System.Windows.Forms.Label lRoofTransomIX;
        private System.Windows.Forms.Label lRafter;
        private System.Windows.Forms.Label lRoofTransomIY;
        private System.Windows.Forms.ComboBox cbRoofTransomIY;
        private System.Windows.Forms.ComboBox cbRoofTransomIX;
        private System.Windows.Forms.ComboBox cbEaveIX;
        private System.Windows.Forms.Label lEaveIY;
        private System.Windows.Forms.Label lEaveIX;
        private System.Windows.Forms.ComboBox cbEaveIY;
        private System.Windows.Forms.GroupBox gbFacade;
        private System.Windows.Forms.CheckBox cbxFacadeTransomIY;
        private System.Windows.Forms.ComboBox cbMullion;
        private System.Windows.Forms.Label lFacadeTransomIX;
        private System.Windows.Forms.Label lMullion;
        private System.Windows.Forms.Label lFacadeTransomIY;
        private System.Windows.Forms.ComboBox cbFacadeTransomIY;
        private System.Windows.Forms.ComboBox cbFacadeTransomIX;

        /// <summary>
        /// Order matters: InitializeComponent creates the controls that Translate and the bindings
        /// touch, so calling either one first would hit null fields.
        /// </summary>
        public CalculationVerandaForm()
        {
            this.InitializeComponent();
            this.Translate();

            // Each list gets a separate BindingSource over a freshly built collection, so a
            // selection in one list does not move the position of another; Key is the integer
            // written to the model and Value is the shown text.
            this.cbRafter.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbRafter.DisplayMember = "Value";
            this.cbRafter.ValueMember = "Key";
            this.cbRafter.SelectedValue = 200;
            // The handler is attached after the default is set, so choosing the default does not
            // raise OnValueChanged during construction.
            this.cbRafter.SelectedValueChanged += this.ValueChanged;

            this.cbRoofTransomIX.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbRoofTransomIX.DisplayMember = "Value";
            this.cbRoofTransomIX.ValueMember = "Key";
            this.cbRoofTransomIX.SelectedValue = 200;
            this.cbRoofTransomIX.SelectedValueChanged += this.ValueChanged;

            this.cbRoofTransomIY.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbRoofTransomIY.DisplayMember = "Value";
            this.cbRoofTransomIY.ValueMember = "Key";
            this.cbRoofTransomIY.SelectedValue = 500;
            this.cbRoofTransomIY.SelectedValueChanged += this.ValueChanged;

            this.cbEaveIX.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbEaveIX.DisplayMember = "Value";
            this.cbEaveIX.ValueMember = "Key";
            this.cbEaveIX.SelectedValue = 300;
            this.cbEaveIX.SelectedValueChanged += this.ValueChanged;

            this.cbEaveIY.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbEaveIY.DisplayMember = "Value";
            this.cbEaveIY.ValueMember = "Key";
            this.cbEaveIY.SelectedValue = 200;
            this.cbEaveIY.SelectedValueChanged += this.ValueChanged;

            this.cbMullion.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbMullion.DisplayMember = "Value";
            this.cbMullion.ValueMember = "Key";
            this.cbMullion.SelectedValue = 300;
            this.cbMullion.SelectedValueChanged += this.ValueChanged;

            this.cbFacadeTransomIX.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbFacadeTransomIX.DisplayMember = "Value";
            this.cbFacadeTransomIX.ValueMember = "Key";
            this.cbFacadeTransomIX.SelectedValue = 300;
            this.cbFacadeTransomIX.SelectedValueChanged += this.ValueChanged;

            this.cbFacadeTransomIY.DataSource = new System.Windows.Forms.BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
            this.cbFacadeTransomIY.DisplayMember = "Value";
            this.cbFacadeTransomIY.ValueMember = "Key";
            this.cbFacadeTransomIY.SelectedValue = 500;
            this.cbFacadeTransomIY.SelectedValueChanged += this.ValueChanged;
        }

        /// <summary>
        /// Replaces designer captions with translated text between Begin and End, passing each
        /// caption's numeric message id and its current text; the roof and facade groups share one
        /// id, as do both IX and both IY transom labels, and the eave IX and IY labels are left
        /// unchanged.
        /// </summary>
        private void Translate()
        {
            string module = "STT_CSR";
            Translation amadeusTranslationInterface = Translation.amadeusTranslationInterface;
            amadeusTranslationInterface.Begin(module);
            this.gbRoof.Text = amadeusTranslationInterface.TranslateMessage(53, this.gbRoof.Text);
            this.lRafter.Text = amadeusTranslationInterface.TranslateMessage(39, this.lRafter.Text);
            this.lRoofTransomIX.Text = amadeusTranslationInterface.TranslateMessage(92, this.lRoofTransomIX.Text);
            this.lRoofTransomIY.Text = amadeusTranslationInterface.TranslateMessage(93, this.lRoofTransomIY.Text);
            this.gbFacade.Text = amadeusTranslationInterface.TranslateMessage(53, this.gbFacade.Text);
            this.lMullion.Text = amadeusTranslationInterface.TranslateMessage(35, this.lMullion.Text);
            this.lFacadeTransomIX.Text = amadeusTranslationInterface.TranslateMessage(92, this.lFacadeTransomIX.Text);
            this.lFacadeTransomIY.Text = amadeusTranslationInterface.TranslateMessage(93, this.lFacadeTransomIY.Text);
            this.gbEave.Text = amadeusTranslationInterface.TranslateMessage(216, this.gbEave.Text);
            amadeusTranslationInterface.End();
        }

        /// <summary>
        /// Every SelectedValue assignment below can raise SelectedValueChanged and so
        /// OnValueChanged, unless DisableOnValueChanged is set.
        /// </summary>
        public override void UpdateFromModel(StaticConstruction model)
        {
            StaticLimitChannelDisplacement limit = model.LimitChannelDisplacements;

            // With an empty limit set the lists keep their current selections, which right after
            // construction are rafter 200, roof transoms 200 and 500, eave 300 and 200, mullion
            // 300, facade transoms 300 and 500.
            if (limit.IsEmpty())
            {
                return;
            }

            // GetRelLimit gives -1 for an absent type; a present ITransom value fills all six
            // transom and eave lists, e.g. ITransom 300 sets roof, eave and facade IX and IY to
            // 300, while rafter and mullion still read their own types.
            int relLimitI = limit.GetRelLimit(LimitChannelDisplacementType.ITransom);
            if (relLimitI != -1)
            {
                this.cbRafter.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.IRafter);
                this.cbRoofTransomIX.SelectedValue = relLimitI;
                this.cbRoofTransomIY.SelectedValue = relLimitI;
                this.cbEaveIX.SelectedValue = relLimitI;
                this.cbEaveIY.SelectedValue = relLimitI;
                this.cbMullion.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.II);
                this.cbFacadeTransomIX.SelectedValue = relLimitI;
                this.cbFacadeTransomIY.SelectedValue = relLimitI;
            }
            else
            {
                // Without ITransom each list reads its own type.
                this.cbRafter.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.IRafter);
                this.cbRoofTransomIX.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.I_TransomIX);
                this.cbRoofTransomIY.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.I_TransomIY);
                this.cbEaveIX.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.I_TransomEaveIX);
                this.cbEaveIY.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.I_TransomEaveIY);
                this.cbMullion.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.II);
                this.cbFacadeTransomIX.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.II_TransomIX);
                this.cbFacadeTransomIY.SelectedValue = limit.GetRelLimit(LimitChannelDisplacementType.II_TransomIY);
            }
        }

        /// <summary>
        /// Builds a new limit set instead of editing the loaded one, so entries such as ITransom
        /// are dropped and replaced by the eight separate types, each with absolute limit 0. The
        /// (int) unboxing throws NullReferenceException if a list has no selection, so every list
        /// needs a selected key when this is called.
        /// </summary>
        public override void UpdateToModel(StaticConstruction model)
        {
            StaticLimitChannelDisplacement limit = new StaticLimitChannelDisplacement();
            limit.Add(LimitChannelDisplacementType.IRafter, 0, (int)this.cbRafter.SelectedValue);
            limit.Add(LimitChannelDisplacementType.I_TransomIX, 0, (int)this.cbRoofTransomIX.SelectedValue);
            limit.Add(LimitChannelDisplacementType.I_TransomIY, 0, (int)this.cbRoofTransomIY.SelectedValue);
            limit.Add(LimitChannelDisplacementType.I_TransomEaveIX, 0, (int)this.cbEaveIX.SelectedValue);
            limit.Add(LimitChannelDisplacementType.I_TransomEaveIY, 0, (int)this.cbEaveIY.SelectedValue);
            limit.Add(LimitChannelDisplacementType.II, 0, (int)this.cbMullion.SelectedValue);
            limit.Add(LimitChannelDisplacementType.II_TransomIX, 0, (int)this.cbFacadeTransomIX.SelectedValue);
            limit.Add(LimitChannelDisplacementType.II_TransomIY, 0, (int)this.cbFacadeTransomIY.SelectedValue);
            model.LimitChannelDisplacements = limit;
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets UserControl release
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: roof, eave and facade group boxes stacked at y 4, 165 and 282 in a 173
        /// by 440 control; layout is suspended while children are added and resumed once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbEave = new System.Windows.Forms.GroupBox();
            this.gbRoof = new System.Windows.Forms.GroupBox();
            this.cbxRoofTransomIY = new System.Windows.Forms.CheckBox();
            this.cbRafter = new System.Windows.Forms.ComboBox();
            this.lRoofTransomIX = new System.Windows.Forms.Label();
            this.lRafter = new System.Windows.Forms.Label();
            this.lRoofTransomIY = new System.Windows.Forms.Label();
            this.cbRoofTransomIY = new System.Windows.Forms.ComboBox();
            this.cbRoofTransomIX = new System.Windows.Forms.ComboBox();
            this.cbEaveIX = new System.Windows.Forms.ComboBox();
            this.lEaveIY = new System.Windows.Forms.Label();
            this.lEaveIX = new System.Windows.Forms.Label();
            this.cbEaveIY = new System.Windows.Forms.ComboBox();
            this.gbFacade = new System.Windows.Forms.GroupBox();
            this.cbxFacadeTransomIY = new System.Windows.Forms.CheckBox();
            this.cbMullion = new System.Windows.Forms.ComboBox();
            this.lFacadeTransomIX = new System.Windows.Forms.Label();
            this.lMullion = new System.Windows.Forms.Label();
            this.lFacadeTransomIY = new System.Windows.Forms.Label();
            this.cbFacadeTransomIY = new System.Windows.Forms.ComboBox();
            this.cbFacadeTransomIX = new System.Windows.Forms.ComboBox();
            this.gbEave.SuspendLayout();
            this.gbRoof.SuspendLayout();
            this.gbFacade.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbEave
            // 
            this.gbEave.Controls.Add(this.cbEaveIX);
            this.gbEave.Controls.Add(this.lEaveIY);
            this.gbEave.Controls.Add(this.lEaveIX);
            this.gbEave.Controls.Add(this.cbEaveIY);
            this.gbEave.Location = new System.Drawing.Point(4, 165);
            this.gbEave.Name = "gbEave";
            this.gbEave.Size = new System.Drawing.Size(166, 111);
            this.gbEave.TabIndex = 7;
            this.gbEave.TabStop = false;
            this.gbEave.Text = "_Eave";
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
            this.gbRoof.TabIndex = 9;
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
            // cbEaveIX
            // 
            this.cbEaveIX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEaveIX.FormattingEnabled = true;
            this.cbEaveIX.Location = new System.Drawing.Point(37, 34);
            this.cbEaveIX.Margin = new System.Windows.Forms.Padding(5);
            this.cbEaveIX.Name = "cbEaveIX";
            this.cbEaveIX.Size = new System.Drawing.Size(63, 21);
            this.cbEaveIX.TabIndex = 15;
            // 
            // lEaveIY
            // 
            this.lEaveIY.AutoSize = true;
            this.lEaveIY.Location = new System.Drawing.Point(6, 60);
            this.lEaveIY.Name = "lEaveIY";
            this.lEaveIY.Size = new System.Drawing.Size(17, 13);
            this.lEaveIY.TabIndex = 14;
            this.lEaveIY.Text = "IY";
            // 
            // lEaveIX
            // 
            this.lEaveIX.AutoSize = true;
            this.lEaveIX.Location = new System.Drawing.Point(6, 16);
            this.lEaveIX.Name = "lEaveIX";
            this.lEaveIX.Size = new System.Drawing.Size(17, 13);
            this.lEaveIX.TabIndex = 13;
            this.lEaveIX.Text = "IX";
            // 
            // cbEaveIY
            // 
            this.cbEaveIY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEaveIY.FormattingEnabled = true;
            this.cbEaveIY.Location = new System.Drawing.Point(37, 78);
            this.cbEaveIY.Name = "cbEaveIY";
            this.cbEaveIY.Size = new System.Drawing.Size(63, 21);
            this.cbEaveIY.TabIndex = 16;
            // 
            // gbFacade
            // 
            this.gbFacade.Controls.Add(this.cbxFacadeTransomIY);
            this.gbFacade.Controls.Add(this.cbMullion);
            this.gbFacade.Controls.Add(this.lFacadeTransomIX);
            this.gbFacade.Controls.Add(this.lMullion);
            this.gbFacade.Controls.Add(this.lFacadeTransomIY);
            this.gbFacade.Controls.Add(this.cbFacadeTransomIY);
            this.gbFacade.Controls.Add(this.cbFacadeTransomIX);
            this.gbFacade.Location = new System.Drawing.Point(4, 282);
            this.gbFacade.Name = "gbFacade";
            this.gbFacade.Size = new System.Drawing.Size(166, 155);
            this.gbFacade.TabIndex = 10;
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
            // lMullion
            // 
            this.lMullion.AutoSize = true;
            this.lMullion.Location = new System.Drawing.Point(6, 16);
            this.lMullion.Name = "lMullion";
            this.lMullion.Size = new System.Drawing.Size(46, 13);
            this.lMullion.TabIndex = 8;
            this.lMullion.Text = "_Mullion";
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
            // CalculationVerandaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.gbFacade);
            this.Controls.Add(this.gbRoof);
            this.Controls.Add(this.gbEave);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculationVerandaForm";
            this.Size = new System.Drawing.Size(173, 440);
            this.gbEave.ResumeLayout(false);
            this.gbEave.PerformLayout();
            this.gbRoof.ResumeLayout(false);
            this.gbRoof.PerformLayout();
            this.gbFacade.ResumeLayout(false);
            this.gbFacade.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
