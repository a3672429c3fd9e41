/*
 * Shows the stored project views of one application in a list bound to their binding list, with a
 * text box under it that mirrors the selected view's name. Rename and Delete act on the selected
 * view through the application's view collection, and the bound list shows the change. Rename
 * first checks the new name against the existing views and reports a clash in a message box
 * instead of renaming.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenviRen.Common.ProjectViews;

namespace RenviRen.Common.Forms
{
    /// <summary>
    /// Lists the application's stored project views; the selected one can be renamed or deleted.
    /// </summary>
    public class ManageProjectViews : Form
    {
        private readonly ContentApplication _application;
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };
        private readonly TextBox _name = new TextBox { Dock = DockStyle.Bottom };

        public ManageProjectViews(ContentApplication application)
        {
            _application = application;
            Text = FrameworkLocalization.Instance["ViewPaletteViews"];
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 240);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            var rename = new Button { Text = "Rename" };
            var delete = new Button { Text = FrameworkLocalization.Instance["Delete"] };
            var close = new Button { Text = FrameworkLocalization.Instance["Ok"], DialogResult = DialogResult.OK };
            rename.Click += (s, e) => RenameSelected();
            delete.Click += (s, e) => DeleteSelected();
            buttons.Controls.AddRange(new Control[] { rename, delete, close });
            // Selecting a view copies its name into the box for editing; with no selection the box
            // is cleared.
            _list.SelectedIndexChanged += (s, e) => _name.Text = SelectedName ?? string.Empty;
            // The filling list is added before the bottom-docked box and buttons, so it takes only
            // the space they leave.
            Controls.Add(_list);
            Controls.Add(_name);
            Controls.Add(buttons);
            AcceptButton = close;
        }

        private string SelectedName
        {
            // Null when nothing is selected.
            get { return (_list.SelectedItem as ProjectView)?.Name; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _list.DataSource = _application.ProjectViews.BindingList;
        }

        private void RenameSelected()
        {
            string name = SelectedName;
            // Nothing happens without a selection, with an empty box, or when the name is
            // unchanged, so ContainsView below never rejects a view's own name.
            if (name == null || string.IsNullOrEmpty(_name.Text) || name == _name.Text)
                return;
            if (_application.ProjectViews.ContainsView(_name.Text))
                MessageBox.Show(this, FrameworkLocalization.Instance["ViewPaletteNameExists"]);
            else
                _application.ProjectViews.RenameView(name, _name.Text);
        }

        private void DeleteSelected()
        {
            string name = SelectedName;
            if (name != null)
                _application.ProjectViews.DeleteView(name);
        }
    }
}
