/*
 * Lets an implementer supply a ribbon tab item on request.
 */
using DevComponents.DotNetBar;

namespace HDialogs.Drawing
{
	public interface IRibbonTab
	{
		RibbonTabItem GetRibbonTabItem();
	}
}
