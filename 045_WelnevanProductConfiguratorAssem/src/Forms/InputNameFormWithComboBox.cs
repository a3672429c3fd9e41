/*
 * Extends the name-input dialog with a drop-down list and its label, passing data source, display
 * member and selection straight to the combo box. Hiding the combo box moves the buttons up and
 * shrinks the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.Assembling.Forms
{
	public partial class InputNameFormWithComboBox : InputNameForm
	{
		public object SelectedItem
		{
			get
			{
				return cbChoises.SelectedItem;
			}
			set
			{
				cbChoises.SelectedItem = value;
			}
		}

		public override string DisplayMember
		{
			get
			{
				return cbChoises.DisplayMember;
			}
			set
			{
				cbChoises.DisplayMember = value;
			}
		}

		public override object DataSource
		{
			get
			{
				return cbChoises.DataSource;
			}
			set
			{
				cbChoises.DataSource = value;
			}
		}
		
		private bool _comboBoxVisible = true;
		public bool ComboBoxVisible
		{
			get
			{
				return _comboBoxVisible;
			}
			set
			{
				// The field starts true, so showing with true keeps the designer's button position
				// of 76.
				if (_comboBoxVisible == value)
					return;

				_comboBoxVisible = value;

				lblChoises.Visible = value;
				cbChoises.Visible = value;
				ResizeFormAndRepositionControls();
			}
		}

		private void ResizeFormAndRepositionControls()
		{
			// With the combo box at Y 38 and height 21, visible gives 38 + 21 + 5 = 64; hidden
			// puts the buttons at 38.
			int newButtonPosY = ComboBoxVisible ? cbChoises.Location.Y + cbChoises.Height + 5 : cbChoises.Location.Y;
			this.btnOk.Location = new Point(this.btnOk.Location.X, newButtonPosY);
			this.btnCancel.Location = new Point(this.btnCancel.Location.X, newButtonPosY);

			// The form ends 5 pixels below the OK button.
			this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.btnOk.Location.Y + this.btnOk.Height + 5);
		}

		public InputNameFormWithComboBox(object dataSourceForComboBox, string caption, string comboBoxDescription)
			: base(caption)
		{
			InitializeComponent();

			lblChoises.Text = comboBoxDescription;
			cbChoises.DataSource = dataSourceForComboBox;
			cbChoises.DisplayMember = "Name";
		}

		/// <summary>
		/// Visibility is set before the base call, so the layout is final when the dialog opens.
		/// </summary>
		public override DialogResult ShowDialog(IWin32Window owner, bool comboBoxVisible)
		{
			this.ComboBoxVisible = comboBoxVisible;
			return base.ShowDialog(owner);
		}
	}
}
