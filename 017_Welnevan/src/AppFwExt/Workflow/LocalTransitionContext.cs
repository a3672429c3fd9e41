/*
 * Records the commands a phase issues while it is being entered and replays them on undo and redo.
 * It also links each transition step to its group-level context and to the context that spawned
 * it. Commands are accepted only if the context was made as a new command and EndCommandProcessing
 * has not yet run; each one executes at once and is appended. UndoCommands runs them in reverse
 * and RedoCommands runs them forward. InitUndoing and InitRedoing check the executed flag these
 * set, so undo and redo must alternate.
 */
using System;
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.DebugUtils;

namespace Welnevan.AppFwExt.Workflow {
    public class LocalTransitionContext : TransitionContext, ICommandProcessor {

        /// <summary>
        /// Hívási láncban visszafelé kereshetünk a szétszórt LocalTC-kben tárolt infókat, akár PhaseGroup
        /// határokon átnyúlva.
        /// </summary>
        public LocalTransitionContext ParentContext { get; private set; }

        public GlobalTransitionContext GlobalContext { get; private set; }

        public bool IsInternalTransition { get; private set; }

        internal LocalTransitionContext(GlobalTransitionContext pGlobalContext, LocalTransitionContext pParentContext,
            Phase pFrom, Phase pTo, bool pExecutingInCommand, bool pIsInternalTransition)
            : base(pFrom, pTo, pExecutingInCommand) {
            Expect.ShouldNotBeNull(pGlobalContext);

            GlobalContext = pGlobalContext;
            ParentContext = pParentContext;
            IsInternalTransition = pIsInternalTransition;

            // Contexts with a Manual, Undo or Redo trigger start closed, so ProcessCommand throws
            // on them from the outset.
            mCanProcessComands = (TransitionTrigger == TransitionTrigger.NewCommand);
        }

        public override string ToString() {
            return string.Format(
                "[LocalTC, pg:{0} from:{1} to:{2} trigger:{3} internal:{4}]",
                PhaseGroup.GetType().Name,
                From.GetType().Name,
                To.GetType().Name,
                TransitionTrigger,
                IsInternalTransition);
        }

        public LocalTransitionContext CreateChildContext(Phase pFrom, Phase pTo) {
            // The child shares the global context and the internal flag. It may record only while
            // this context still has its original NewCommand trigger.
            return new LocalTransitionContext(GlobalContext, this, pFrom, pTo,
                (TransitionTrigger == TransitionTrigger.NewCommand), this.IsInternalTransition);
        }

        public void ProcessCommand(Command pCommand) {
            CheckCanProcess();
            // The command runs before it is stored, so a command whose Execute throws is never
            // recorded.
            pCommand.Execute();
            mCommands.Add(pCommand);
        }

        public void ProcessAction(Action pExecutionAction, Action pUnexecutionAction) {
            CheckCanProcess();

            Command command = new Command(pExecutionAction, pUnexecutionAction);
            ProcessCommand(command);
        }

        public void ProcessAction(Action pExecutionAction) {
            ProcessAction(pExecutionAction, null);
        }

        #region Undo/Redo Logic

        #region min. members

        private List<Command> mCommands = new List<Command>();
        private bool mCanProcessComands;
        private bool mCommandsExecuted;

        #endregion

        internal void RedoCommands() {
            for (int i = 0; i < mCommands.Count; ++i) {
                mCommands[i].Execute();
            }

            mCommandsExecuted = true;
        }

        internal void UndoCommands() {
            // Reverse order undoes later commands first: with A then B recorded, B.Unexecute runs
            // before A.Unexecute.
            for (int i = mCommands.Count - 1; i >= 0; --i) {
                mCommands[i].Unexecute();
            }

            mCommandsExecuted = false;
        }

        private void CheckCanProcess() {
            if (!mCanProcessComands) {
                throw new InvalidOperationException("Can not process commands, when undoing or redoing!");
            }
        }

        internal override void InitUndoing() {
            if (!mCommandsExecuted) {
                throw new Exception("TransitionContext.InitUndoing: Commands are not executed!");
            }

            base.InitUndoing();
        }

        internal override void InitRedoing() {
            if (mCommandsExecuted) {
                throw new Exception("TransitionContext.InitRedoing: Commands are executed!");
            }

            base.InitRedoing();
        }

        internal void EndCommandProcessing() {
            // Closes recording for good; afterwards RedoCommands only replays the stored list.
            mCanProcessComands = false;
            mCommandsExecuted = true;
        }

        #endregion
    }
}
