/*
 * Holds the state of one script run: a duplicate of the caller's parameters, a reference per
 * parameter name that scripts read and write, and an optional debug context. PreExec pushes the
 * context onto a per-thread stack so that Current returns the innermost run, and PostExec must pop
 * it afterwards. UpdateParametersByScriptChanges finalises every reference and then copies the
 * duplicate's values back to the original collection. A proxy context shares its parent's
 * references and skips both building and committing them, so only the outer context writes changes
 * back.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Debug;
using IronRuby.Builtins;
using System.Collections;
using System.Linq;

namespace Welnevan.RubyScripting
{
	public class ExecutionContext
	{
		protected ParameterInstanceCollection _parameters;
		protected ParameterInstanceCollection _originalParameters;
		protected Dictionary<string, ParameterReferenceBase> _parameterReferences;
		private DebugContext _debugContext;
		
		/// <summary>
		/// Each thread gets its own stack; the CtxStack getter creates it lazily because a
		/// thread-static field initialiser would run only for the first thread.
		/// </summary>
		[ThreadStatic]
		private static Stack<ExecutionContext> _ctxStack;
		
		public Script Script { get; private set; }
		public ScriptInterpreter ScriptInterpreter { get; private set; }
		internal object[][] ScriptInterfaceParameters { get; private set; }
		
		public bool IsDebug { get; internal set; }
		
		public ParameterDefinitionCollection ParameterDefinitions {
			get {
				return _parameters.ParameterDefinitions;
			}
		}
		
		public bool IsParametric {
			get {
				return _parameters != null;
			}
		}
		
		internal DebugContext DebugContext {
			get {
				if (!IsDebug) throw new Exception("Must be in debug mode");
				return _debugContext;
			}
		}
		
		protected internal ExecutionContext(Script script, ParameterInstanceCollection parameters, ScriptInterpreter scriptInterpreter, bool isDebugMode, object[][] scriptInterfaceParameters) {
			Script = script;
			ScriptInterpreter = scriptInterpreter;
			ScriptInterfaceParameters = scriptInterfaceParameters;
			
			_originalParameters = parameters;
			// Scripts work on this copy, so the caller's collection changes only when
			// UpdateParametersByScriptChanges completes.
			_parameters = DuplicationContext.DuplicateSingle(parameters);
			IsDebug = isDebugMode;
			CreateParameterReferences();
		}
		
		protected virtual void CreateParameterReferences() {
			if (_parameters != null) {
				_parameterReferences = new Dictionary<string, ParameterReferenceBase>(_parameters.Count);
				
				foreach (ParameterInstance param in _parameters) {
					_parameterReferences[param.Name] = param.CreateParameterReference();
				}
			}
		}
		
		internal RubyArray CreateParamArray() {
			if (!IsParametric) throw new Exception("Can not create param array for an empty context!");
			// Elements follow the definitions' declared order, not the dictionary's order.
			return new RubyArray(_parameters.ParameterDefinitions.NamesInDefinitionOrder.Select(n => _parameterReferences[n].ScriptParamRef));
		}
		
		internal virtual void UpdateParametersByScriptChanges() {
			if (IsParametric) {
				foreach (ParameterReferenceBase pRef in _parameterReferences.Values) {
					try {
						pRef.DoFinalUpdate();
					} catch (Exception ex) {
						throw new ParameterUpdateException(pRef.Parameter, ex);
					}
				}
				_originalParameters.UpdateValuesFrom(_parameters);
			}
		}
		
		private static Stack<ExecutionContext> CtxStack {
			get {
				if (_ctxStack == null) {
					_ctxStack = new Stack<ExecutionContext>();
				}
				return _ctxStack;
			}
		}
		
		public static ExecutionContext Current {
			get {
				return CtxStack.Count > 0 ? CtxStack.Peek() : null;
			}
		}
		
		internal void PreExec() {
			// A nested run started while a debugging run is current is debugged as well.
			IsDebug = IsDebug || (Current != null && Current.IsDebug);
			if (IsDebug) _debugContext = new DebugContext(this);

			CtxStack.Push(this);
			
			if (IsDebug) Script.InitDebugInfoIfNotPresent();
		}
		
		internal void PostExec() {
			CtxStack.Pop();
		}
		
		internal void SetDebugCodeBlock(int idx) {
			if (!IsDebug) throw new Exception("Block method is only allowed in debug mode !");
			DebugContext.SetCurrentCodeBlock(idx);
		}

		internal virtual ExecutionContext CreateProxyContext(Script script) {
			// The base constructor duplicates the parameters again, but the initializer replaces
			// the proxy's references with the parent's, so the proxied script reads and writes the
			// parent's values.
			return new ProxyExecutionContext(script, _parameters, ScriptInterpreter, IsDebug, ScriptInterfaceParameters) {
				_parameterReferences = _parameterReferences
			};
		}
	}
	
	internal class ProxyExecutionContext : ExecutionContext {
		
		internal ProxyExecutionContext(Script script, ParameterInstanceCollection parameters, ScriptInterpreter scriptInterpreter, bool isDebugMode, object[][] scriptInterfaceParameters) : base(script, parameters, scriptInterpreter, isDebugMode, scriptInterfaceParameters) {}
		
		protected override void CreateParameterReferences() {
			
		}
		
		internal override void UpdateParametersByScriptChanges() {
			
		}
	}
}
