// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): dock
// sites and dock containers. The callers leave them empty, so a dock site is a plain docked control.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class DocumentDockContainer
    {
    }

    public class DockSite : Control
    {
        public DocumentDockContainer DocumentDockContainer { get; set; }
    }

    public class DockContainerItem : BaseItem
    {
    }
}
