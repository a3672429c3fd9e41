// Replacement for the DXF library's WW.Actions: undoable model changes, groups of them, and the invoker
// that keeps the history of what was done.
using System.Collections.Generic;

namespace WW.Actions
{
    internal interface IUndoableCommand
    {
        void Do(CommandInvoker invoker);
        void Undo(CommandInvoker invoker);
    }

    /// <summary>Runs commands and keeps the list of those done and not undone.</summary>
    public class CommandInvoker
    {
        private readonly List<object> _done = new List<object>();

        public int DoneCount => _done.Count;

        internal void Done(object command) => _done.Add(command);

        internal void Undone(object command)
        {
            int i = _done.LastIndexOf(command);
            if (i >= 0)
                _done.RemoveAt(i);
        }
    }

    /// <summary>Commands done together in order and undone together in reverse order.</summary>
    public class CommandGroup
    {
        private readonly List<IUndoableCommand> _commands = new List<IUndoableCommand>();

        internal void Add(IUndoableCommand command) => _commands.Add(command);

        public void Do(CommandInvoker invoker)
        {
            foreach (var c in _commands)
                c.Do(invoker);
            invoker?.Done(this);
        }

        public void Undo(CommandInvoker invoker)
        {
            for (int i = _commands.Count - 1; i >= 0; i--)
                _commands[i].Undo(invoker);
            invoker?.Undone(this);
        }
    }
}
