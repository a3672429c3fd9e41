namespace Welnevan.Commands
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Runs its commands in order as one step and undoes them in reverse order. When one of them
    /// fails, the ones already run are undone and the batch fails.
    /// </summary>
    public class BatchCommand : Command
    {
        public BatchCommand(bool isSilent)
            : base(isSilent)
        {
        }

        public BatchCommand(params Command[] commands)
            : this(commands, false)
        {
        }

        public BatchCommand(IEnumerable<Command> commands, bool isSilent)
            : base(isSilent)
        {
            Commands.AddRange(commands);
        }

        public List<Command> Commands { get; } = new List<Command>();

        protected override bool ExecuteCore()
        {
            for (int i = 0; i < Commands.Count; ++i)
            {
                if (Commands[i].Execute() != Result.Success)
                {
                    for (int j = i - 1; j >= 0; --j)
                    {
                        Commands[j].Unexecute();
                    }
                    return false;
                }
            }
            return true;
        }

        protected override void UnexecuteCore()
        {
            foreach (Command command in Enumerable.Reverse(Commands))
            {
                command.Unexecute();
            }
        }
    }
}
