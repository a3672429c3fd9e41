/*
 * Callback signature that receives the phase whose status changed.
 */
namespace Welnevan.AppFwExt.Workflow
{
	public delegate void PhaseStatusChangedDelegate(Phase pPhase);
}
