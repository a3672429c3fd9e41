/*
 * Command whose execute and undo both invalidate a query executor: before the base work on execute
 * and after it on undo, so either direction ends with the executor invalidated.
 */
using Welnevan.Commands;
using Welnevan.Wireframe.Queries;

namespace Welnevan.Wireframe.Commands
{
    public class InvalidateQueryExecutorCommand : Command
    {
        private IWireframeQueryExecutor _queryExecutor;

        public InvalidateQueryExecutorCommand(IWireframeQueryExecutor queryExecutor)
        {
            _queryExecutor = queryExecutor;
        }

        protected override bool ExecuteCore()
        {
            _queryExecutor.Invalidate();
            return base.ExecuteCore();
        }

        protected override void UnexecuteCore()
        {
            base.UnexecuteCore();
            _queryExecutor.Invalidate();
        }
    }
}
