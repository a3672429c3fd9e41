/*
 * Edits composite-construction deflection limits. A relative-limit drop-down and one fixed-cap
 * check box serve each of the OriginalMullionVertical, BeamHorizontal and BeamVertical entries.
 * UpdateFromModel loads these three entries, and UpdateToModel replaces the model's limits with a
 * new set built from the controls. Any combo or box change raises changed through ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
	public class CalculationCompositeConstructionForm : CalculationForm
	{
		#region Construction

		public CalculationCompositeConstructionForm()
		{
			InitializeComponent();

			Translate();

			cbMullVertical.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
			cbMullVertical.DisplayMember = "Value";
			cbMullVertical.ValueMember = "Key";
			// The starting value is set before the handler is attached, so building the form
			// raises no changed event. The transom vertical drop-down starts at 1/500 and the
			// other two at 1/300.
			cbMullVertical.SelectedValue = 300;
			cbMullVertical.SelectedValueChanged += ValueChanged;

			cbTranHorizontal.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
			cbTranHorizontal.DisplayMember = "Value";
			cbTranHorizontal.ValueMember = "Key";
			cbTranHorizontal.SelectedValue = 300;
			cbTranHorizontal.SelectedValueChanged += ValueChanged;

			cbTranVertical.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
			cbTranVertical.DisplayMember = "Value";
			cbTranVertical.ValueMember = "Key";
			cbTranVertical.SelectedValue = 500;
			cbTranVertical.SelectedValueChanged += ValueChanged;

			// The designer starts all three boxes checked, so a new form writes each cap unless
			// the user clears it.
			cbxMullVertical.CheckedChanged += ValueChanged;
			cbxTranHorizontal.CheckedChanged += ValueChanged;
			cbxTranVertical.CheckedChanged += ValueChanged;
		}

		#endregion Construction

		#region Translation

		/// <summary>
		/// Opens the translation section, replaces each label's text with its numbered message,
		/// passing the designer text along, then closes the section.
		/// </summary>
		private void Translate()
		{
			string translationKey = "STT_CSR";
			Translation t = Translation.amadeusTranslationInterface;
			t.Begin(translationKey);
			lMullion.Text = t.TranslateMessage(91, lMullion.Text);
			lTransomIX.Text = t.TranslateMessage(92, lTransomIX.Text);
			lTransomIY.Text = t.TranslateMessage(93, lTransomIY.Text);
			t.End();
		}
		#endregion Translation

		#region Interface

		/// <summary>
		/// Nothing changes when the model has no limits. Each box is checked only when its entry's
		/// absolute limit is within 0.00001 of its one cap (1.5, 1.5 or 0.3); any other value, such
		/// as 0.0, clears it. Because the handlers are already attached, these assignments can
		/// raise changed.
		/// </summary>
		public override void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
		{
			StaticLimitChannelDisplacement l = model.LimitChannelDisplacements;
			if (l.IsEmpty())
				return;

			cbMullVertical.SelectedValue = l.GetRelLimit(LimitChannelDisplacementType.OriginalMullionVertical);

			cbTranHorizontal.SelectedValue = l.GetRelLimit(LimitChannelDisplacementType.BeamHorizontal);

			cbTranVertical.SelectedValue = l.GetRelLimit(LimitChannelDisplacementType.BeamVertical);


			cbxMullVertical.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.OriginalMullionVertical) - 1.5) < 0.00001;
			cbxTranHorizontal.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamHorizontal) - 1.5) < 0.00001;
			cbxTranVertical.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamVertical) - 0.3) < 0.00001;
		}

		/// <summary>
		/// Each entry gets its box's cap, or 0.0 when the box is unchecked, together with the
		/// selected key. For example, transom vertical at 1/500 with its box checked adds
		/// BeamVertical with 0.3 and 500.
		/// </summary>
		public override void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
		{
			StaticLimitChannelDisplacement l = new StaticLimitChannelDisplacement();

			double zulaessig = 0.0;
			if (cbxMullVertical.Checked) zulaessig = 1.5;
			l.Add(LimitChannelDisplacementType.OriginalMullionVertical, zulaessig, (int)cbMullVertical.SelectedValue);

			zulaessig = 0.0;
			if (cbxTranHorizontal.Checked) zulaessig = 1.5;
			l.Add(LimitChannelDisplacementType.BeamHorizontal, zulaessig, (int)cbTranHorizontal.SelectedValue);

			zulaessig = 0.0;
			if (cbxTranVertical.Checked) zulaessig = 0.3;
			l.Add(LimitChannelDisplacementType.BeamVertical, zulaessig, (int)cbTranVertical.SelectedValue);

			model.LimitChannelDisplacements = l;
		}
		#endregion Interface

		#region Designer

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
			this.lTransomIX = new System.Windows.Forms.Label();
			this.lTransomIY = new System.Windows.Forms.Label();
			this.cbTranHorizontal = new System.Windows.Forms.ComboBox();
			this.cbTranVertical = new System.Windows.Forms.ComboBox();
			this.lMullion = new System.Windows.Forms.Label();
			this.cbMullVertical = new System.Windows.Forms.ComboBox();
			this.cbxMullVertical = new System.Windows.Forms.CheckBox();
			this.cbxTranHorizontal = new System.Windows.Forms.CheckBox();
			this.cbxTranVertical = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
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
			// lTransomIY
			// 
			this.lTransomIY.AutoSize = true;
			this.lTransomIY.Location = new System.Drawing.Point(4, 92);
			this.lTransomIY.Name = "lTransomIY";
			this.lTransomIY.Size = new System.Drawing.Size(67, 13);
			this.lTransomIY.TabIndex = 2;
			this.lTransomIY.Text = "_Transom IY";
			// 
			// cbTranHorizontal
			// 
			this.cbTranHorizontal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTranHorizontal.FormattingEnabled = true;
			this.cbTranHorizontal.Location = new System.Drawing.Point(35, 66);
			this.cbTranHorizontal.Name = "cbTranHorizontal";
			this.cbTranHorizontal.Size = new System.Drawing.Size(63, 21);
			this.cbTranHorizontal.TabIndex = 5;
			// 
			// cbTranVertical
			// 
			this.cbTranVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTranVertical.FormattingEnabled = true;
			this.cbTranVertical.Location = new System.Drawing.Point(35, 110);
			this.cbTranVertical.Name = "cbTranVertical";
			this.cbTranVertical.Size = new System.Drawing.Size(63, 21);
			this.cbTranVertical.TabIndex = 7;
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
			// cbMullVertical
			// 
			this.cbMullVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMullVertical.FormattingEnabled = true;
			this.cbMullVertical.Location = new System.Drawing.Point(35, 22);
			this.cbMullVertical.Name = "cbMullVertical";
			this.cbMullVertical.Size = new System.Drawing.Size(63, 21);
			this.cbMullVertical.TabIndex = 3;
			// 
			// cbxMullVertical
			// 
			this.cbxMullVertical.AutoSize = true;
			this.cbxMullVertical.Checked = true;
			this.cbxMullVertical.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxMullVertical.Location = new System.Drawing.Point(104, 24);
			this.cbxMullVertical.Name = "cbxMullVertical";
			this.cbxMullVertical.Size = new System.Drawing.Size(57, 17);
			this.cbxMullVertical.TabIndex = 4;
			this.cbxMullVertical.Text = "15 mm";
			this.cbxMullVertical.UseVisualStyleBackColor = true;
			// 
			// cbxTranHorizontal
			// 
			this.cbxTranHorizontal.AutoSize = true;
			this.cbxTranHorizontal.Checked = true;
			this.cbxTranHorizontal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxTranHorizontal.Location = new System.Drawing.Point(104, 68);
			this.cbxTranHorizontal.Name = "cbxTranHorizontal";
			this.cbxTranHorizontal.Size = new System.Drawing.Size(57, 17);
			this.cbxTranHorizontal.TabIndex = 6;
			this.cbxTranHorizontal.Text = "15 mm";
			this.cbxTranHorizontal.UseVisualStyleBackColor = true;
			// 
			// cbxTranVertical
			// 
			this.cbxTranVertical.AutoSize = true;
			this.cbxTranVertical.Checked = true;
			this.cbxTranVertical.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxTranVertical.Location = new System.Drawing.Point(104, 112);
			this.cbxTranVertical.Name = "cbxTranVertical";
			this.cbxTranVertical.Size = new System.Drawing.Size(51, 17);
			this.cbxTranVertical.TabIndex = 8;
			this.cbxTranVertical.Text = "3 mm";
			this.cbxTranVertical.UseVisualStyleBackColor = true;
			// 
			// CalculationCompositeConstructionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.cbxTranVertical);
			this.Controls.Add(this.cbxTranHorizontal);
			this.Controls.Add(this.cbxMullVertical);
			this.Controls.Add(this.cbMullVertical);
			this.Controls.Add(this.lMullion);
			this.Controls.Add(this.cbTranVertical);
			this.Controls.Add(this.cbTranHorizontal);
			this.Controls.Add(this.lTransomIY);
			this.Controls.Add(this.lTransomIX);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "CalculationCompositeConstructionForm";
			this.Size = new System.Drawing.Size(164, 134);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private IContainer components = null;

		private Label lTransomIX;
		private Label lTransomIY;
		private ComboBox cbTranHorizontal;
		private ComboBox cbTranVertical;
		private Label lMullion;
		private ComboBox cbMullVertical;
		private CheckBox cbxMullVertical;
		private CheckBox cbxTranHorizontal;
		private CheckBox cbxTranVertical;
		#endregion Designer
	}
}
