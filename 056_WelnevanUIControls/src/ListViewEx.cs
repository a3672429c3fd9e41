using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// The list view of CustomListViewUC. Its items are named after the ID of the library element
    /// in their Tag, so an element or a material name selects the item of that name. SelectedItem
    /// is the item selected last, while it stays selected.
    /// </summary>
    public class ListViewEx : ListView
    {
        private const int LVM_SETICONSPACING = 0x1035;
        private ListViewItem _selectedItem;
        private Size _spacing;

        public OperationModes OperationMode { get; set; }
        public SelectionModes SelectionMode { get; set; }

        public ListViewItem SelectedItem => _selectedItem;

        /// <summary>
        /// The distance between icons in the icon views; Windows takes it when the handle exists.
        /// </summary>
        public Size Spacing
        {
            get { return _spacing; }
            set
            {
                _spacing = value;
                ApplySpacing();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplySpacing();
        }

        private void ApplySpacing()
        {
            if (IsHandleCreated && !_spacing.IsEmpty && Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(Handle, LVM_SETICONSPACING, IntPtr.Zero, (IntPtr)((_spacing.Height << 16) | (_spacing.Width & 0xFFFF)));
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        public ILibraryElement SelectedElement
        {
            get { return _selectedItem?.Tag as ILibraryElement; }
            set { Select(value?.ID); }
        }

        public string SelectedMaterial
        {
            get { return _selectedItem?.Name; }
            set { Select(value); }
        }

        /// <summary>
        /// Selects the item of that name alone; null or an unknown name clears the selection.
        /// </summary>
        private void Select(string pName)
        {
            foreach (ListViewItem item in Items)
                item.Selected = pName != null && item.Name == pName;
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
                _selectedItem = e.Item;
            else if (e.Item == _selectedItem)
                _selectedItem = SelectedItems.Cast<ListViewItem>().LastOrDefault();
            base.OnItemSelectionChanged(e);
        }
    }
}
