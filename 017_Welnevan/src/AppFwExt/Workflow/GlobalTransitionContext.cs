/*
 * Carries the group-level state of one phase transition, meaning its endpoints and trigger, and
 * hands out the local contexts used for the individual phase steps. Only the two static factories
 * build it: one starts a group from its current phase to its goback phase, and the other moves
 * between two phases of the same group.
 */
using Welnevan.Commands;
using Welnevan.DebugUtils;

namespace Welnevan.AppFwExt.Workflow {
    public class GlobalTransitionContext : TransitionContext {

        /// <param name="pFrom">Honnan indulunk.</param>
        /// <param name="pTo">Hová megyünk</param>
        /// <param name="pExecutingInCommand">Jelzi, hogy ezt a context-et parancsként hajtjuk végre.</param>
        private GlobalTransitionContext(Phase pFrom, Phase pTo, bool pExecutingInCommand)
            : base(pFrom, pTo, pExecutingInCommand) { }

        internal static GlobalTransitionContext CreateForPhaseGroupStart(PhaseGroup pPhaseGroup, bool pExecutingInCommand) {
            // When the group sits on Idle, the base picks the group from whichever endpoint has
            // one, because GetPhaseGroup accepts one side with a null PhaseGroup.
            return new GlobalTransitionContext(pPhaseGroup.CurrentPhase, pPhaseGroup.GobackPhase, pExecutingInCommand);
        }

        internal static GlobalTransitionContext CreateForTransition(Phase pFrom, Phase pTo, bool pExecutingInCommand) {
            Expect.ShouldBeTrue(pFrom.PhaseGroup == pTo.PhaseGroup);
            return new GlobalTransitionContext(
                pFrom,
                pTo,
                pExecutingInCommand);
        }

        /// <summary>
        /// Használd ezt a metódust, hogy létrehozz egy új contextet.
        /// </summary>
        public LocalTransitionContext CreateLocalContext(Phase pFrom, Phase pTo, bool pInternalTransition) {
            // Local contexts made here have no parent. They may record commands only while this
            // context still has its NewCommand trigger, and InitUndoing or InitRedoing replaces
            // that trigger.
            return new LocalTransitionContext(
                this,
                null,
                pFrom,
                pTo,
                TransitionTrigger == TransitionTrigger.NewCommand,
                pInternalTransition);
        }

        public override string ToString() {
            return string.Format(
                "[GlobalTC, pg:{0} from:{1} to:{2} trigger:{3}]",
                PhaseGroup.GetType().Name,
                From.GetType().Name,
                To.GetType().Name,
                TransitionTrigger);
        }
    }
}
