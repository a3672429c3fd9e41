using System.Drawing;
using System.Windows.Forms;
using Welnevan.UIControls;

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    /// <summary>
    /// A picker: a button that shows the selection and opens a list of the elements below it.
    /// Choosing an element closes the list and shows the choice on the button.
    /// </summary>
    public class ComboBoxX : UserControl
    {
        protected IButtonControl _button;
        private readonly ToolStripDropDown _dropDown;

        public CustomListViewUC ListView { get; private set; }

        /// <summary>
        /// Moves the opened list from its place below the control, for hosts with a frame of
        /// their own.
        /// </summary>
        public Point LocationOffset { get; set; }

        /// <param name="button">the button that shows the selection</param>
        /// <param name="materialList">whether the list shows material swatches</param>
        public ComboBoxX(IButtonControl button, bool materialList)
        {
            _button = button;
            _button.Control.Dock = DockStyle.Fill;
            _button.Control.Click += (s, e) => ListViewOn = !ListViewOn;
            Controls.Add(_button.Control);

            ListView = materialList ? new MaterialListView() : new CustomListViewUC();
            ListView.Dock = DockStyle.None;
            ListView.Size = new Size(200, 200);
            _dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            _dropDown.Items.Add(new ToolStripControlHost(ListView) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = ListView.Size });

            ListView.SelectedIndexChanged += (s, e) =>
            {
                ListViewOn = false;
                ShowSelectionOnButton(SelectedElement);
            };
        }

        /// <summary>
        /// Whether the list is open.
        /// </summary>
        public bool ListViewOn
        {
            get { return _dropDown.Visible; }
            set
            {
                if (value == _dropDown.Visible)
                    return;
                if (value)
                    _dropDown.Show(this, new Point(LocationOffset.X, Height + LocationOffset.Y));
                else
                    _dropDown.Close();
            }
        }

        public virtual object SelectedElement
        {
            get { return ListView.SelectedElement; }
            set { ListView.SelectedElementID = value as string; }
        }

        /// <summary>
        /// The control's font at another size, for a button text that has to fit.
        /// </summary>
        protected Font CreateFont(float size)
        {
            return new Font(Font.FontFamily, size, Font.Style);
        }

        /// <summary>
        /// Shows the element's name on the button, or nothing for null.
        /// </summary>
        protected virtual void ShowSelectionOnButton(object value)
        {
            var element = value as ILibraryElement;
            _button.Image = null;
            _button.Text = element != null ? element.DisplayName : value == null ? "" : value.ToString();
        }
    }
}
