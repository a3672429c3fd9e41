/*
 * Undo and redo stack with availability checks, asynchronous undo and redo, and a reset.
 */
namespace Welnevan.Commands
{
    using System.Threading.Tasks;

    public interface ICommandStack
    {
        bool CanUndo { get; }

        bool CanRedo { get; }

        Task UndoAsync();

        Task RedoAsync();

        void Reset();
    }
}
