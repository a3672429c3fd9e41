/*
 * Records one top-level statement group of a script: its block index, the 1-based source line it
 * starts on, and the last line it spans, which DebugInfo extends as continuation lines arrive.
 */
using System;

namespace Welnevan.RubyScripting.Debug
{
    internal class CodeBlock
    {
        //PROPS
        public int Index { get; private set; }
        public int FirstLine { get; private set; }
        /// <summary>
        /// Starts equal to FirstLine; the internal setter lets DebugInfo grow the span.
        /// </summary>
        public int LastLine { get; internal set; }
        public string Code { get; private set; }
        public string OriginalCode { get; private set; }

        public bool IsSingleLine
        {
            get
            {
                return LastLine - FirstLine == 0;
            }
        }

        public CodeBlock(int index, int firstLine, string code, string originalCode)
        {
            Index = index;
            FirstLine = firstLine;
            LastLine = firstLine;
            Code = code;
            OriginalCode = originalCode;
        }

    }
}
