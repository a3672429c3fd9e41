/*
 * Builds the location suffix of a debug message. The caller's evaluator turns the stored
 * script-interface parameters into an address string, which is then joined with the line or line
 * range of the context's current block. The output starts with ", " and puts the location on a new
 * tab-indented line. With no current block, only the address and a newline are written.
 */
using System;
using System.Linq;
using System.Text;

namespace Welnevan.RubyScripting.Debug
{
    internal class DebugMessage
    {
        //FIELD
        private DebugContext _debugContext;
        private object[][] _scriptInterfaceParameters;

        public DebugMessage(DebugContext debugContext, object[][] scriptInterfaceParameters)
        {
            _debugContext = debugContext;
            _scriptInterfaceParameters = scriptInterfaceParameters;
        }

        public string GetDebugInfo(Func<object[][], string> EvaluateScriptInterfaceParameters)
        {
            StringBuilder sb = new StringBuilder();
            string adress = EvaluateScriptInterfaceParameters(_scriptInterfaceParameters);

            if (_debugContext.CurrentBlock != null)
            {
                if (_debugContext.CurrentBlock.IsSingleLine)
                {
                    sb.Append(string.Format(", {0} \n\tat line {1}",
                        adress, _debugContext.CurrentBlock.FirstLine));
                }
                else
                {
                    sb.Append(string.Format(", {0} \n\tbetween lines {1} - {2}",
                    adress, _debugContext.CurrentBlock.FirstLine, _debugContext.CurrentBlock.LastLine));
                }
            }
            else
            {
                sb.Append(string.Format(", {0} \n", adress));
            }

            return sb.ToString();
        }
    }
}
