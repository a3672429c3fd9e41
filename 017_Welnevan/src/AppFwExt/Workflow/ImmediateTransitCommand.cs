/*
 * Builds a batch that jumps straight from the group's current phase to the target. It leaves the
 * current phase and enters the target without visiting the phases in between. The four subcommands
 * share one global context and are queued in order: begin transiting, leave, enter, end
 * transiting.
 */
using System.Linq;
using Welnevan.Commands;
using Welnevan.DebugUtils;
using Welnevan.AppFwExt.Workflow.Subcommands;

namespace Welnevan.AppFwExt.Workflow {
    /// <summary>
    /// A PhaseGroup-en belül közvetlenül a célfázisra lehet átlépni a segítségével.
    /// </summary>
    public class ImmediateTransitCommand : BatchCommand {
        public ImmediateTransitCommand(Phase pTo, bool silent = false)
            : base(false) {
            Phase to = pTo;

            PhaseGroup pgroup = pTo.PhaseGroup;
            // The target's group is expected to be running; the source phase is read from its
            // CurrentPhase.
            Expect.ShouldBeTrue(pgroup.State == PhaseGroupState.Running);

            Phase from = pgroup.CurrentPhase;

            GlobalTransitionContext globalContext = GlobalTransitionContext.CreateForTransition(from, to, true);

            BeginTransitingSubcommand startingSubcommand = new BeginTransitingSubcommand(globalContext);
            LeavePhaseSubcommand leaveSubcommand = new LeavePhaseSubcommand(from, to, globalContext, false);
            EnterPhaseSubcommand enterSubcommand = new EnterPhaseSubcommand(from, to, globalContext, false);
            EndTransitingSubcommand endingSubcommand = new EndTransitingSubcommand(globalContext);

            this.Commands.Add(startingSubcommand);
            this.Commands.Add(leaveSubcommand);
            this.Commands.Add(enterSubcommand);
            this.Commands.Add(endingSubcommand);
        }
    }
}
