/*
 * Registers the script type "profile" and converts profile values between strings, Ruby arrays,
 * script-side ScriptProfile wrappers and framework profile shapes. The shared Instance passes the
 * type's name, display name and its framework and script classes to the base descriptor. A string
 * that contains a slash or backslash, or has no comma, is treated as an XmlProfile id and loaded
 * from the interpreter's library with default parameters. Any other string is parsed as a Ruby
 * array and turned into a profile with the default smoothing. Going back to text, a ProfileShape
 * becomes Ruby array text and an XmlProfile becomes its Id.
 */
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using System.Linq;

namespace Welnevan.ProductConfigurator.CommonTypes
{
    public class ProfileType : UserTypeDescriptor
    {
        public static readonly ProfileType Instance = new ProfileType();

        internal ProfileType()
            : base("profile", "Profile", true, typeof(IProfileShape), typeof(ScriptProfile))
        {

        }

        protected override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            // For example, "a/b" and "rect" are taken as ids, while "1,2" has a comma and no
            // slash, so it is parsed as an array.
            if (str.Contains('/') || str.Contains('\\') || !str.Contains(','))
            {
                // This constructor creates the default parameter instances for the id, so any
                // parameter values are not carried in the string.
                return new XmlProfile(scriptInterpreter.Library, str);
            }
            else
            {
                RubyArray rubyArray = ScriptUtils.ParseRubyArray(str, scriptInterpreter);
                return rubyArray.RubyArrayToProfile(RubyHelpers.GetDefaultSmoothing(scriptInterpreter));
            }
        }

        protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            // Only Ruby arrays convert here, and any other input throws, so an XmlProfile cannot
            // be built from script objects through this path.
            if (sourceObject is RubyArray)
            {
                return ((RubyArray)sourceObject).RubyArrayToProfile(scriptInterpreter.GetDefaultSmoothing());
            }
            else
            {
                throw new ToFrameworkObjectConversionFailedException(sourceObject, this);
            }
        }

        protected override object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            if (sourceObject is RubyArray)
            {
                return new ScriptProfile((RubyArray)sourceObject);
            }
            else
            {
                throw new ToScriptObjectConversionFailedException(sourceObject, this);
            }
        }

        protected override string FrameworkObjectToString(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            // ProfileShape is checked before XmlProfile, and an XmlProfile turns into only its Id,
            // so its parameter values and smoothing override are not part of the text.
            if (sourceObject is ProfileShape)
            {
                return RubyHelpers.ProfileToRubyString((ProfileShape)sourceObject);
            }
            else if (sourceObject is XmlProfile)
            {
                return ((XmlProfile)sourceObject).Id;
            }
            else
            {
                throw new ToStringConversionFailedException(sourceObject, this);
            }
        }
    }
}
