namespace Welnevan.Commands
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A batch whose commands are not known in advance: FirstExecuteCore runs the work and hands
    /// each step to ProcessCommand/ProcessAction, which run and record it. Redo runs the recorded
    /// steps again in order, undo runs them back in reverse order.
    /// </summary>
    public class DynamicBatchCommand : Command, ICommandProcessor
    {
        private readonly List<Command> mCommands = new List<Command>();

        public DynamicBatchCommand()
        {
        }

        public DynamicBatchCommand(bool isSilent)
            : base(isSilent)
        {
        }

        public void ProcessCommand(Command command)
        {
            command.Execute();
            mCommands.Add(command);
        }

        public void ProcessAction(Action executionAction)
        {
            ProcessAction(executionAction, null);
        }

        public void ProcessAction(Action executionAction, Action unexecutionAction)
        {
            ProcessCommand(new Command(executionAction, unexecutionAction));
        }

        protected override bool FirstExecuteCore()
        {
            return true;
        }

        protected override bool ExecuteCore()
        {
            foreach (Command command in mCommands)
            {
                command.Execute();
            }
            return true;
        }

        protected override void UnexecuteCore()
        {
            for (int i = mCommands.Count - 1; i >= 0; --i)
            {
                mCommands[i].Unexecute();
            }
        }
    }
}
