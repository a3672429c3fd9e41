/*
 * A batch command for grouping drawing commands, built either empty or around a single command.
 */
using Welnevan.Commands;

namespace VisualDrawing.Commands
{
	public class VisualDrawingAction : BatchCommand
	{
		#region Construction and Destruction
		public VisualDrawingAction() : base(false) {}
		public VisualDrawingAction(Command pCmd) : base(new Command[] { pCmd }) {}
		#endregion
	}
}
