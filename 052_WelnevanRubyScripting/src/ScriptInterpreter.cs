/*
 * Hosts an IronRuby runtime and engine for one library: the constructor checks that every script
 * interface carries ScriptInterfaceAttribute, creates the runtime, routes its output, builds
 * InterpreterMetadata, runs the Ruby definitions and then sets up factories. The static Output and
 * Error streams are shared by every live instance through the static _instances set, which the
 * constructor adds to and Dispose removes from. Library function code is wrapped in a Ruby module
 * before it is executed, and Execute runs arbitrary expressions and then flushes the console.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Metadata;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.Typing;
using IronRuby;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Hosting.Shell;
using Microsoft.Scripting.Runtime;
using System.ComponentModel;
using TypeDescriptor = Welnevan.RubyScripting.Typing.TypeDescriptor;

namespace Welnevan.RubyScripting
{
	public class ScriptInterpreter : INotifyPropertyChanged, IDisposable
	{
		public const string DefaultLanguage = "en";
		public string CurrentLanguageId { get; set; }

		private readonly ScriptEngine _engine;
		private readonly ScriptRuntime _runtime;

		private static System.IO.Stream _output = null;

		public static System.IO.Stream Output
		{
			get
			{
				return _output;
			}
			set
			{
				_output = value;
				// Pushes the new stream, including null, to every registered instance; instances
				// created later pick it up in their constructor.
				foreach (var instance in _instances)
				{
					instance.SetOutput(_output);
				}
			}
		}

		public void SetOutput(System.IO.Stream stream)
		{
			_runtime.IO.SetOutput(stream, Encoding);
		}

		private static System.IO.Stream _error = null;

		public static System.IO.Stream Error 
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
				// Applies the new error stream to every registered instance, like the Output
				// setter does.
				foreach (var instance in _instances)
				{
					instance._runtime.IO.SetErrorOutput(_error, Encoding);
				}
			}
		}

		public static readonly System.Text.Encoding Encoding = new UTF8Encoding();

		internal ErrorListener ErrorListener
		{
			get;
			private set;
		}

		/// <summary>
		/// Receives compilation errors and forwards them to the owning interpreter, which writes
		/// the line and column to Console.Error.
		/// </summary>
		class RCErrorListener : ErrorListener
		{
			internal ScriptInterpreter Commander;

			public override void ErrorReported(Microsoft.Scripting.Hosting.ScriptSource source, string message, Microsoft.Scripting.SourceSpan span, int errorCode, Microsoft.Scripting.Severity severity)
			{
				Commander.NotifyCompilationError(message, span, errorCode, severity);
			}
		}

		public InterpreterMetadata Metadata
		{
			get;
			private set;
		}

		public XmlLibrary Library
		{
			get;
			private set;
		}

		public IObjectCache ObjectCache
		{
			get
			{
				return Library.Cache;
			}
		}

		public MeasurementSystem MeasurementSystem
		{
			get;
			set;
		}

		public RubyOperations RubyOperations
		{
			get;
			private set;
		}

		public Type CommonFunctionsClass
		{
			get;
			set;
		}

		public ExpressionEvaluator ExpressionEvaluator
		{
			get;
			private set;
		}

		/// <summary>
		/// Shared by all threads and instances; an instance stays here until Dispose is called.
		/// </summary>
		private static readonly HashSet<ScriptInterpreter> _instances = new HashSet<ScriptInterpreter>();
			
		public ScriptInterpreter(XmlLibrary library, params Type[] knownScriptInterfaces)
			: this(library, knownScriptInterfaces, new TypeDescriptor[0])
		{
		}

		public event CompilationErrorDelegate CompilationError = delegate { };

		public delegate void CompilationErrorDelegate(string message, SourceSpan span, int errorCode, Microsoft.Scripting.Severity severity);

		public bool SilentExceptions
		{
			get { return _silentExceptions; }
			// PropertyChanged is raised on every assignment, even when the value does not change.
			set
			{
				_silentExceptions = value;

				if (this.PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("SilentExceptions"));
			}
		}
		/// <summary>
		/// Defaults to true.
		/// </summary>
		private bool _silentExceptions = true;

		private readonly Dictionary<string, Module> _additionalModules = new Dictionary<string, Module>();

		public ScriptInterpreter(XmlLibrary library, IEnumerable<Type> knownScriptInterfaces, IEnumerable<TypeDescriptor> userTypes)
		{
			this.CurrentLanguageId = DefaultLanguage;

			// Any interface type without the attribute fails construction before the runtime is
			// created.
			if (knownScriptInterfaces.Any(t => t.GetCustomAttributes(typeof(ScriptInterfaceAttribute), false).Length == 0))
				throw new Exception("ScriptInterpreter ctor.: scriptInterfaces must be all marked with ScriptInterfaceAttribute!");
			Library = library;
			MeasurementSystem = MeasurementSystem.Metric;


			_runtime = Ruby.CreateRuntime();			
			_engine = Ruby.GetEngine(_runtime);

			RubyOperations = new RubyOperations(this);

			ErrorListener = new RCErrorListener() { Commander = this };
			
			// A null shared stream is skipped here, so the runtime keeps its own default output.
			if (Output != null)
				_runtime.IO.SetOutput(Output, Encoding);
			if (Error != null)
				_runtime.IO.SetErrorOutput(Error, Encoding);

			CommonFunctionsClass = typeof(Utils.BasicScriptServices);

			// Metadata must exist before the next two calls: CreateRubyDefinitions runs its
			// generated script, and InitCommonFactories reads its type descriptors through the
			// RubyOperations created above.
			Metadata = new InterpreterMetadata(this, knownScriptInterfaces, userTypes);
			CreateRubyDefinitions();
			InitCommonFactories();

			ExpressionEvaluator = new ExpressionEvaluator(this);

			_instances.Add(this);
		}

		public void AddSearchPath(string path)
		{
			var paths = _engine.GetSearchPaths().ToList();
			// Inserting at index 0 makes this path searched before the existing ones.
			paths.Insert(0, path);
			_engine.SetSearchPaths(paths);
		}

		public void RegisterModule(Module module)
		{
			// A module with a name already registered replaces the earlier entry, but Register
			// still runs for the new module.
			_additionalModules[module.Name] = module;
			module.Register(this);
		}

		private void InitCommonFactories()
		{
			// Only descriptors flagged InitParamRefFactory contribute their Ruby class names.
			var paramRefRubyNames = Metadata.TypeDescriptors.Where(td => td.InitParamRefFactory).Select(td => td.ParamRefRubyClassName);
			RubyOperations.InitFactories(paramRefRubyNames);
			RubyOperations.InitFactory("DevNullObject", 9);
		}

		private void CreateRubyDefinitions()
		{
			// Loads the executing assembly into Ruby by its full name, then the embedded Utils.rb
			// resource, and finally the script generated from the metadata.
			_engine.Execute("require '" + Assembly.GetExecutingAssembly().FullName + "'");

			using (var reader = new System.IO.StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(ScriptInterpreter), "Utils.Utils.rb")))
			{
				var utils = reader.ReadToEnd();
				_engine.Execute(utils);
			}

			_engine.Execute(Metadata.GeneratedRubyScript);
		}

		internal const string LibraryFunctionsModuleName = "LibraryFunctions";

		internal bool HasLibraryFunctions
		{
			get;
			private set;
		}

		public void SetLibraryFunctionsCode(IDictionary<string, string> libraryFunctions, bool throwException, IPreprocessor preprocessor = null)
		{
			foreach (var fc in libraryFunctions)
			{
				ExecuteFunctionCode(fc.Key, fc.Value, throwException, preprocessor);
			}

			// Set only after every entry has run, so an exception thrown for one entry leaves the
			// flag unchanged.
			HasLibraryFunctions = libraryFunctions.Count > 0;
		}

		private void ExecuteFunctionCode(string functionFile, string functionCode, bool throwException, IPreprocessor preprocessor = null)
		{
			var sb = new StringBuilder();
			var codeOffsetLines = new List<Tuple<string, int>>();

			// The code is wrapped as "\nmodule LibraryFunctions\n" + code + "\n" + "\nend\n", so
			// its definitions land inside that module.
			sb.Append("\nmodule ");
			sb.Append(LibraryFunctionsModuleName);
			sb.Append('\n');

			// Counts the newlines before the user code. The header has two, so the code starts at
			// offset 2.
			var codeOffset = sb.ToString().Count(c => c == '\n');
			
			codeOffsetLines.Add(new Tuple<string, int>(functionFile, codeOffset));

			var preprocessedFunctionCode = functionCode;
			
			if (preprocessor != null)
			{
				preprocessedFunctionCode = preprocessor.Preprocess(preprocessedFunctionCode, Metadata.InterfacesMetadata.ToArray());
			}
			
			sb.Append(preprocessedFunctionCode);
			sb.Append('\n');

			// Marks where the user code ends. For example, "a\nb\nc" adds two newlines plus the
			// appended one, giving 5.
			codeOffset = sb.ToString().Count(c => c == '\n');

			codeOffsetLines.Add(new Tuple<string, int>("-", codeOffset));

			sb.Append("\nend\n");

			try
			{
				_engine.Execute(sb.ToString());
			}
			catch (SyntaxErrorException ex)
			{
				// The loop runs Count - 1 times, so only the file entry is reported and the
				// trailing "-" entry only marks the end.
				for (int i = 0; i < codeOffsetLines.Count - 1; i++)
				{
					var lineStart = codeOffsetLines[i].Item2; // inclusive

					// The error is located at the offset where the wrapped code begins, with
					// column 0 and the original syntax error attached.
					var e = new CompilationErrorException(lineStart, 0, ex, codeOffsetLines[i].Item1);

					Exception exception = new FunctionExecuteException(new ScriptExecuteException(e, codeOffsetLines[i].Item1));
					if (throwException)
						throw exception;

					// When throwException is false, the error is only printed and execution goes
					// on with the next library function.
					Console.WriteLine(exception.Message);
				}
			}
		}

		public object Execute(string expression, bool useSeparateScope = false)
		{
			object result;
			if (useSeparateScope)
			{
				// With useSeparateScope, a fresh scope is created and passed explicitly to the
				// engine.
				var scope = _engine.CreateScope();

				result = _engine.Execute(expression, scope);
			}
			else result = _engine.Execute(expression);

			// Both console streams are flushed so that script output appears before control
			// returns to the caller.
			Console.Out.Flush();
			Console.Error.Flush();

			return result;
		}


		/// <summary>
		/// Writes to Console and flushes its output.
		/// </summary>
		public static void WriteFlush(string format, params object[] data)
		{
			Console.Write(format, data);
			Console.Out.Flush();
		}

		/// <summary>
		/// Writes a line to Console and flushes its output.
		/// </summary>
		public static void WriteLineFlush(string format, params object[] data)
		{
			Console.WriteLine(format, data);
			Console.Out.Flush();
		}

		internal ScriptEngine Engine
		{
			get
			{
				return _engine;
			}
		}

		private void NotifyCompilationError(string message, SourceSpan span, int errorCode, Microsoft.Scripting.Severity severity)
		{
			// Only the span start is printed, followed by an extra blank line. The errorCode and
			// severity are not used here.
			Console.Error.WriteLine("*** line {0} column {1}: {2}{3}", span.Start.Line, span.Start.Column, message, Environment.NewLine);
		}
		

		internal object CreateInstanceWithAFuckingSlowIronrubyCall(string className, params object[] ctorParameters)
		{
			// Looks up the Ruby class by name in the runtime globals and instantiates it through
			// the runtime's object operations with the given constructor arguments.
			var cls = _runtime.Globals.GetVariable(className);
			return _runtime.Operations.CreateInstance(cls, ctorParameters);
		}
		

#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

#endregion
        public void Dispose()
        {
            // After removal, later changes to Output and Error no longer reach this instance.
            _instances.Remove(this);
        }
    }
}
