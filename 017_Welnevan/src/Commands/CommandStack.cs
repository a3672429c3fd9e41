namespace Welnevan.Commands
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// The undo/redo history: Execute runs a command and, when it succeeds, makes it the next to
    /// undo and clears the redo side. AfterExecution follows every execute, undo and redo;
    /// CommandStackStateChanged follows them too, and a reset.
    /// </summary>
    public class CommandStack : ICommandStack
    {
        public enum StateChangeTrigger
        {
            Execute,
            Redo,
            /// <summary>
            /// An undo: the state is as if the command had had no effect.
            /// </summary>
            UndoSameAsNoEffect,
            Reset
        }

        public delegate void CommandStackDelegate(CommandStack commandStack, StateChangeTrigger trigger, Command[] commands);

        public event CommandStackDelegate AfterExecution;

        public event CommandStackDelegate CommandStackStateChanged;

        private readonly Stack<Command> mUndoStack = new Stack<Command>();
        private readonly Stack<Command> mRedoStack = new Stack<Command>();

        public bool CanUndo => mUndoStack.Count > 0;

        public bool CanRedo => mRedoStack.Count > 0;

        public Command.Result Execute(Command command)
        {
            Command.Result result = command.Execute();
            if (result == Command.Result.Success)
            {
                mUndoStack.Push(command);
                mRedoStack.Clear();
                Raise(StateChangeTrigger.Execute, command);
            }
            return result;
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            Command command = mUndoStack.Pop();
            command.Unexecute();
            mRedoStack.Push(command);
            Raise(StateChangeTrigger.UndoSameAsNoEffect, command);
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            Command command = mRedoStack.Pop();
            command.Execute();
            mUndoStack.Push(command);
            Raise(StateChangeTrigger.Redo, command);
        }

        public Task UndoAsync()
        {
            Undo();
            return Task.FromResult(true);
        }

        public Task RedoAsync()
        {
            Redo();
            return Task.FromResult(true);
        }

        public void Reset()
        {
            mUndoStack.Clear();
            mRedoStack.Clear();
            CommandStackStateChanged?.Invoke(this, StateChangeTrigger.Reset, new Command[0]);
        }

        private void Raise(StateChangeTrigger trigger, Command command)
        {
            Command[] commands = { command };
            AfterExecution?.Invoke(this, trigger, commands);
            CommandStackStateChanged?.Invoke(this, trigger, commands);
        }
    }
}
