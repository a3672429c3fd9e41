namespace Welnevan.Commands
{
    using System;

    /// <summary>
    /// An undoable step. The first Execute runs FirstExecuteCore, every later one (redo) runs
    /// ExecuteCore; Unexecute runs UnexecuteCore. A command built from two actions runs them.
    /// </summary>
    public class Command
    {
        public enum Result
        {
            Success,
            NoError = Success,
            Successful = Success,
            Fail
        }

        private readonly Action mExecute;
        private readonly Action mUnexecute;
        private bool mExecutedOnce;

        public Command()
            : this(false, null, null)
        {
        }

        public Command(bool isSilent)
            : this(isSilent, null, null)
        {
        }

        public Command(Action execute, Action unexecute)
            : this(false, execute, unexecute)
        {
        }

        public Command(bool isSilent, Action execute, Action unexecute)
        {
            IsSilent = isSilent;
            mExecute = execute;
            mUnexecute = unexecute;
        }

        public bool IsSilent { get; }

        public virtual Result Execute()
        {
            bool ok = mExecutedOnce ? ExecuteCore() : FirstExecuteCore();
            mExecutedOnce = true;
            return ok ? Success() : Fail();
        }

        public virtual void Unexecute()
        {
            UnexecuteCore();
        }

        /// <summary>
        /// The first execution; by default the same as a redo.
        /// </summary>
        protected virtual bool FirstExecuteCore()
        {
            return ExecuteCore();
        }

        protected virtual bool ExecuteCore()
        {
            mExecute?.Invoke();
            return true;
        }

        protected virtual void UnexecuteCore()
        {
            mUnexecute?.Invoke();
        }

        protected Result Success()
        {
            return Result.Success;
        }

        protected Result Fail()
        {
            return Result.Fail;
        }
    }
}
