/*
 * Base classes tying commands to a WireframeModel. WireframeCommand routes execute and undo
 * through ExecuteImpl and UnexecuteImpl, which subclasses override, and uses the model's
 * CommandExecutionInProgress flag to refuse a command that starts while another is running.
 * WireframeBatchCommand only keeps the model reference for batches.
 */
using Welnevan.Commands;

namespace Welnevan.Wireframe
{
    public class WireframeCommand : Command
    {
        protected WireframeModel mModel;

        public WireframeCommand(WireframeModel model, bool isSilent = true)
            : base(isSilent)
        {
            mModel = model;
        }

        #region Command members

        protected override bool ExecuteCore()
        {
            // A command started from inside another command's ExecuteImpl or UnexecuteImpl on the
            // same model throws here.
            if (mModel.CommandExecutionInProgress)
                throw new WireframeException("Command execution nesting is not allowed.");

            mModel.CommandExecutionInProgress = true;
            Command.Result result;
            // The finally block clears the flag even when ExecuteImpl throws, so later commands
            // are not blocked.
            try { result = ExecuteImpl(); }
            finally { mModel.CommandExecutionInProgress = false; }

            // Any result other than Success is reported as failure.
            return result == Command.Result.Success;
        }

        protected override void UnexecuteCore()
        {
            if (mModel.CommandExecutionInProgress)
                throw new WireframeException("Command execution nesting is not allowed.");

            mModel.CommandExecutionInProgress = true;
            try { UnexecuteImpl(); }
            finally { mModel.CommandExecutionInProgress = false; }
        }

        #endregion

        #region Virtual & Overridden Methods

        /// <summary>
        /// The defaults do nothing, and execution reports success.
        /// </summary>
        protected virtual Command.Result ExecuteImpl()
        {
            return Command.Result.Success;
        }

        protected virtual void UnexecuteImpl()
        {
        }

        #endregion
    }

    public class WireframeBatchCommand : BatchCommand
    {
        protected WireframeModel mModel;

        public WireframeBatchCommand(WireframeModel model, bool isSilent = true)
            : base(isSilent)
        {
            mModel = model;
        }
    }
}
