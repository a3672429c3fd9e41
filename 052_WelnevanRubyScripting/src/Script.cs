using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IronRuby.Builtins;
using Microsoft.Scripting.Hosting;
using System.Text.RegularExpressions;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.Metadata;
using Welnevan.RubyScripting.Typing;
using System.Text;

namespace Welnevan.RubyScripting
{
    /// <summary>
    /// Handles the creation and execution scripts.
    /// </summary>
    public abstract class Script
    {
        static int _classIdCounter = 0;
        IPreprocessor _preprocessor;

        /// <summary>
        /// Gets the name of this script (e.g. filename) to be shown in compile and run-time errors.
        /// </summary>
        public string Origin { get; private set; }

        /// <summary>
        /// The ScriptInterpreter that this script is part of.
        /// </summary>
        public ScriptInterpreter ScriptInterpreter { get; private set; }

        /// <summary>
        /// Gets the class name of this script.
        /// </summary>
        protected internal string RubyClassName { get; private set; }        

        /// <summary>
        /// Gets the code provider which provides the code for this script.
        /// </summary>
        protected internal IScriptCodeProvider CodeProvider { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the script code (as given by the
        /// code provider) is outdated and a recompilation is needed.
        /// </summary>
        protected bool NeedCodeUpdate { get; private set; }

        
        internal ScriptInterfaceMetadata[] InterfacesMetadata { get; private set; }

        public int ScriptInterfaceCount { get { return InterfacesMetadata.Length; } }

        /// <summary>
        /// The total number of lines of the generated script header. Used to map syntax error lines
        /// in the given script code to the generated script file as a whole. 
        /// </summary>
        public int FirstUserCodeLine { get; private set; }

        /// <summary>
        /// Gets the generated Ruby code of this script.
        /// </summary>
        public string GeneratedCode { get; private set; }

        Debug.DebugInfo _debugInfo = null;

        internal Debug.DebugInfo DebugInfo { get { return _debugInfo; } }
            
        internal bool IsDummyInterfaceForScript(Type interfaceType)
        {
            return _dummyInterfaces.Contains(interfaceType);
        }

        protected Type[] _dummyInterfaces;

        #region constructor etc

        private List<Module> _additionalModules = new List<Module>();

        /// <summary>
        /// Initializes a new instance of a script.
        /// </summary>
        /// <param name="origin">The name of this script (e.g. filename).</param>
        /// <param name="interpreter">The ScriptInterpreter the this script is part of.</param>
        /// <param name="codeProvider"></param>
        /// <param name="preprocessor"></param>
        /// <param name="allInterfaces"></param>
        /// <param name="dummyInterfaces"></param>
        public Script(string origin, ScriptInterpreter interpreter, IScriptCodeProvider codeProvider, 
            IPreprocessor preprocessor, Type[] allInterfaces,
            Type[] dummyInterfaces)
        {
            this.Origin = origin;

            this.ScriptInterpreter = interpreter;
            _preprocessor = preprocessor;
            this.CodeProvider = codeProvider;

            // The handler only sets a flag, so a change is compiled on the next execution rather
            // than inside the provider's event.
            this.CodeProvider.Changed += new Action(CodeProvider_Changed);
            
            this.RubyClassName = null;
            

            _dummyInterfaces = dummyInterfaces;

            // First throws if an interface has no entry in the interpreter's metadata, so every
            // type in allInterfaces must be registered there. Order is kept and defines the
            // constructor parameter indexes.
            this.InterfacesMetadata =
                    allInterfaces.Select(i =>
                        this.ScriptInterpreter.Metadata.InterfacesMetadata.First(md => md.ScriptInterface == i))
                    .ToArray();

            // create the ruby class

            UpdateRubyClass();
        }

        private void CodeProvider_Changed()
        {
            // only register here (code might never change and never be needed!)
            //     code is updated later in  ExecuteImpl
            this.NeedCodeUpdate = true;
        }


        /// <summary>
        /// Updates the ruby class and ruby instance that (the instance) this script uses to execute.
        /// </summary>
        protected internal void UpdateRubyClass()
        {
            StringBuilder bld = new StringBuilder();

            this.AppendClassHeader(bld);
            this.AppendModuleInclusions(bld);
            this.AppendConstructor(bld);
            this.AppendInterfaceMethods(bld);

            this.AppendExecuteFunctionHeader(bld);

            string userCode = _preprocessor.Preprocess(this.CodeProvider.ScriptCode, this.InterfacesMetadata.ToArray());


            // The header line count is taken before user code is appended, so it equals the number
            // of lines generated above the user code. The header always ends with a newline, so
            // the split yields one trailing empty element and the count is one more than the
            // header's line breaks; a header of three lines gives 4. This value is handed to
            // CompilationErrorException to map syntax error lines back to user code.
            this.FirstUserCodeLine =
                Regex.Split(bld.ToString(), @"\r?\n|\r")
                .Length
                ;

            // indent user code
            userCode = "\t\t" + userCode.Replace("\n", "\n\t\t");


            bld.Append(userCode);
            // Closes the execute method opened by the header and then the class, so the user code
            // must not close either itself.
            bld.Append("\n\tend\nend\n");

            this.GeneratedCode = bld.ToString();

            try
            {
                this.ScriptInterpreter.Execute(this.GeneratedCode, false);
                // create the factory
                this.ScriptInterpreter.RubyOperations.InitFactory(this.RubyClassName, InterfacesMetadata.Length);
            }
            catch (Microsoft.Scripting.SyntaxErrorException sEx)
            {
                // The column is given as -2; the line offset lets the error be reported relative
                // to the user's code under this script's origin.
                throw new ScriptExecuteException(new CompilationErrorException(
                this.FirstUserCodeLine, -2, sEx), this.Origin);
            }

            // Cleared only after the interpreter accepted the code; on a syntax error the flag
            // stays set and the next execution tries again.
            this.NeedCodeUpdate = false;

            // Debug info is created lazily and depends on the generated class, so it is refreshed
            // only once it exists.
            if (_debugInfo != null)
                _debugInfo.Update();
        }

        private void AppendClassHeader(StringBuilder bld)
        {
            // The name is created once and reused on every recompile, so each rebuild redefines
            // the same Ruby class and the factory is re-initialised for that name.
            if (this.RubyClassName == null)
                CreateClassName();

            bld.Append("class ");
            bld.Append(this.RubyClassName);

            if (this.ScriptInterpreter.CommonFunctionsClass != null)
            {
                // inherit from commonfunctionsclass
                var commRubyClassName = this.ScriptInterpreter.CommonFunctionsClass.GetFullRubyTypeName();
                bld.Append(" < ");
                bld.Append(commRubyClassName);
            }

            bld.Append('\n');
        }

        private void AppendModuleInclusions(StringBuilder bld)
        {
            // inject LibraryFunctions module
            if (this.ScriptInterpreter.HasLibraryFunctions)
            {
                bld.Append("include ");
                bld.Append("LibraryFunctions");
                bld.Append('\n');
            }

            // support for modules
            foreach (var m in _additionalModules)
            {
                bld.Append("include ");
                bld.Append(m.Name);
                bld.Append('\n');
            }
        }

        /// <summary>
        /// Takes effect only at the next recompile, which ExecuteImpl performs because the update
        /// flag is set here.
        /// </summary>
        public void IncludeModule(Module module)
        {
            this._additionalModules.Add(module);
            // trigger code reload, so module-methods and other module-members can be accessed
            this.NeedCodeUpdate = true; 
        }

        private void CreateClassName()
        {
            var uniqueName = new StringBuilder();
            uniqueName.Append("ScriptInterfaceGroup__");
            foreach (var m in this.InterfacesMetadata)
            {
                uniqueName.Append(m.ScriptInterface.Name);
                uniqueName.Append('_');
            }

            // Interlocked keeps the increment atomic, but the value is read again separately
            // afterwards, so two threads creating names at once could still append the same
            // number.
            System.Threading.Interlocked.Increment(ref _classIdCounter);

            // With interfaces IFoo and IBar and a counter of 7 the name becomes
            // "ScriptInterfaceGroup__IFoo_IBar_7".
            uniqueName.Append(_classIdCounter);

            this.RubyClassName = uniqueName.ToString();
        }

        private void AppendConstructor(StringBuilder bld)
        {
            bld.Append("\t### Constructor ###\n\n");
            // Interface objects arrive positionally; index i is assigned to the instance variable
            // of InterfacesMetadata[i], matching csIfConstructorArgs in ExecuteImpl.
            bld.Append("\tdef initialize(*params)\n");

            int paramsIndex = 0;
            foreach (var m in this.InterfacesMetadata)
            {
                ScriptUtils.Indent(bld, 2); // 2 not converted to spaces
                bld.Append(m.RubyInstanceName);
                bld.AppendFormat(" = params[{0}]\n", paramsIndex++);
            }

            bld.Append("\tend\n\n");
        }

        private void AppendInterfaceMethods(StringBuilder bld)
        {
            foreach (var md in this.InterfacesMetadata)
            {
                bool hasDummyCors = _dummyInterfaces.Contains(md.ScriptInterface);

                md.AppendMethods(ScriptInterpreter.Metadata, bld, hasDummyCors);
            }
        }

        private void AppendExecuteFunctionHeader(StringBuilder bld)
        {
            bld.Append("\t### execute ###\n\n");

            AppendExecuteFunctionHeader(bld, "__execute");
        }

        internal void AppendExecuteFunctionHeader(StringBuilder bld, string functionName)
        {
            var def = CodeProvider.ParameterDefinitionCollection;

            // Without a parameter definition the execute method takes no arguments, so ExecuteImpl
            // must call it without the parameter array.
            if (def == null)
                bld.AppendFormat("\tdef {0}()\n", functionName);
            else
            {
                bld.AppendFormat("\tdef {0}({1})\n", functionName, ParamsStr);

                var varIndex = 0;
                foreach (var scriptVariableName in def.NamesInDefinitionOrder)
                {
                    // Each script variable is bound from the array by definition order; with names
                    // a and b the body starts with "a = __parameters__[0]" and "b =
                    // __parameters__[1]".
                    bld.AppendFormat("\t\t{0} = {1}[{2}]\n", scriptVariableName, ParamsStr, varIndex);
                    varIndex++;
                }
            }
        }

        #endregion // constructor etc

        /// <summary>
        /// Helper method for inheriting classes. Handles instantiating the class and
        /// updating the code if necessary.
        /// </summary>
        protected object ExecuteImpl(ParameterInstanceCollection parameterValues, bool keepParameterChanges, bool isDebugMode, params object[][] scriptInterfaceParameters)
        {
            var execContext = new ExecutionContext(this, parameterValues, this.ScriptInterpreter, isDebugMode, scriptInterfaceParameters);
            return ExecuteImpl(execContext, keepParameterChanges);
        }

        private const string ParamsStr = "__parameters__";

        internal void InitDebugInfoIfNotPresent()
        {
            if (_debugInfo == null)
                _debugInfo = Debug.DebugInfo.CreateAndExecute(this, _preprocessor, InterfacesMetadata);
        }

        protected object ExecuteImpl(ExecutionContext executionContext, bool keepParameterChanges)
        {
            object result = null;

            // Recompiling here rather than in the change event means repeated code changes cost
            // one compile.
            if (this.NeedCodeUpdate)
            {
                UpdateRubyClass();
            }

            try
            {
                // A context built for another script is rewrapped so that it refers to this
                // script.
                if (executionContext.Script != this)
                {
                    executionContext = executionContext.CreateProxyContext(this);
                }

                // One constructor argument array is needed per interface, including dummy ones, so
                // the counts must match exactly.
                if (executionContext.ScriptInterfaceParameters.Length != this.InterfacesMetadata.Length)
                    throw new Exception("scriptInterfaceParameters.Length must be equal to the number of interfaces associated with this script!");
                                
                executionContext.PreExec();

                // generate the appropriate script interface objects (to pass to the script)

                var csIfConstructorArgs = new object[InterfacesMetadata.Length];
                for (int i = 0; i < InterfacesMetadata.Length; i++)
                {
                    // Dummy interfaces get no host object; their slot stays null and the generated
                    // class is told through hasDummyCors in AppendInterfaceMethods.
                    if (!_dummyInterfaces.Contains(InterfacesMetadata[i].ScriptInterface))
                    {
                        csIfConstructorArgs[i] = Activator.CreateInstance(
                            InterfacesMetadata[i].ScriptInterface, executionContext.ScriptInterfaceParameters[i]);
                    }
                }


                // get ruby class instance ...

                dynamic classInstance = this.ScriptInterpreter.RubyOperations.CreateInstance(
                    (!executionContext.IsDebug) ? RubyClassName : DebugInfo.RubyClassName, csIfConstructorArgs);

                // ... and call '__execute'

                ((BasicScriptServices)classInstance).__ScriptInterpreter = this.ScriptInterpreter;

                // Debug mode falls back to the normal execute method when the debug class failed
                // to execute, so a broken debug build still runs the script.
                var res = (!executionContext.IsDebug
                    || !_debugInfo.ExecuteSuccessful
                    ) ? classInstance.__execute
                      : classInstance.__execute_debug;

                if (!executionContext.IsParametric)
                {
                    result = res();
                }
                else
                {
                    // wrap parameter values
                    var parameters = executionContext.CreateParamArray();

                    // call 'execute' with parameter (everything there is done by the script):
                    result = res(parameters);

                    // Changes made by the script to parameter values are copied back only on
                    // request; plain Execute discards them.
                    if (keepParameterChanges)
                    {
                        executionContext.UpdateParametersByScriptChanges();
                    }
                }
            }
            catch (Microsoft.Scripting.SyntaxErrorException sEx)
            {
                throw new ScriptExecuteException(new CompilationErrorException(
                    this.FirstUserCodeLine, -2, sEx), this.Origin);
            }
            catch (System.MemberAccessException ex)
            {
                throw new MemberAccessInScriptException(ex, this.Origin, executionContext);
            }
            catch (Exception ex)
            {
                throw new ScriptExecuteException(ex, this.Origin, executionContext);
            }
            finally
            {               
                // PostExec runs even on failure, pairing every PreExec; if the code update or the
                // context proxying throws first, it still runs although PreExec did not.
                executionContext.PostExec();

                // flush which may prevent unordered outputs:
                Console.Out.Flush();
                Console.Error.Flush();
            }

            return result;
        }
    }



   
    /// <summary>
    /// Indicates that a conversion failed, either from or to framework objects 
    /// from or to script object(s).
    /// </summary>
    public class ConversionFailedException : Exception
    {
        public TypeDescriptor TypeDescriptor { get; private set; }

        public object SourceObject { get; private set; }

        public ConversionFailedException(string message, object sourceObject,
            TypeDescriptor type, Exception innerException = null) : base(message, innerException)
        {
            this.SourceObject = sourceObject;
            this.TypeDescriptor = type;
        }

        public ConversionFailedException(object sourceObject, TypeDescriptor type, Exception innerException = null, bool isArray = false) : this(
            String.Format("Can not convert {0} to type {1}{2}!", sourceObject == null ? "nil" : sourceObject,
                type, isArray ? "[]" : ""), sourceObject, type, innerException)
        {
        }
    }

    public class ToFrameworkObjectConversionFailedException : ConversionFailedException
    {
        public ToFrameworkObjectConversionFailedException(object sourceObject, TypeDescriptor type, Exception innerException = null, bool isArray = false) :
            base(sourceObject, type, innerException, isArray)
        {
        }
    }

    public class ToScriptObjectConversionFailedException : ConversionFailedException
    {
        public ToScriptObjectConversionFailedException(object sourceObject, TypeDescriptor type, Exception innerException = null, bool isArray = false) :
            base(sourceObject, type, innerException, isArray)
        {
        }
    }

    /// <summary>
    /// Contains information about a script object to string conversion failure.
    /// </summary>
    public class ToStringConversionFailedException : ConversionFailedException
    {
        public ToStringConversionFailedException(object sourceObject, TypeDescriptor type, Exception innerException = null, bool isArray = false) : base(
            String.Format("Can not convert {0} ({1}{2}) to string!", sourceObject, type, isArray ? "[]" : ""), sourceObject, type, innerException)
        {
        }
    }



    /// <summary>
    /// Represents a script consisting of a set of instructions which is 
    /// parametric in its input parameter values.
    /// 
    /// Input parameters which are accompanied by a [Parameter] attribute in
    /// the script will form the script's "parameter syntax", and must be handed
    /// over to an instance of this class when it is executed.
    /// </summary>
    public class ParametricScript : Script
    {
        #region constructor etc

        /// <summary>
        /// Initializes a new instance of ParametricScript with the specified ParameterSyntax.
        /// </summary>
        /// <param name="origin">The name of this script (e.g. filename).</param>
        /// <param name="scriptInterpreter">The ScriptInterpreter the this script is part of.</param>
        /// <param name="codeProvider"></param>
        /// <param name="preprocessor"></param>
        /// <param name="allInterfaces"></param>
        /// <param name="dummyInterfaces"></param>
        public ParametricScript(string origin, ScriptInterpreter scriptInterpreter, IScriptCodeProvider codeProvider,
            IPreprocessor preprocessor, Type[] allInterfaces,
            Type[] dummyInterfaces)
            : base(origin, scriptInterpreter, codeProvider, preprocessor, allInterfaces,
    dummyInterfaces)
        {
            // The base constructor has already compiled the class by now, so this check fires only
            // after a compile without parameters.
            if (codeProvider.ParameterDefinitionCollection == null) {
                throw new Exception("codeProvider.ParameterDefinitionCollection must not be null for a parametric script!");
            }
        }


        public ParametricScript(string origin, ScriptInterpreter scriptInterpreter, IScriptCodeProvider codeProvider,
            IPreprocessor preprocessor,
            params Type[] allInterfaces)
            : this(origin, scriptInterpreter,
                 codeProvider, preprocessor, allInterfaces,
new Type[] {})
        {
        }

        /// <summary>
        /// Initializes a new instance of ParametricScript with the specified ParameterSyntax.
        /// </summary>
        /// <param name="origin">The name of this script (e.g. filename).</param>
        /// <param name="scriptInterpreter">The ScriptInterpreter the this script is part of.</param>
        /// <param name="codeProvider"></param>
        /// <param name="allInterfaces"></param>
        /// <param name="dummyInterfaces"></param>
        public ParametricScript(string origin, ScriptInterpreter scriptInterpreter, IScriptCodeProvider codeProvider,
            Type[] allInterfaces,
            Type[] dummyInterfaces)
            : this(origin, scriptInterpreter, codeProvider, DefaultPreprocessor.Instance, allInterfaces,
    dummyInterfaces)
        {
            
        }


        public ParametricScript(string origin, ScriptInterpreter scriptInterpreter, IScriptCodeProvider codeProvider,
            params Type[] allInterfaces)
            : this(origin, scriptInterpreter, codeProvider, DefaultPreprocessor.Instance, allInterfaces,
new Type[] { })
        {
        }

        #endregion // constructor etc


        /// <summary>
        /// Executes the script, substituting the parameters in the script
        /// with the specified values (in order).
        /// </summary>
        /// <param name="parameterValuesInOrder">The parameter values in the order the parameters are defined.</param>
        /// <param name="scriptInterfaceParameters">An (optional) array of arrays containing
        /// the parameters that get passed to the respective interface's constructors.</param>
        /// <returns>The ruby object returned by aka IronRuby from the executed code.</returns>
        public object Execute(object[] parameterValuesInOrder, params object[][] scriptInterfaceParameters)
        {
            var paramInstCollection = new ParameterInstanceCollection(
                this.CodeProvider.ParameterDefinitionCollection);

            if (parameterValuesInOrder != null)
            {
                // A null array leaves every parameter at the collection's initial values rather
                // than failing.
                paramInstCollection.SetValues(parameterValuesInOrder, ValueChangeType.Callobject);
            }

            
            return this.Execute(paramInstCollection, scriptInterfaceParameters);
        }

        /// <summary>
        /// Executes the script, substituting the parameters in the script
        /// with the specified values (in order).
        /// </summary>
        /// <param name="parameterValues"></param>
        /// <param name="scriptInterfaceParameters"> An (optional) array of arrays containing
        /// the parameters that get passed to the respective interface's constructors.</param>
        /// <returns>The ruby object returned by aka IronRuby from the executed code.</returns>
        public object Execute(IDictionary<string, object> parameterValues, params object[][] scriptInterfaceParameters)
        {
            var paramInstCollection = new ParameterInstanceCollection(
                this.CodeProvider.ParameterDefinitionCollection);

            if (parameterValues != null)
            {
                paramInstCollection.SetValues(parameterValues, ValueChangeType.Callobject);
            }

            return this.Execute(paramInstCollection, scriptInterfaceParameters);
        }


        /// <summary>
        /// Executes the script, substituting the parameters in the script
        /// with the specified values (in order).
        /// </summary>
        /// <param name="parameterValues"></param>
        /// <param name="scriptInterfaceParameters"> An (optional) array of arrays containing
        /// the parameters that get passed to the respective interface's constructors.</param>
        /// <returns>The ruby object returned by aka IronRuby from the executed code.</returns>
        public object Execute(ParameterInstanceCollection parameterValues, params object[][] scriptInterfaceParameters)
        {
            // This compares by reference: values must be created from this provider's own
            // definition collection, not from an equal copy.
            if (parameterValues.ParameterDefinitions != CodeProvider.ParameterDefinitionCollection) {
                throw new Exception("Parameters definition mismatch!");
            }

            return ExecuteImpl(parameterValues, false, false, scriptInterfaceParameters);
        }


        public object Execute(ExecutionContext context)
        {
            return ExecuteImpl(context, false);
        }

        public object ExecuteAndKeepParameterChanges(ParameterInstanceCollection parameterValues, bool isDebugMode, params object[][] scriptInterfaceParameters)
        {
            return ExecuteImpl(parameterValues, true, isDebugMode, scriptInterfaceParameters);
        }
    }
}
