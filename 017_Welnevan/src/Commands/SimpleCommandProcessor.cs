namespace Welnevan.Commands
{
    using System;

    /// <summary>
    /// Runs what it is handed at once and keeps nothing, for work that is not to be undone.
    /// </summary>
    public class SimpleCommandProcessor : ICommandProcessor
    {
        public void ProcessCommand(Command command)
        {
            command.Execute();
        }

        public void ProcessAction(Action executionAction)
        {
            executionAction?.Invoke();
        }

        public void ProcessAction(Action executionAction, Action unexecutionAction)
        {
            executionAction?.Invoke();
        }
    }
}
