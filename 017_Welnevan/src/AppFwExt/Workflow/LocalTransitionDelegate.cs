/*
 * Callback signature for a local transition, given its transition context.
 */
namespace Welnevan.AppFwExt.Workflow
{
	public delegate void LocalTransitionDelegate(LocalTransitionContext tc);
}
