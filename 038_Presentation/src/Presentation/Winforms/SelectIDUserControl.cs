using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Kernel.dotnet;

namespace Presentation.Winforms
{
    /// <summary>
    /// Picks the id of one kind of permanent data: the id is typed or chosen from the objects of
    /// that kind, found through the kernel's selection (search button, within GroupName when it is
    /// set), or cleared.
    /// </summary>
    public class SelectIDUserControl : UserControl
    {
        private ComboBox cbID;
        private Button btnSearch;
        private Button btnClear;
        private ePermanentData _type;

        /// <summary>
        /// Parent id the search is limited to; null searches all objects of the kind.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public H_DbIdPtr GroupName { get; set; }

        public bool ShowSearchButton
        {
            get { return btnSearch.Visible; }
            set { btnSearch.Visible = value; }
        }

        public bool ShowClearButton
        {
            get { return btnClear.Visible; }
            set { btnClear.Visible = value; }
        }

        public SelectIDUserControl()
        {
            cbID = new ComboBox();
            btnSearch = new Button();
            btnClear = new Button();
            SuspendLayout();
            cbID.Dock = DockStyle.Fill;
            cbID.Name = "cbID";
            btnSearch.Dock = DockStyle.Right;
            btnSearch.Width = 28;
            btnSearch.Text = "...";
            btnSearch.Name = "btnSearch";
            btnSearch.Click += new EventHandler(btnSearch_Click);
            btnClear.Dock = DockStyle.Right;
            btnClear.Width = 28;
            btnClear.Text = "X";
            btnClear.Name = "btnClear";
            btnClear.Click += new EventHandler(btnClear_Click);
            Controls.Add(cbID);
            Controls.Add(btnSearch);
            Controls.Add(btnClear);
            Size = new Size(300, 28);
            ResumeLayout(false);
        }

        /// <summary>
        /// Sets the kind of permanent data and lists its ids (the first item of each pair); with
        /// no list the objects of that kind are read from the permanent data.
        /// </summary>
        public void SetType(ePermanentData type, List<Tuple<string, string>> list)
        {
            _type = type;
            cbID.Items.Clear();
            foreach (Tuple<string, string> item in list ?? HN_PermanentDataId.GetAllObjectsByType(type))
            {
                cbID.Items.Add(item.Item1);
            }
        }

        public void SetDefaultValue(string defaultValue)
        {
            cbID.Text = defaultValue ?? string.Empty;
        }

        public string GetText()
        {
            return cbID.Text;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            H_DbIdPtr current = string.IsNullOrEmpty(cbID.Text) ? null : H_DbIdPtr.Create(cbID.Text);
            H_DbIdPtr selected = H_DbIdPtr.Select(_type, current, GroupName);
            if (selected != null)
            {
                cbID.Text = selected.AsText();
                selected.Release();
            }
            if (current != null)
            {
                current.Release();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            cbID.Text = string.Empty;
        }
    }
}
