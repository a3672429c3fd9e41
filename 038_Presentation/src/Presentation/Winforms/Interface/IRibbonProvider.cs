/*
 * Contract for any object that supplies a DotNetBar ribbon tab item.
 */
using DevComponents.DotNetBar;

namespace Presentation.Winforms.Interface
{
	public interface IRibbonProvider
	{
		RibbonTabItem GetRibbonTabItem();
	}
}
