/*
 * Drives CommandStack with commands that add items to and remove them from a shared string list,
 * so the list shows which steps ran or were reversed. The tests cover the undo and redo flags and
 * the triggers passed to AfterExecution. They also check that a batch with a failing part is
 * rolled back, and that a dynamic batch records its steps on the first run and replays them on
 * redo.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class CommandStackTests
    {
        private static Command Append(List<string> log, string item)
        {
            // The undo removes the first matching entry, which is this command's own item as long
            // as the items are unique.
            return new Command(() => log.Add(item), () => log.Remove(item));
        }

        [Fact]
        public void BatchIsExecutedUndoneAndRedoneAsOneStep()
        {
            var log = new List<string>();
            var stack = new CommandStack();
            var triggers = new List<CommandStack.StateChangeTrigger>();
            stack.AfterExecution += (s, trigger, commands) => triggers.Add(trigger);

            var batch = new BatchCommand(Append(log, "a"), Append(log, "b"));
            Assert.Equal(Command.Result.Success, stack.Execute(batch));
            Assert.Equal(new[] { "a", "b" }, log);
            Assert.True(stack.CanUndo);
            Assert.False(stack.CanRedo);

            stack.Undo();
            Assert.Empty(log);
            Assert.False(stack.CanUndo);
            Assert.True(stack.CanRedo);

            stack.Redo();
            Assert.Equal(new[] { "a", "b" }, log);
            // Undoing the only command leaves the stack as if nothing had run, and the stack
            // reports that as UndoSameAsNoEffect.
            Assert.Equal(new[]
            {
                CommandStack.StateChangeTrigger.Execute,
                CommandStack.StateChangeTrigger.UndoSameAsNoEffect,
                CommandStack.StateChangeTrigger.Redo
            }, triggers.ToArray());
        }

        private class FailingCommand : Command
        {
            /// <summary>
            /// Returning false makes the command report failure.
            /// </summary>
            protected override bool ExecuteCore() => false;
        }

        [Fact]
        public void FailingPartRollsTheBatchBackAndLeavesTheStackAlone()
        {
            var log = new List<string>();
            var stack = new CommandStack();
            var batch = new BatchCommand(Append(log, "a"), new FailingCommand());

            // The "a" part runs before the failing part, so the empty log shows it was reversed.
            // Because the batch failed, nothing is added to the undo history.
            Assert.Equal(Command.Result.Fail, stack.Execute(batch));
            Assert.Empty(log);
            Assert.False(stack.CanUndo);
        }

        private class RecordingBatch : DynamicBatchCommand
        {
            private readonly List<string> _log;
            public int FirstRuns;

            public RecordingBatch(List<string> log)
            {
                _log = log;
            }

            /// <summary>
            /// FirstRuns counts how often this method runs. The steps handed to ProcessAction and
            /// ProcessCommand are what a later redo replays.
            /// </summary>
            protected override bool FirstExecuteCore()
            {
                FirstRuns++;
                ProcessAction(() => _log.Add("x"), () => _log.Remove("x"));
                ProcessCommand(new Command(() => _log.Add("y"), () => _log.Remove("y")));
                return true;
            }
        }

        [Fact]
        public void DynamicBatchRedoReplaysTheRecordedStepsOnly()
        {
            var log = new List<string>();
            var stack = new CommandStack();
            var batch = new RecordingBatch(log);

            stack.Execute(batch);
            stack.Undo();
            Assert.Empty(log);
            stack.Redo();

            Assert.Equal(new[] { "x", "y" }, log);
            // Redo brought back x and y in their recorded order without calling FirstExecuteCore
            // again.
            Assert.Equal(1, batch.FirstRuns);
        }
    }
}
