/*
 * Groups two providers, one supplying a ribbon tab and one a content control.
 */
namespace Presentation.Winforms.Interface
{
	public interface IInterfaceFactory
	{
		IRibbonProvider RibbonProvider { get; }
		IContentControlProvider ContentControlProvider { get; }
	}
}
