/*
 * Edits vertical and horizontal beam deflection limits. Each direction has a drop-down of relative
 * limits and three caps labelled 15, 3 and 5 mm, of which at most one can be checked.
 * UpdateFromModel fills the controls from the model's displacement limits, and UpdateToModel
 * writes a newly built set back. Every combo or box change raises the base class's changed event
 * through ValueChanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
	public class CalculationBeamForm : CalculationForm
	{
		#region Members

		/// <summary>
		/// Reentry guard: while a check handler clears its group, the nested CheckedChanged calls
		/// see false and return instead of clearing again.
		/// </summary>
		private bool _checkBoxChange = true;

		#endregion Members

		#region Construction

		public CalculationBeamForm()
		{
			InitializeComponent();

			Translate();

			// Each combo binds to its own copy of the limit table, showing the "1/300"-style text
			// and yielding the integer key as SelectedValue.
			cbVertical.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
			cbVertical.DisplayMember = "Value";
			cbVertical.ValueMember = "Key";
			// The handler is attached before the starting value is set, so selecting 300 also
			// passes through the 5 mm enable rule.
			cbVertical.SelectedValueChanged += cbVertical_SelectedIndexChanged;
			cbVertical.SelectedValue = 300;
			// The designer already wires these boxes to the exclusivity handlers; this adds the
			// changed notification.
			cbxVert15.CheckedChanged += ValueChanged;
			cbxVert3.CheckedChanged += ValueChanged;
			cbxVert5.CheckedChanged += ValueChanged;

			cbHorizontal.DataSource = new BindingSource(CalculationDeflectionLimits.GetNewDeflectionLimits(), null);
			cbHorizontal.DisplayMember = "Value";
			cbHorizontal.ValueMember = "Key";
			cbHorizontal.SelectedValueChanged += cbHorizontal_SelectedIndexChanged;
			cbHorizontal.SelectedValue = 300;
			cbxHor15.CheckedChanged += ValueChanged;
			cbxHor3.CheckedChanged += ValueChanged;
			cbxHor5.CheckedChanged += ValueChanged;
		}

		#endregion Construction

		#region Translation

		private void Translate()
		{
			string translationKey = "STT_CSR";
			Translation t = Translation.amadeusTranslationInterface;
			t.Begin(translationKey);
			lVertical.Text = t.TranslateMessage(146, lVertical.Text);
			lHorizontal.Text = t.TranslateMessage(147, lHorizontal.Text);
			t.End();
		}
		#endregion Translation

		#region Interface

		/// <summary>
		/// Leaves the controls untouched when the model holds no limits. Each combo is set before
		/// its boxes, so any enable change from the new ratio comes first.
		/// </summary>
		public override void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
		{
			StaticLimitChannelDisplacement l = model.LimitChannelDisplacements;
			if (l.IsEmpty())
				return;

			// A channel vertical entry other than -1 takes precedence, and its ratio and cap are
			// copied to both directions. Caps match within 0.00001, so an absolute limit of 0.3
			// checks only the 3 mm box, while 0.0 or any other value checks none.
			if (l.GetRelLimit(LimitChannelDisplacementType.ChannelVertical) != -1)
			{
				cbVertical.SelectedValue = cbHorizontal.SelectedValue = l.GetRelLimit(LimitChannelDisplacementType.ChannelVertical);
				cbxVert15.Checked = cbxHor15.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.ChannelVertical) - 1.5) < 0.00001;
				cbxVert3.Checked = cbxHor3.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.ChannelVertical) - 0.3) < 0.00001;
				cbxVert5.Checked = cbxHor5.Checked =  System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.ChannelVertical) - 0.5) < 0.00001;
			}
			else
			{
				cbVertical.SelectedValue = l.GetRelLimit(LimitChannelDisplacementType.BeamVertical);
				cbxVert15.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamVertical) - 1.5) < 0.00001;
				cbxVert3.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamVertical) - 0.3) < 0.00001;
				cbxVert5.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamVertical) - 0.5) < 0.00001;

				cbHorizontal.SelectedValue = l.GetRelLimit(LimitChannelDisplacementType.BeamHorizontal);
				cbxHor15.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamHorizontal) - 1.5) < 0.00001;
				cbxHor3.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamHorizontal) - 0.3) < 0.00001;
				cbxHor5.Checked = System.Math.Abs(l.GetAbsLimit(LimitChannelDisplacementType.BeamHorizontal) - 0.5) < 0.00001;
			}
		}

		/// <summary>
		/// Only beam entries are written, so limits read from a channel entry are saved back as
		/// separate beam vertical and horizontal entries.
		/// </summary>
		public override void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
		{
			StaticLimitChannelDisplacement l = new StaticLimitChannelDisplacement();

			// The first checked box wins, tested in the order 15, 3, 5. With none checked the
			// limit stays 0.0; for example, only 3 mm checked gives 0.3.
			double zulaessig = 0.0;
			if (cbxVert15.Checked) zulaessig = 1.5;
			else if (cbxVert3.Checked) zulaessig = 0.3;
			else if (cbxVert5.Checked) zulaessig = 0.5;

			l.Add(LimitChannelDisplacementType.BeamVertical, zulaessig, (int)cbVertical.SelectedValue);

			zulaessig = 0.0;
			if (cbxHor15.Checked) zulaessig = 1.5;
			else if (cbxHor3.Checked) zulaessig = 0.3;
			else if (cbxHor5.Checked) zulaessig = 0.5;

			l.Add(LimitChannelDisplacementType.BeamHorizontal, zulaessig, (int)cbHorizontal.SelectedValue);

			model.LimitChannelDisplacements = l;
		}
		#endregion Interface

		#region Dialog

		/// <summary>
		/// Unchecking does nothing, so a direction may end with no cap. When a box becomes checked,
		/// the group is cleared with the guard lowered and the sender rechecked, leaving only that
		/// box checked.
		/// </summary>
		private void VerticalCheckChanged(object sender, System.EventArgs e)
		{
			if (_checkBoxChange)
			{
				if ((sender as CheckBox).Checked)
				{
					_checkBoxChange = false;
					cbxVert15.Checked = false;
					cbxVert3.Checked = false;
					cbxVert5.Checked = false;
					(sender as CheckBox).Checked = true;
					_checkBoxChange = true;
				}
			}
		}

		private void HorizontalCheckChanged(object sender, System.EventArgs e)
		{
			if (_checkBoxChange)
			{
				if ((sender as CheckBox).Checked)
				{
					_checkBoxChange = false;
					cbxHor15.Checked = false;
					cbxHor3.Checked = false;
					cbxHor5.Checked = false;
					(sender as CheckBox).Checked = true;
					_checkBoxChange = true;
				}
			}
		}
		private void cbVertical_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The 5 mm cap is offered only with 1/300. Disabling the box also clears its checked
			// state.
			cbxVert5.Enabled = ((int) cbVertical.SelectedValue == 300);
			if (!cbxVert5.Enabled) cbxVert5.Checked = false;
			// The constructor attached this handler rather than ValueChanged to the combo, so
			// changed is raised here.
			ValueChanged(sender, e);
		}
		private void cbHorizontal_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cbxHor5.Enabled = ((int) cbHorizontal.SelectedValue == 300);
			if (!cbxHor5.Enabled) cbxHor5.Checked = false;
			ValueChanged(sender, e);
		}
		#endregion Dialog

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The check-box exclusivity handlers are attached here, before the constructor's own
		/// subscriptions.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbxVert15 = new System.Windows.Forms.CheckBox();
			this.cbVertical = new System.Windows.Forms.ComboBox();
			this.cbxVert3 = new System.Windows.Forms.CheckBox();
			this.cbxVert5 = new System.Windows.Forms.CheckBox();
			this.lVertical = new System.Windows.Forms.Label();
			this.lHorizontal = new System.Windows.Forms.Label();
			this.cbxHor5 = new System.Windows.Forms.CheckBox();
			this.cbxHor3 = new System.Windows.Forms.CheckBox();
			this.cbxHor15 = new System.Windows.Forms.CheckBox();
			this.cbHorizontal = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// cbxVert15
			// 
			this.cbxVert15.AutoSize = true;
			this.cbxVert15.Location = new System.Drawing.Point(104, 25);
			this.cbxVert15.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.cbxVert15.Name = "cbxVert15";
			this.cbxVert15.Size = new System.Drawing.Size(57, 17);
			this.cbxVert15.TabIndex = 27;
			this.cbxVert15.Text = "15 mm";
			this.cbxVert15.UseVisualStyleBackColor = true;
			this.cbxVert15.CheckedChanged += new System.EventHandler(this.VerticalCheckChanged);
			// 
			// cbVertical
			// 
			this.cbVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVertical.FormattingEnabled = true;
			this.cbVertical.Location = new System.Drawing.Point(35, 23);
			this.cbVertical.Name = "cbVertical";
			this.cbVertical.Size = new System.Drawing.Size(63, 21);
			this.cbVertical.TabIndex = 23;
			// 
			// cbxVert3
			// 
			this.cbxVert3.AutoSize = true;
			this.cbxVert3.Location = new System.Drawing.Point(104, 48);
			this.cbxVert3.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.cbxVert3.Name = "cbxVert3";
			this.cbxVert3.Size = new System.Drawing.Size(51, 17);
			this.cbxVert3.TabIndex = 28;
			this.cbxVert3.Text = "3 mm";
			this.cbxVert3.UseVisualStyleBackColor = true;
			this.cbxVert3.CheckedChanged += new System.EventHandler(this.VerticalCheckChanged);
			// 
			// cbxVert5
			// 
			this.cbxVert5.AutoSize = true;
			this.cbxVert5.Location = new System.Drawing.Point(104, 71);
			this.cbxVert5.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.cbxVert5.Name = "cbxVert5";
			this.cbxVert5.Size = new System.Drawing.Size(51, 17);
			this.cbxVert5.TabIndex = 29;
			this.cbxVert5.Text = "5 mm";
			this.cbxVert5.UseVisualStyleBackColor = true;
			this.cbxVert5.CheckedChanged += new System.EventHandler(this.VerticalCheckChanged);
			// 
			// lVertical
			// 
			this.lVertical.AutoSize = true;
			this.lVertical.Location = new System.Drawing.Point(4, 4);
			this.lVertical.Margin = new System.Windows.Forms.Padding(3);
			this.lVertical.Name = "lVertical";
			this.lVertical.Size = new System.Drawing.Size(54, 13);
			this.lVertical.TabIndex = 30;
			this.lVertical.Text = "__Vertical";
			// 
			// lHorizontal
			// 
			this.lHorizontal.AutoSize = true;
			this.lHorizontal.Location = new System.Drawing.Point(4, 91);
			this.lHorizontal.Margin = new System.Windows.Forms.Padding(3);
			this.lHorizontal.Name = "lHorizontal";
			this.lHorizontal.Size = new System.Drawing.Size(66, 13);
			this.lHorizontal.TabIndex = 35;
			this.lHorizontal.Text = "__Horizontal";
			// 
			// cbxHor5
			// 
			this.cbxHor5.AutoSize = true;
			this.cbxHor5.Location = new System.Drawing.Point(104, 158);
			this.cbxHor5.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.cbxHor5.Name = "cbxHor5";
			this.cbxHor5.Size = new System.Drawing.Size(51, 17);
			this.cbxHor5.TabIndex = 34;
			this.cbxHor5.Text = "5 mm";
			this.cbxHor5.UseVisualStyleBackColor = true;
			this.cbxHor5.CheckedChanged += new System.EventHandler(this.HorizontalCheckChanged);
			// 
			// cbxHor3
			// 
			this.cbxHor3.AutoSize = true;
			this.cbxHor3.Location = new System.Drawing.Point(104, 135);
			this.cbxHor3.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.cbxHor3.Name = "cbxHor3";
			this.cbxHor3.Size = new System.Drawing.Size(51, 17);
			this.cbxHor3.TabIndex = 33;
			this.cbxHor3.Text = "3 mm";
			this.cbxHor3.UseVisualStyleBackColor = true;
			this.cbxHor3.CheckedChanged += new System.EventHandler(this.HorizontalCheckChanged);
			// 
			// cbxHor15
			// 
			this.cbxHor15.AutoSize = true;
			this.cbxHor15.Location = new System.Drawing.Point(104, 112);
			this.cbxHor15.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.cbxHor15.Name = "cbxHor15";
			this.cbxHor15.Size = new System.Drawing.Size(57, 17);
			this.cbxHor15.TabIndex = 32;
			this.cbxHor15.Text = "15 mm";
			this.cbxHor15.UseVisualStyleBackColor = true;
			this.cbxHor15.CheckedChanged += new System.EventHandler(this.HorizontalCheckChanged);
			// 
			// cbHorizontal
			// 
			this.cbHorizontal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHorizontal.FormattingEnabled = true;
			this.cbHorizontal.Location = new System.Drawing.Point(35, 110);
			this.cbHorizontal.Name = "cbHorizontal";
			this.cbHorizontal.Size = new System.Drawing.Size(63, 21);
			this.cbHorizontal.TabIndex = 31;
			// 
			// CalculationBeamForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.lHorizontal);
			this.Controls.Add(this.cbxHor5);
			this.Controls.Add(this.cbxHor3);
			this.Controls.Add(this.cbxHor15);
			this.Controls.Add(this.cbHorizontal);
			this.Controls.Add(this.lVertical);
			this.Controls.Add(this.cbxVert5);
			this.Controls.Add(this.cbxVert3);
			this.Controls.Add(this.cbxVert15);
			this.Controls.Add(this.cbVertical);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "CalculationBeamForm";
			this.Size = new System.Drawing.Size(161, 178);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private IContainer components = null;

		private CheckBox cbxVert15;
		private ComboBox cbVertical;
		private CheckBox cbxVert3;
		private CheckBox cbxVert5;
		private Label lVertical;
		private Label lHorizontal;
		private CheckBox cbxHor5;
		private CheckBox cbxHor3;
		private CheckBox cbxHor15;
		private ComboBox cbHorizontal;
		#endregion Designer
	}
}
