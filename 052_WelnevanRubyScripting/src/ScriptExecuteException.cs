/*
 * Wraps a script failure together with the name of its script. When the exception is built from a
 * context in debug mode, it also captures a debug message from that context, which GetDebugMessage
 * renders through a caller-supplied formatter.
 */
using System;
using Welnevan.RubyScripting.Debug;

namespace Welnevan.RubyScripting
{
	public class ScriptExecuteException : Exception {
		
		public string ScriptName { get; private set; }
		private DebugMessage _debugMessage;
		
		public bool IsDebug { get; private set; }

		/// <summary>
		/// This requires IsDebug to be true; otherwise no debug message was captured.
		/// </summary>
		public string GetDebugMessage(Func<object[][], string> func) {
			return _debugMessage.GetDebugInfo(func);
		}
		
		public ScriptExecuteException (Exception innerException, string scriptName) : base("", innerException)
		{
			ScriptName = scriptName;
		}
		
		public ScriptExecuteException (Exception innerException, string origin, ExecutionContext context) : base("", innerException)
		{
			ScriptName = origin;
			if (context.IsDebug) {
				_debugMessage = new DebugMessage(context.DebugContext, context.ScriptInterfaceParameters);
				IsDebug = true;
			}
		}
	}
	
	public class MemberAccessInScriptException : ScriptExecuteException {
		public MemberAccessInScriptException (Exception innerException, string scriptName, ExecutionContext context) : base (innerException, scriptName, context)
		{
		}
	}
}
