using System;
using System.Linq;
using IronRuby.Builtins;
using Welnevan.RubyScripting.Debug;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Metadata;

namespace Welnevan.RubyScripting
{
    /// <summary>
    /// Represents a concrete non-parametric script consisting of a set of instructions.
    /// </summary>
    public class SimpleScript : Script
    {

        
        #region constructor etc

        /// <summary>
        /// Initializes a new instance of a non-parametric SimpleScript.
        /// </summary>
        /// <param name="origin">The name of this script (e.g. a filename).</param>
        /// <param name="interpreter">The ScriptInterpreter that this script is part of.</param>
        /// <param name="codeProvider"></param>
        /// <param name="preprocessor"></param>
        /// <param name="allInterfaces"></param>
        /// <param name="dummyInterfaces"></param>
        public SimpleScript(string origin, ScriptInterpreter interpreter, IScriptCodeProvider codeProvider,
            IPreprocessor preprocessor, Type[] allInterfaces,
            Type[] dummyInterfaces)
            : base(origin, interpreter, codeProvider, preprocessor, allInterfaces,
        dummyInterfaces)
        {
        }

        /// <summary>
        /// Initializes a new instance of a non-parametric SimpleScript.
        /// </summary>
        /// <param name="origin">The name of this script (e.g. a filename).</param>
        /// <param name="commander">The ScriptInterpreter that this script is part of.</param>
        /// <param name="codeProvider"></param>
        /// <param name="allInterfaces"></param>
        /// <param name="dummyInterfaces"></param>
        public SimpleScript(string origin, ScriptInterpreter commander, IScriptCodeProvider codeProvider, 
            Type[] allInterfaces, 
            Type[] dummyInterfaces
            )
            : this(origin, commander, codeProvider, LowerCasePreprocessor.Instance, allInterfaces, 
        dummyInterfaces)
        {
          
        }

        /// <summary>
        /// Uses the lowercase preprocessor by default, whereas ParametricScript defaults to
        /// DefaultPreprocessor.
        /// </summary>
        public SimpleScript(string origin, ScriptInterpreter commander, IScriptCodeProvider codeProvider,

            params Type[] allInterfaces
            )
            : this(origin, commander, codeProvider, LowerCasePreprocessor.Instance, allInterfaces)
        {

        }

        public SimpleScript(string origin, ScriptInterpreter commander, IScriptCodeProvider codeProvider, IPreprocessor preprocessor,

            params Type[] allInterfaces
            )
            : this(origin, commander, codeProvider, preprocessor, allInterfaces, 
new Type[]{})
        {

        }

        /// <summary>
        /// Wraps fixed code in a StaticCodeProvider, so this script uses whatever the preprocessor
        /// makes of that code.
        /// </summary>
        public SimpleScript(string origin, ScriptInterpreter commander, string code,
            params Type[] allInterfaces
            )
            : this(origin, commander, new StaticCodeProvider(code), 
                allInterfaces, new Type[] { })
        {

        }

        #endregion // constructor etc



        /// <summary>
        /// Executes the script, substituting the parameters in the script
        /// with the specified values.
        /// </summary>
        /// <param name="scriptInterfaceParameters">An (optional) array of arrays containing
        /// the parameters that get passed to the respective interface's constructors.</param>
        /// <returns>The ruby object returned by aka IronRuby from the executed code. It may
        /// be null in certain cases like when the script is executed in the scope of the
        /// ScriptInterpreter.</returns>
        public object Execute(params object[][] scriptInterfaceParameters)
        {
            // A null parameter collection makes the context non-parametric, so the execute method
            // is called without arguments.
            var execContext = new ExecutionContext(this, null, this.ScriptInterpreter, false, scriptInterfaceParameters);
            return ExecuteImpl(execContext, false);
        }


    }
}
