using System.Collections.Generic;
using System.Windows.Forms;

namespace Presentation.Winforms.UserControls
{
    /// <summary>
    /// A tab control without headers: it holds pages added with AddPage and shows only the
    /// selected one, filling the control; its owner switches pages by code.
    /// </summary>
    public class TabControler : UserControl
    {
        private readonly List<Control> pages = new List<Control>();
        private int selectedIndex = -1;

        public void AddPage(Control page)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            pages.Add(page);
            Controls.Add(page);
            if (selectedIndex < 0)
            {
                SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The index of the shown page, -1 when there is none; an index out of range shows none.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value >= 0 && value < pages.Count ? value : -1;
                for (int i = 0; i < pages.Count; i++)
                {
                    pages[i].Visible = i == selectedIndex;
                }
            }
        }

        /// <summary>
        /// The shown page; a control that is not a page shows none.
        /// </summary>
        public Control SelectedTab
        {
            get { return selectedIndex >= 0 ? pages[selectedIndex] : null; }
            set { SelectedIndex = pages.IndexOf(value); }
        }
    }
}
