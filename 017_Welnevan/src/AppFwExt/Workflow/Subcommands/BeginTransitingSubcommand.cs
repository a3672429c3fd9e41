/*
 * Opens a transition on the context's group and closes it again on undo. Redo first calls
 * InitRedoing on the shared context, which swaps From and To back, and then reopens the
 * transition.
 */
using Welnevan.Commands;
using Welnevan.AppFwExt;

namespace Welnevan.AppFwExt.Workflow.Subcommands {
    internal class BeginTransitingSubcommand : Command {
        private GlobalTransitionContext mContext;
        private PhaseGroup mPhaseGroup;

        public BeginTransitingSubcommand(GlobalTransitionContext pTransitionContext) {
            mContext = pTransitionContext;
            mPhaseGroup = pTransitionContext.PhaseGroup;
        }

        protected override bool FirstExecuteCore() {
            mPhaseGroup.BeginTransiting(mContext);
            return true;
        }

        protected override void UnexecuteCore() {
            mPhaseGroup.EndTransiting(mContext);
        }

        protected override bool ExecuteCore() {
            mContext.InitRedoing();
            mPhaseGroup.BeginTransiting(mContext);
            return true;
        }
    }
}
