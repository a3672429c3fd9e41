/*
 * A list row built from a left-docked check box and a label that fills the rest. Selected
 * recolours the row with the system highlight colours. The check box shows only while both
 * AllowCheckBoxVisible and CheckBoxVisible are true. OnInitItem sets the label text, and
 * InvalidateItem and ValidateItem disable and enable the whole row.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms
{
    /// <summary>
    /// The row a ListBox builds when no other factory is set: a check box and the text of its
    /// object, highlighted while selected.
    /// </summary>
    public class ListBoxItemDefault : UserControl, ListBoxItem
    {
        private CheckBox cbCheck;
        private Label lbText;
        private bool _selected;
        private bool _allowCheckBoxVisible = true;
        private bool _checkBoxVisible;

        public ListBoxItemDefault()
        {
            cbCheck = new CheckBox();
            lbText = new Label();
            SuspendLayout();
            cbCheck.Dock = DockStyle.Left;
            cbCheck.Width = 20;
            // Hidden at the start, which matches the initial false of _checkBoxVisible.
            cbCheck.Visible = false;
            lbText.Dock = DockStyle.Fill;
            lbText.TextAlign = ContentAlignment.MiddleLeft;
            // The label is added before the check box, so the check box docks first and takes its
            // 20 pixels, and the label fills what is left.
            Controls.Add(lbText);
            Controls.Add(cbCheck);
            Height = 24;
            ResumeLayout(false);
        }

        public bool ShowActions { get; set; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                BackColor = value ? SystemColors.Highlight : SystemColors.Control;
                lbText.ForeColor = value ? SystemColors.HighlightText : SystemColors.ControlText;
            }
        }

        public bool Checked
        {
            get { return cbCheck.Checked; }
            set { cbCheck.Checked = value; }
        }

        public bool AllowCheckBoxVisible
        {
            get { return _allowCheckBoxVisible; }
            set
            {
                _allowCheckBoxVisible = value;
                // Either flag alone can hide the box; setting one back to true shows the box only
                // if the other is still true.
                cbCheck.Visible = _allowCheckBoxVisible && _checkBoxVisible;
            }
        }

        public bool CheckBoxVisible
        {
            get { return _checkBoxVisible; }
            set
            {
                _checkBoxVisible = value;
                cbCheck.Visible = _allowCheckBoxVisible && _checkBoxVisible;
            }
        }

        public void CloseDelete()
        {
        }

        public void OnInitItem(object Item)
        {
            // A null item gives an empty label instead of throwing.
            lbText.Text = Item == null ? string.Empty : Item.ToString();
        }

        public void InvalidateItem()
        {
            Enabled = false;
        }

        public void ValidateItem()
        {
            Enabled = true;
        }
    }
}
