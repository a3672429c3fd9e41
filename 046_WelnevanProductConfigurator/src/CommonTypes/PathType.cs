/*
 * Type descriptor that turns script profiles, Ruby arrays and array-shaped text into IPath
 * objects, using the interpreter's default smoothing whenever a path is built from an array.
 */
using System.IO;
using Welnevan.MathF.Extrusion;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Typing;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.Utils;

using IronRuby.Builtins;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator.CommonTypes
{
	/****************************************/
	public class PathType : UserTypeDescriptor
	{
		/// <summary>
		/// Private constructor, so the shared Instance below is the only instance.
		/// </summary>
		private PathType()
			: base("path", "Path", true, typeof(IPath), typeof(ScriptPath))
		{
		}

		public static readonly PathType Instance = new PathType();

		//-----------------------------------------------------------
		protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
		{
			ScriptProfile p = sourceObject as ScriptProfile;

			if (p != null)
			{
				return p.__ExtractFrameworkObject(scriptInterpreter);
			}

			else if (sourceObject is RubyArray)
			{
				// Ruby arrays become paths with the interpreter's default smoothing; any other
				// source throws ToFrameworkObjectConversionFailedException.
				return ((RubyArray)sourceObject).RubyArrayToPath(scriptInterpreter.GetDefaultSmoothing());
			}
			else
			{
				throw new ToFrameworkObjectConversionFailedException(sourceObject, this);
			}
		}

		protected override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
		{
			// Text is first parsed as a Ruby array and then built like an array source; the cast
			// requires the parsed result to be a RubyArray.
			object tmp = ScriptUtils.ParseRubyArray(str, scriptInterpreter);
			return ((RubyArray)tmp).RubyArrayToPath(scriptInterpreter.GetDefaultSmoothing());
		}
	}
}
