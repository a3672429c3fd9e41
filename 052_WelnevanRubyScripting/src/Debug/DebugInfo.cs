/*
 * Builds a debug variant of a script. The source is split into blocks of statements, a "__block N"
 * marker line is placed before each block, and the result is preprocessed, indented and wrapped in
 * a Ruby subclass of the script's class with an __execute_debug method, which is then executed. If
 * executing the debug class throws, the script's own release class is regenerated and executed
 * instead, and ExecuteSuccessful turns false. The block list kept here maps a block index back to
 * its source lines for DebugContext.
 */
using Welnevan.RubyScripting.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Welnevan.RubyScripting.Debug
{
    internal class DebugInfo
    {
        //INIT VARIABLES
        private Script _script;
        private IPreprocessor _preprocessor;
        private ScriptInterfaceMetadata[] _commands;
        /// <summary>
        /// Kept in index order; each block's index equals its list position, because it is created
        /// with the count at that moment.
        /// </summary>
        private List<CodeBlock> _blocks = new List<CodeBlock>();

        //PROPERTIES
        public string DebugCode { get; set; }
        public bool ExecuteSuccessful { get; private set; }
        internal Script Script { get { return _script; } }

        public string RubyClassName
        {
            get
            {
                // The suffixed name applies while the debug class is in effect; after a fallback
                // the base name is returned.
                return ExecuteSuccessful ? _script.RubyClassName + "_debug" : _script.RubyClassName;
            }
        }

        //CTORS
        public static DebugInfo CreateAndExecute(Script script, IPreprocessor preprocessor, params ScriptInterfaceMetadata[] commands)
        {
            var debugInfo = new DebugInfo(script, preprocessor, commands);
            // Processes, wraps and executes in that order, so every returned instance has already
            // run its class.
            debugInfo.Update();
            return debugInfo;
        }

        private DebugInfo(Script script, IPreprocessor preprocessor, params ScriptInterfaceMetadata[] commands)
        {
            _script = script;
            _preprocessor = preprocessor;
            _commands = commands;
            // Starts true so that the first attempt generates the derived debug class.
            ExecuteSuccessful = true;
        }


        //ASSIGN CODE LINE TO EXEModel-CODE
        private void ProcessDebugCode()
        {
            _blocks.Clear();
            // Splits on CRLF, LF or a lone CR. The index i counts every physical line, so i + 1 is
            // the 1-based source line even when blank or comment lines are skipped.
            string[] codeLines = Regex.Split(this.Script.CodeProvider.ScriptCode, "\\r?\\n|\\r");
            StringBuilder sb = new StringBuilder();
            char lastChar;
            int openingCharCount = 0;
            bool newExeModelCall = false;

            for (int i = 0; i < codeLines.Length; i++) 
            {
                try
                {
                    string currentLine = codeLines[i].Trim(); //remove whitespace


                    //COMMENT BLOCK
                    if (string.IsNullOrWhiteSpace(currentLine) || currentLine.First() == '#')
                        continue;

                    //find last Character 
                    lastChar = currentLine.Last();


                    if (openingCharCount == 0 && !newExeModelCall)
                    {
                        // The marker line goes before the block's first line, carrying the same
                        // index as the CodeBlock added next.
                        sb.AppendFormat("__block {0}\n", _blocks.Count);
                        AddCodeBlock(new CodeBlock(_blocks.Count, i + 1, currentLine, currentLine));

                    }
                    else
                    {
                        // Continuation lines only move LastLine of the newest block.
                        _blocks[_blocks.Count - 1].LastLine = i + 1;
                    }
                

                    //check if exeModelCall has to be closed first
                    LookForOpeningChar(currentLine, @"\(", ref openingCharCount);
                    // Brackets are counted as raw regex matches over the whole line, so brackets
                    // inside strings or trailing comments count as well.
                    LookForOpeningChar(currentLine, @"\[", ref openingCharCount);
                    if (LookForOpeningChar(currentLine, @"\{", ref openingCharCount))
                    {
                        // A line that opens braces and contains "page" anywhere (a substring
                        // match) counts one brace fewer.
                        if (TokenContains(currentLine, "page"))
                            openingCharCount--;
                    }

                    LookForClosingChar(currentLine, @"\)", ref openingCharCount);
                    LookForClosingChar(currentLine, @"\]", ref openingCharCount);
                    LookForClosingChar(currentLine, @"\}", ref openingCharCount);

                    //check if new exeModelCall starts
                    if (!newExeModelCall && lastChar == ',' && openingCharCount == 0)
                    {
                        // A trailing comma at depth 0 keeps the next line in the same block. The
                        // flag clears on the first following line that does not end with a comma.
                        newExeModelCall = true;
                    }
                    else if (newExeModelCall && lastChar != ',')
                    {
                        newExeModelCall = false;
                    }

                    // The original untrimmed line is copied. Blank and comment lines were skipped
                    // above and are never copied.
                    if(i == codeLines.Length -1) //folgt das letzte execmodel, append ohne enter
                    {
                        sb.AppendFormat("{0}", codeLines[i]);
                    }
                    else
                    {
                        sb.AppendFormat("{0}\n", codeLines[i]);
                    }
                    
                }
                catch (Exception e)
                {
#pragma warning disable 126
                    e.Message.ToString();
#pragma warning restore 126
                }

            }

            // Preprocessing runs over the marked-up text as a whole, with the command metadata
            // given at creation.
            DebugCode = _preprocessor.Preprocess(sb.ToString(), _commands);
            // Two tabs on every line place the code inside the method body that
            // CreateDebugRubyClass wraps around it.
            DebugCode = "\t\t" + DebugCode.Replace("\n", "\n\t\t");
        }

        private bool TokenContains(string token, string pattern)
        {
            // The pattern is a regular expression and may match anywhere in the line.
            Match m = Regex.Match(token, pattern);
            return m.Success;
        }

        private bool LookForOpeningChar(string token, string sign, ref int openingCharCount)
        {
            MatchCollection m = Regex.Matches(token, sign);
            if (m.Count > 0) //found
            {
                // Adds the number of matches, not just one, and reports whether any were found.
                openingCharCount += m.Count;
                return true;
            }
            return false;
        }

        private void LookForClosingChar(string token, string sign, ref int openingCharCount)
        {
            MatchCollection m = Regex.Matches(token, sign);
            if (m.Count > 0) //found
            {
                openingCharCount -= m.Count;
            }
        }

        private void AddCodeBlock(CodeBlock block)
        {
            _blocks.Add(block);
        }

        internal CodeBlock GetCodeBlock(int idx)
        {
            // First throws InvalidOperationException when no block has this index.
            var block = _blocks.First(e => e.Index == idx);
            if (block == null)
            {
                throw new Exception(string.Format("Block nr '{0}' was not defined !", idx.ToString())); ;
            }
            return block;
        }

        

        internal void Update()
        {
            ProcessDebugCode();
            CreateDebugRubyClass();
            ExecuteRubyClass();
        }

        private void CreateDebugRubyClass()
        {
            StringBuilder sb = new StringBuilder();

            // Produces "class Name_debug < Name", the execute method header, the indented code,
            // and then "\n\tend\nend", which closes the method and the class.
            sb.Append("class ");
            sb.Append(RubyClassName); //$name_debug
            sb.Append(" < ");
            sb.Append(_script.RubyClassName); //$name
            sb.Append('\n');
            
            _script.AppendExecuteFunctionHeader(sb, "__execute_debug");

            sb.Append(DebugCode);
            sb.Append("\n\tend\nend");

            DebugCode = sb.ToString();
        }

        private void CreateReleaseRubyClass()
        {
            // Fallback: the script's own class is regenerated and that text is executed in place
            // of the debug class.
            _script.UpdateRubyClass();
            DebugCode = _script.GeneratedCode;
        }

        private void ExecuteRubyClass()
        {
            try
            {
                _script.ScriptInterpreter.Execute(DebugCode, false);
            }
            catch (Exception e)
            {
                if (!ExecuteSuccessful)
                    throw e;
                // Set before the retry, so a second failure is rethrown instead of retried again,
                // and RubyClassName drops the suffix.
                ExecuteSuccessful = false;
                CreateReleaseRubyClass();
                ExecuteRubyClass();
            }
        }
    }
}
