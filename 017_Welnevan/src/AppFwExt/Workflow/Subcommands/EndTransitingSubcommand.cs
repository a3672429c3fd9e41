/*
 * Closes a transition on the context's group, which moves CurrentPhase to the context's To. Undo
 * swaps From and To through InitRedoing before reopening the transition, so To then names the
 * source phase.
 */
using Welnevan.Commands;

namespace Welnevan.AppFwExt.Workflow.Subcommands {
    internal class EndTransitingSubcommand : Command {
        private GlobalTransitionContext mContext;
        private PhaseGroup mPhaseGroup;

        public EndTransitingSubcommand(GlobalTransitionContext pTransitionContext) {
            mContext = pTransitionContext;
            mPhaseGroup = pTransitionContext.PhaseGroup;
        }

        protected override bool FirstExecuteCore() {
            mPhaseGroup.EndTransiting(mContext);
            return true;
        }

        protected override void UnexecuteCore() {
            mContext.InitRedoing();
            mPhaseGroup.BeginTransiting(mContext);
        }

        protected override bool ExecuteCore() {
            mPhaseGroup.EndTransiting(mContext);
            return true;
        }
    }
}
