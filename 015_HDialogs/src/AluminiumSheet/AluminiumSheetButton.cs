/*
 * Builds a dropdown button whose popup asks for a sheet thickness and a bending radius, with a
 * hidden maximum-angle field and an empty container below them. The constructor creates the items,
 * adds them as sub-items, sets defaults of 2 and 0.5, then tries to translate the labels. Key
 * presses on the two visible boxes are filtered. GetThickness and GetRadius parse the box text and
 * fall back to those same defaults. PopupHeight adds up the item heights.
 */
using DevComponents.DotNetBar;

using Presentation.Winforms.Translation;

using System.Windows.Forms;

namespace HDialogs.AluminiumSheet
{
	public class AluminiumSheetButton : ButtonItem
	{
		private ItemContainer containerActions;
		private LabelItem lThickness;
		private LabelItem lBending;
		private LabelItem lMaximumBendingAngle;
		private TextBoxItem textThickness;
		private TextBoxItem textBending;
		private TextBoxItem textMaximumBendingAngle;
		private H_Translate _translate;

		/// <summary>
		/// Creates every popup item and must run before the constructor adds them to SubItems,
		/// since the fields are null until then.
		/// </summary>
		private void Initailize()
		{
			this.lThickness = new LabelItem();
			this.lThickness.BackColor = System.Drawing.Color.FromArgb(221, 231, 238);
			this.lThickness.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
			this.lThickness.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.lThickness.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.lThickness.Name = "lThickness";
			this.lThickness.PaddingBottom = 1;
			this.lThickness.PaddingLeft = 10;
			this.lThickness.PaddingTop = 1;
			this.lThickness.SingleLineColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lThickness.Text = "Thickness [mm]";

			//  lMaximumBendingAngle
			this.lMaximumBendingAngle = new LabelItem();
			this.lMaximumBendingAngle.BackColor = System.Drawing.Color.FromArgb(221, 231, 238);
			this.lMaximumBendingAngle.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
			this.lMaximumBendingAngle.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.lMaximumBendingAngle.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.lMaximumBendingAngle.Name = "lMaximumBendingAngle";
			this.lMaximumBendingAngle.PaddingBottom = 1;
			this.lMaximumBendingAngle.PaddingLeft = 10;
			this.lMaximumBendingAngle.PaddingTop = 1;
			this.lMaximumBendingAngle.SingleLineColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lMaximumBendingAngle.Text = "Maximum bending angle";
			// The angle label and its text box start hidden, and nothing here makes them visible.
			this.lMaximumBendingAngle.Visible = false;
			this.lBending = new LabelItem();
			this.lBending.BackColor = System.Drawing.Color.FromArgb(221, 231, 238);
			this.lBending.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
			this.lBending.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.lBending.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.lBending.Name = "lBending";
			this.lBending.PaddingBottom = 1;
			this.lBending.PaddingLeft = 10;
			this.lBending.PaddingTop = 1;
			this.lBending.SingleLineColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lBending.Text = "Bending radius[mm]";

			//  textThickness
			this.textThickness = new TextBoxItem();
			this.textThickness.Name = "textThickness";
			// PopupWidth is read once here, so a later change to PopupWidth does not resize the
			// box.
			this.textThickness.Size = new System.Drawing.Size(this.PopupWidth, 20);
			this.textThickness.KeyPress += TextThickness_KeyPress;
			//  textBending
			this.textBending = new TextBoxItem();
			this.textBending.Name = "textBending";
			this.textBending.Size = new System.Drawing.Size(this.PopupWidth, 20);
			this.textBending.KeyPress += TextBending_KeyPress;
			//  textMaximumBendingAngle
			this.textMaximumBendingAngle = new TextBoxItem();
			this.textMaximumBendingAngle.Name = "textMaximumBendingAngle";
			this.textMaximumBendingAngle.Size = new System.Drawing.Size(this.PopupWidth, 20);
			this.textMaximumBendingAngle.Visible = false;
			//  containerActions
			this.containerActions = new ItemContainer();
			this.containerActions.BackgroundStyle.CornerType = eCornerType.Square;
			this.containerActions.Name = "containerActions";
			this.containerActions.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
		}

		public AluminiumSheetButton()
		{
			Initailize();
			// Labels and boxes are added in pairs, so each label sits directly above its box.
			this.SubItems.AddRange(new BaseItem[]{
				lThickness,
				this.textThickness,
				lBending,
				this.textBending,
				lMaximumBendingAngle,
				this.textMaximumBendingAngle,
				this.containerActions});
			this.AutoExpandOnClick = false;
			// These starting texts match the fallbacks in GetRadius and GetThickness.
			this.textBending.Text = "0.5";
			this.textThickness.Text = "2";
			// Any failure while creating the translator or translating is swallowed, and the
			// labels keep the English text set in Initailize.
			try
			{
				_translate = new H_Translate("CAD_ALUSHEET");
				Translate(_translate);
			}

			catch
			{
			}
		}

		/// <summary>
		/// Each label is looked up by group and number (1 to 3), with its English text passed
		/// along.
		/// </summary>
		private void Translate(H_Translate _translate)
		{
			this.lThickness.Text = _translate.TranslateMessage("CAD_ALUSHEET", 1, "Thickness [mm]");
			this.lMaximumBendingAngle.Text = _translate.TranslateMessage("CAD_ALUSHEET", 2, "Maximum bending angle");
			this.lBending.Text = _translate.TranslateMessage("CAD_ALUSHEET", 3, "Bending radius[mm]");
		}

		public double GetThickness()
		{
			double val = 0;
			// Parsing uses the current culture. On failure val is 0, so empty or non-numeric text
			// falls through to the default below.
			double.TryParse(this.textThickness.Text, out val);
			// Zero, negative or unparsable input gives 2. For example, "-3" gives 2 and "1,5"
			// under a comma-decimal culture gives 1.5.
			if(val <= 0)
				val = 2;

			return val;
		}

		public double GetRadius()
		{
			double val = 0;
			double.TryParse(this.textBending.Text, out val);
			// The same rule applies here with 0.5. For example, an empty box gives 0 and is
			// replaced by 0.5.
			if(val <= 0)
				val = 0.5;

			return val;
		}

		private bool ValidateText(char input)
		{
			// The rule accepts digits, both decimal separators and char 8 (backspace) so that
			// editing still works. Only single keys are checked, and the getters handle text that
			// still fails to parse.
			if(char.IsDigit(input) || input == '.' || input == ',' || input == 8)
			{
				return true;
			}
			return false;
		}

		private void TextBending_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(!ValidateText(e.KeyChar))
			{
				// Marking the event handled keeps the rejected character out of the box.
				e.Handled = true;
			}
		}

		private void TextThickness_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(!ValidateText(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		public int PopupHeight()
		{
			// The sum includes the hidden angle items and the container.
			return this.lBending.Height + this.lThickness.Height + lMaximumBendingAngle.Height +
				this.textThickness.Size.Height + this.textBending.Size.Height + textMaximumBendingAngle.Size.Height + this.containerActions.Size.Height;
		}
	}
}
