using System.Collections.Generic;
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogs
{
    /// <summary>
    /// The data types that can be inserted into a drawing, as a tree; an item is dragged onto the
    /// drawing (the drop carries its HN_DrawingPickerItem).
    /// </summary>
    public class Dlg_WU_DrawingTypePicker : UserControl
    {
        private readonly TreeView tvTypes;

        public Dlg_WU_DrawingTypePicker()
        {
            tvTypes = new TreeView { Dock = DockStyle.Fill, Name = "tvTypes", HideSelection = false };
            tvTypes.ItemDrag += (s, e) =>
            {
                if (((TreeNode)e.Item).Tag is HN_DrawingPickerItem item)
                    DoDragDrop(item, DragDropEffects.Copy);
            };
            tvTypes.AfterSelect += (s, e) => SelectionChanged?.Invoke(e.Node?.Tag as HN_DrawingPickerItem);
            Controls.Add(tvTypes);
        }

        public event System.Action<HN_DrawingPickerItem> SelectionChanged;

        public void SetItems(List<HN_DrawingPickerItem> items)
        {
            tvTypes.BeginUpdate();
            tvTypes.Nodes.Clear();
            foreach (var item in items)
                tvTypes.Nodes.Add(CreateNode(item));
            tvTypes.EndUpdate();
        }

        private static TreeNode CreateNode(HN_DrawingPickerItem item)
        {
            var node = new TreeNode(item.Name) { Tag = item };
            foreach (var child in item.Children)
                node.Nodes.Add(CreateNode(child));
            return node;
        }

        /// <summary>
        /// Lets go of the picked item.
        /// </summary>
        public void ReleaseScene()
        {
            tvTypes.SelectedNode = null;
        }
    }
}
