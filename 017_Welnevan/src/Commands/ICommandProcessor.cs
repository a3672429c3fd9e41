/*
 * Accepts work either as a Command or as an action, optionally paired with an action that undoes
 * it.
 */
namespace Welnevan.Commands
{
    using System;

    public interface ICommandProcessor
    {
        void ProcessCommand(Command command);
        void ProcessAction(Action executionAction);
        void ProcessAction(Action executionAction, Action unexecutionAction);
    }
}
