/*
 * Wraps user-written Ruby code in a module named after this object, runs it once on the
 * interpreter and keeps the generated source.
 */
using System;
using System.Text;
using Microsoft.Scripting;

namespace Welnevan.RubyScripting
{
	public class UserModule : Module
	{
		public string ContentCode { get; private set; }
		public string GeneratedCode { get; private set; }
		public string FirstUserLine { get; private set; }
		
		public bool IsRegistered {
			get {
				return _scriptInterpreter != null;
			}
		}
		
		private ScriptInterpreter _scriptInterpreter;
		
		public UserModule(string contentCode, string name) : base(name)
		{
			ContentCode = contentCode;
		}

		protected internal override void Register(ScriptInterpreter scriptInterpreter)
		{
			if (IsRegistered) throw new Exception("Already registered!");
			_scriptInterpreter = scriptInterpreter;
			
			string indentedCode = ContentCode;
			// Every line gets two leading tabs; for example, "def a\nend" becomes "\t\tdef
			// a\n\t\tend".
			indentedCode = "\t\t" + indentedCode.Replace("\n", "\n\t\t");
			
			StringBuilder sb = new StringBuilder();
			
			sb.Append("module ");
			sb.Append(Name);
			sb.Append('\n');
			
			sb.Append(indentedCode);
			
			sb.Append("\nend\n");
			
			GeneratedCode = sb.ToString();
			try {
				_scriptInterpreter.Execute(GeneratedCode, false);
			} catch(SyntaxErrorException ex) {
				// A syntax error is rethrown as a ScriptExecuteException that wraps a compilation
				// error and carries the module name; any other exception propagates unchanged.
				throw new ScriptExecuteException(new CompilationErrorException(1, -2, ex), Name);
			}
		}
	}
}
