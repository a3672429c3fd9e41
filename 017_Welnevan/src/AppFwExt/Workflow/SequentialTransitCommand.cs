/*
 * Builds a batch that walks from the group's current phase to the target one phase at a time, in
 * either direction, leaving and entering every phase in between. All subcommands share one global
 * context. A begin-transiting step opens it and an end-transiting step closes it.
 */
using System;
using Welnevan.Commands;
using Welnevan.DebugUtils;
using Welnevan.AppFwExt.Workflow.Subcommands;

namespace Welnevan.AppFwExt.Workflow {
    /// <summary>
    /// A PhaseGroup-en belül a fázisok között szekvenciálisan átmegy a megadott fázisig.
    /// </summary>
    public class SequentialTransitCommand : BatchCommand {
        public SequentialTransitCommand(Phase pTo, bool silent = false) : base(silent) {
            Phase to = pTo;

            PhaseGroup pgroup = pTo.PhaseGroup;
            Expect.ShouldBeTrue(pgroup.State == PhaseGroupState.Running);

            Phase from = pgroup.CurrentPhase;

            // Rejecting equal phases keeps the phase list at two or more entries, which the
            // indexing of phases[1] and phases[Length - 2] below needs.
            if (from == pTo) {
                throw new Exception("SequentialTransitCommand: from and to phases are the same!");
            }

            GlobalTransitionContext globalContext = GlobalTransitionContext.CreateForTransition(from, to, true);
            Phase[] phases = pgroup.GetPhasesBeetween(from, to);

            BeginTransitingSubcommand startingSubcommand = new BeginTransitingSubcommand(globalContext);
            this.Commands.Add(startingSubcommand);

            LeavePhaseSubcommand leaveSubcommand = new LeavePhaseSubcommand(phases[0], phases[1], globalContext, false);
            this.Commands.Add(leaveSubcommand);

            //0,1,2,3,from:0,to:3
            //leave(0) enter(0) leave(1) enter(1) leave(2) enter(2)
            for (int i = 1; i < phases.Length - 1; ++i) {
                // Trace for p0 to p3: leave p0 to p1, enter p0 to p1, leave p1 to p2, enter p1 to
                // p2, leave p2 to p3, then the final enter p2 to p3. Only the first leave and the
                // last enter pass false as the internal flag.
                EnterPhaseSubcommand enterSubcommand = new EnterPhaseSubcommand(phases[i - 1], phases[i], globalContext, true);
                this.Commands.Add(enterSubcommand);

                leaveSubcommand = new LeavePhaseSubcommand(phases[i], phases[i + 1], globalContext, true);
                this.Commands.Add(leaveSubcommand);
            }

            EnterPhaseSubcommand lastEnterSubcommand = new EnterPhaseSubcommand(
                phases[phases.Length - 2],
                phases[phases.Length - 1],
                globalContext,
                false);
            this.Commands.Add(lastEnterSubcommand);

            EndTransitingSubcommand endingSubcommand = new EndTransitingSubcommand(globalContext);
            this.Commands.Add(endingSubcommand);
        }
    }
}
