using Welnevan.Commands;
using Welnevan.DebugUtils;

namespace Welnevan.AppFwExt.Workflow {
    public abstract class TransitionContext {
        public PhaseGroup PhaseGroup { get; private set; }

        /// <summary>
        /// Forrás. Jelzés melyik fázisból indulunk
        /// (undo esetén from és to felcserélve, a TransitionTrigger-ből látszik)
        /// </summary>
        public Phase From { get; protected set; }

        /// <summary>
        /// Cél. Jelzés, hogy melyik fázisba jutunk (undo esetén from és to felcserélve).
        /// </summary>
        public Phase To { get; protected set; }

        public TransitionTrigger TransitionTrigger { get; protected set; }

        internal TransitionContext(Phase pFrom, Phase pTo, bool pExecutingInCommand) {
            PhaseGroup = GetPhaseGroup(pFrom, pTo);

            From = pFrom;
            To = pTo;

            // Only NewCommand contexts may record commands. Undo and redo replay what was recorded
            // earlier instead.
            TransitionTrigger = pExecutingInCommand ? TransitionTrigger.NewCommand : TransitionTrigger.Manual;
        }

        /// <summary>
        /// Either phase may be Idle, which has no group. Otherwise both phases must share the same
        /// group.
        /// </summary>
        internal static PhaseGroup GetPhaseGroup(Phase pFrom, Phase pTo) {
            if (pFrom.PhaseGroup == null) {
                Expect.ShouldNotBeNull(pTo.PhaseGroup);
                return pTo.PhaseGroup;
            }
            else if (pTo.PhaseGroup == null) {
                Expect.ShouldNotBeNull(pFrom.PhaseGroup);
                return pFrom.PhaseGroup;
            }
            else {
                Expect.ShouldBeTrue(pFrom.PhaseGroup == pTo.PhaseGroup);
                return pFrom.PhaseGroup;
            }
        }

        /// <summary>
        /// From and To are swapped in place. Undo followed by redo therefore restores the original
        /// direction, because both calls swap.
        /// </summary>
        internal virtual void InitUndoing() {

            //seeing as this is undoing, the direction needs to be switched around
            Phase dummy = From;
            From = To;
            To = dummy;

            TransitionTrigger = TransitionTrigger.Undo;

        }

        internal virtual void InitRedoing() {

            //seeing as this is redoing, the direction needs to be switched around
            Phase dummy = From;
            From = To;
            To = dummy;

            TransitionTrigger = TransitionTrigger.Redo;
        }
    }

}
