/*
 * Callback signature for a global transition, given its transition context.
 */
namespace Welnevan.AppFwExt.Workflow
{
	public delegate void GlobalTransitionDelegate(GlobalTransitionContext tc);
}
