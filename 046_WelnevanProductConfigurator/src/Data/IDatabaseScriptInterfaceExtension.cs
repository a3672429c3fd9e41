/*
 * Declares what a database feature exposes to scripts: the script interface type and the parameter
 * array created for building it.
 */
using System;
using System.Data.SqlClient;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.Data
{
	#region feature interfaces
	
	public interface IDatabaseScriptInterfaceExtension
	{
		Type ScriptInterface { get; }
		object[] CreateScriptInterfaceParameters();
	}
	#endregion
}
