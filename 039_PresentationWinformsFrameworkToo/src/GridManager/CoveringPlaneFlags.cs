/*
 * Two string keys for covering plane markings: manual modification and template.
 */
namespace Presentation.Winforms.Framework.Tools.GridManager
{
	public class CoveringPlaneFlags
	{
		public static string ManuallyModified = "man_mod";
		public static string Template = "template";
	}
}
