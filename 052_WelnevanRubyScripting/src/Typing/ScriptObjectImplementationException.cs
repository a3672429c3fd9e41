/*
 * Exception for a descriptor whose main script object type must implement IScriptObject. The
 * message names that type, so passing a null descriptor throws NullReferenceException while the
 * message is built.
 */
using System;
using Microsoft.Scripting.Hosting;
using Welnevan.ProductModeling.Utils;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using Microsoft.Scripting;
using Welnevan.RubyScripting.ParameterManagement;
using Microsoft.Scripting.Utils;

namespace Welnevan.RubyScripting.Typing
{
	public class ScriptObjectImplementationException : Exception
	{
        public ScriptObjectImplementationException(TypeDescriptor typeDescriptor)
            : base(string.Format("The scriptobject type {0} has to implement implement the IScriptObject interface!", typeDescriptor.MainScriptObjectType))
        {
        }
	}
}
