/*
 * Names what triggered a transition: manual action, a new command, undo or redo.
 */
namespace Welnevan.AppFwExt.Workflow
{
	public enum TransitionTrigger
	{
		Manual, NewCommand, Undo, Redo
	}
}
