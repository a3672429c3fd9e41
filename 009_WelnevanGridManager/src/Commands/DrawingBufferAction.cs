using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Runs its commands in order as one step on one grid polygon and undoes them in reverse
    /// order. With the draw buffer on, both run inside one operation of the owner group; nested
    /// actions pass false so that only the outermost one opens it.
    /// </summary>
    public class DrawingBufferAction : GridPolygonCommand
    {
        private readonly bool mUseDrawBuffer;

        public DrawingBufferAction(GridPolygon pGridPolygon, bool pUseDrawBuffer)
            : base(pGridPolygon)
        {
            mUseDrawBuffer = pUseDrawBuffer;
        }

        public List<Command> Commands { get; } = new List<Command>();

        public override Result Execute()
        {
            if (mUseDrawBuffer)
                BeginDrawBuffer();

            foreach (Command command in Commands)
                command.Execute();

            if (mUseDrawBuffer)
                EndDrawBuffer();
            return Success();
        }

        public override void Unexecute()
        {
            if (mUseDrawBuffer)
                BeginDrawBuffer();

            foreach (Command command in Enumerable.Reverse(Commands))
                command.Unexecute();

            if (mUseDrawBuffer)
                EndDrawBuffer();
        }
    }
}
