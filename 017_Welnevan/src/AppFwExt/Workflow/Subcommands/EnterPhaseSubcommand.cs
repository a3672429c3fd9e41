/*
 * Enters a phase during a transition: it starts the phase's nested groups, runs the entering
 * hooks, and captures the phase's commands in the local context for undo and redo. The batch that
 * starts the nested groups is built once in the constructor, and each start receives this local
 * context.
 */
using Welnevan.Commands;

namespace Welnevan.AppFwExt.Workflow.Subcommands {
    internal class EnterPhaseSubcommand : PhaseSubcommandBase {
        private BatchCommand mSubphasesStartingBatch = new BatchCommand(false);

        public EnterPhaseSubcommand(Phase pFrom, Phase pTo,
            GlobalTransitionContext pGlobalContext, bool pInternalTransition)
            : base(pFrom, pTo, pGlobalContext, pInternalTransition) {
            InitSubPGStartCommands();
        }

        public EnterPhaseSubcommand(Phase pFrom, Phase pTo, LocalTransitionContext pParentContext)
            : base(pFrom, pTo, pParentContext) {
            InitSubPGStartCommands();
        }

        private void InitSubPGStartCommands() {
            foreach (PhaseGroup subphasegroup in mTo.SubPhaseGroups) {
                StartPhaseGroupCommand startpgroup
                    = new StartPhaseGroupCommand(subphasegroup, mContext);

                mSubphasesStartingBatch.Commands.Add(startpgroup);
            }
        }

        protected override bool FirstExecuteCore() {
            mSubphasesStartingBatch.Execute();

            LOG.Info("{0}.OnEntering() ...", mTo);
            mTo.OnEntering(mContext);

            // Only commands issued before this point, by the nested starts or in OnEntering, are
            // kept; calling ProcessCommand from OnEntered throws.
            mContext.EndCommandProcessing();

            LOG.Info("{0}.OnEntered() ...", mTo);
            mTo.OnEntered(mContext);
            mTo.InvokeEnteredEvent(mContext);
            return true;
        }

        protected override void UnexecuteCore() {
            mContext.InitUndoing();

            LOG.Info("{0}.OnLeaving() ...", mTo);
            mTo.OnLeaving(mContext);

            // Undo mirrors entry in reverse: the leaving hooks wrap the reversal of the recorded
            // commands, and the nested groups are undone last.
            mContext.UndoCommands();

            LOG.Info("{0}.OnLeft() ...", mTo);
            mTo.OnLeft(mContext);
            mTo.InvokeLeftEvent(mContext);

            mSubphasesStartingBatch.Unexecute();
        }

        protected override bool ExecuteCore() {
            // On redo, OnEntering cannot record new commands, because recording closed on the
            // first entry; the stored commands are replayed instead.
            mContext.InitRedoing();
            mSubphasesStartingBatch.Execute();
            mTo.OnEntering(mContext);
            mContext.RedoCommands();

            mTo.OnEntered(mContext);
            mTo.InvokeEnteredEvent(mContext);
            return true;
        }
    }
}
