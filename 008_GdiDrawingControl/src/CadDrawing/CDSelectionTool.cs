using VisualDrawing;

namespace GdiDrawingControl.CadDrawing
{
	/// <summary>
	/// A <see cref="CadDrawingTool"/> that implements a tool that can be used to select and de-select elements.
	/// </summary>
	public class CDSelectionTool : CadDrawingTool
	{
		#region Constructors
		public CDSelectionTool(ApplicationExecute appExec)
			: base(appExec)
		{
			// Adds no behaviour; the base tool does the selecting.
			_type = CDTools.Selection;
			_name = "Selection";
		} 
		#endregion
	}
}
