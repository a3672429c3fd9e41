/*
 * Tracks which code block of the running script is current, resolving block indices through the
 * script's DebugInfo so that debug messages can report source lines.
 */
namespace Welnevan.RubyScripting.Debug
{
    internal class DebugContext
    {
        //FIELDS
        private ExecutionContext _executionContext;

        //PROPS
        public DebugInfo DebugInfo
        {
            get
            {
                return this._executionContext.Script.DebugInfo;
            }
        }

        public CodeBlock CurrentBlock { get; private set; }

        //CTOR
        public DebugContext(ExecutionContext executionContext)
        {
            _executionContext = executionContext;
        }


        //METHODS
        public void SetCurrentCodeBlock(int idx)
        {
            // Throws when no block has this index, because the lookup uses First.
            this.CurrentBlock = this.DebugInfo.GetCodeBlock(idx);
        }
               

    }
}
