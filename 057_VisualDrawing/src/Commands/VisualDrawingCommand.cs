/*
 * Common base type for the drawing commands; it adds nothing to Command.
 */
using Welnevan;
using Welnevan.Commands;

namespace VisualDrawing.Commands
{
	public class VisualDrawingCommand : Command
	{
		public VisualDrawingCommand()
		{
		}
	}
}
