/*
 * Finds the main window's commands by name and walks control trees for the command tests. Command
 * looks for a ribbon item first and otherwise searches the tree's popup menu. Click raises that
 * item's click event, and Descendants lists every nested control of a parent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The main window's commands and the controls of the windows they open, for the command tests.</summary>
    internal static class MainWindowCommands
    {
        /// <summary>A ribbon item, or an item of the tree's popup menu.</summary>
        internal static BaseItem Command(Dlg_WF_Main window, string name)
        {
            BaseItem item = StartTests.FindItem(window, name);
            ContextMenuBar popup = (ContextMenuBar)window.Controls.Find("contextMenuBar1", true).Single();
            // A depth-first search with an explicit stack, starting from the popup's top-level
            // items. The last top-level item is popped first.
            Stack<BaseItem> open = new Stack<BaseItem>(popup.Items.Cast<BaseItem>());
            while (item == null && open.Count > 0)
            {
                BaseItem next = open.Pop();
                // The loop stops at the first name match. Its sub-items are pushed, but they are
                // never searched.
                item = next.Name == name ? next : null;
                foreach (BaseItem sub in next.SubItems)
                {
                    open.Push(sub);
                }
            }
            // Null if neither the ribbon nor the popup holds the name. Click would then throw when
            // it calls RaiseClick.
            return item;
        }

        internal static void Click(Dlg_WF_Main window, string name)
        {
            Command(window, name).RaiseClick();
        }

        internal static IEnumerable<Control> Descendants(Control parent)
        {
            // Lazy and recursive, in pre-order: each child comes before its own descendants.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control below in Descendants(child))
                {
                    yield return below;
                }
            }
        }
    }
}
