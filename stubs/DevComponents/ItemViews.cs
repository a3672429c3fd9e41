// Replacement for DevComponents DotNetBar, written from its callers: shows items as Windows Forms
// ToolStrip items. Containers are laid out flat; an item with sub-items drops them down as a menu.
using System.Collections;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    internal static class ItemViews
    {
        /// <summary>While above zero, changes to items do not make their hosts rebuild.</summary>
        internal static int Suspended;

        internal static void Fill(ToolStripItemCollection target, IEnumerable items, bool inMenu)
        {
            foreach (BaseItem item in items)
            {
                var container = item as ItemContainer;
                if (container != null)
                {
                    if (!container.Visible) continue;
                    if (container.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                    Fill(target, container.SubItems, inMenu);
                    continue;
                }
                var v = item.CreateView(inMenu);
                if (v == null) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                v.Tag = item;
                item.Views.Add(v);
                item.UpdateView(v);
                target.Add(v);
            }
        }

        /// <summary>Takes the views out of their items and clears the collection.</summary>
        internal static void Release(ToolStripItemCollection views)
        {
            var all = new ToolStripItem[views.Count];
            views.CopyTo(all, 0);
            views.Clear();
            foreach (var v in all)
            {
                (v.Tag as BaseItem)?.Views.Remove(v);
                var dd = v as ToolStripDropDownItem;
                if (dd != null) Release(dd.DropDownItems);
                var host = v as ToolStripControlHost;
                if (host != null && host.Control.Parent != null) host.Control.Parent.Controls.Remove(host.Control);
            }
        }

        /// <summary>Builds a context menu from the sub-items of an item.</summary>
        internal static void FillMenu(ToolStripItemCollection target, BaseItem item)
        {
            Release(target);
            Fill(target, item.SubItems, true);
        }
    }
}
