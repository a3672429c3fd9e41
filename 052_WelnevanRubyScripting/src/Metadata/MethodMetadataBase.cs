/*
 * Builds the Ruby source text of a method that wraps a reflected .NET method. The constructor
 * reads the method's parameters and throws if the Ruby name or any parameter name is a Ruby
 * keyword. It also records whether the last parameter is a params array and whether the first
 * parameter is a Proc. AppendRubyWrapper then writes a "def" header in Ruby parameter syntax. The
 * body either runs __check lines and calls the method through the caller's format string, or, in
 * dummy mode, just returns DevNullObject.new.
 */
using System.Reflection;
using System.Linq;
using System;
using System.Text;
using System.Globalization;
using Microsoft.Win32;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting.Metadata
{
    /// <summary>
    /// provides metadata on a method contained in an assembly or interpreter metadata object
    /// 
    /// builds the ruby wrapper method
    /// </summary>
    public abstract class MethodMetadataBase
    {
        /// <summary>
        /// _hasParamArray and _hasProc are set once in the constructor and decide both how the Ruby
        /// header is written and how arguments are passed back.
        /// </summary>
        MethodBase _methodInfo;
        bool _hasParamArray, _hasProc;
        ParameterInfo[] _parameters;

        public string Name { get; private set; }
        public MethodCategory MethodCategory { get; private set; }
        public string RubyName { get; private set; }

        internal MethodMetadataBase(MethodBase methodInfo, string rubyName, MethodCategory methodCategory)
        {
            _methodInfo = methodInfo;
            this.Name = _methodInfo.Name;
            this.RubyName = rubyName;

            if (RubyName.IsRubyKeyword())
                throw new Exception(string.Format("You can't name your method '{0}' in '{1}'! Conflict with a reserved ruby keyword!", this.Name, _methodInfo.DeclaringType.FullName));

            _parameters = _methodInfo.GetParameters();
            if (_parameters.Length > 0)
            {
                // The Proc test matches only when the first parameter's declared type is exactly
                // Proc, not a subtype.
                _hasParamArray = _parameters.Last().GetCustomAttributes(typeof(ParamArrayAttribute), true).Length > 0;
                _hasProc = _parameters[0].ParameterType == typeof(Proc);
            }
            // Every parameter is checked, but the message names only the first offending one.
            if (_parameters.Any(p => p.Name.IsRubyKeyword()))
                throw new Exception(string.Format("You can't name your parameter of method '{0}' in '{1}' like '{2}'! Conflict with a reserved ruby keyword!", this.Name, methodInfo.DeclaringType.FullName, _parameters.First(p => p.Name.IsRubyKeyword()).Name));
        }
        internal void AppendRubyWrapper(StringBuilder bld, InterpreterMetadata interpreterMetadata, string callingFormatter, bool dummy,
            string preCallCode = "", string postCallCode = "")
        {
            // Example for (Proc blk, int a, params object[] rest): the loop starts at 1 and writes
            // "a,", then the tail writes "*rest", then ",&blk", giving "def name(a,*rest,&blk)".
            bld.AppendFormat("\tdef {0}(", RubyName);
            //i=1 to skip the first parameter if it is a built in ruby Proc
            for (int i = _hasProc ? 1 : 0; i < _parameters.Length - 1; i++)
            {
                HAppendParameter(bld, _parameters[i]);
                bld.Append(',');
            }
            // The last parameter is written apart from the others so that no trailing comma is
            // left. If the only parameter is the Proc, it is skipped here and appears only as
            // "&name".
            if (_parameters.Length != 0)
            {
                if (_hasParamArray)
                    bld.Append('*');
                if (!_hasProc || _parameters.Length > 1)
                    HAppendParameter(bld, _parameters.Last());
            }
            if (_hasProc)
            {
                if (_parameters.Length > 1)
                    bld.Append(',');
                bld.Append("&");
                bld.Append(_parameters[0].Name);
            }
            bld.Append(")\n");

            if (!dummy)
            {
                bld.Append(preCallCode);
                AppendCheckMethod(interpreterMetadata, bld);
                bld.Append("\t\t");
                // The caller's format string gets {0} as the .NET method name and {1} as the Ruby
                // name.
                bld.AppendFormat(callingFormatter, this.Name, RubyName);
                bld.Append('(');
                // Unlike the header, the argument list includes the Proc parameter in its declared
                // position, passing the block variable by name.
                for (int i = 0; i < _parameters.Length - 1; i++)
                {
                    CAppendParameter(interpreterMetadata,bld, _parameters[i]);
                    bld.Append(',');
                }
                if (_parameters.Length > 0)
                {
                    CAppendParameter(interpreterMetadata, bld, _parameters.Last());
                    // The splatted Ruby argument is turned back into an array with ToArray for the
                    // params parameter.
                    if (_hasParamArray)
                        bld.Append(".ToArray()");
                }
                bld.Append(")\n");

                bld.Append(postCallCode);
            }
            else
                bld.Append("\t\treturn DevNullObject.new\n");
            bld.Append("\tend\n\n");
        }


        /// <summary>
        /// If interpreterMetadata is null, nothing is written. Otherwise each parameter whose type
        /// has a descriptor with ThrowDebugErrorWhenMissing gets a line such as
        /// "__check('rubyName', x, 'x')".
        /// </summary>
        private void AppendCheckMethod(InterpreterMetadata interpreterMetadata, StringBuilder bld)
        {
            if (interpreterMetadata == null)
                return;
            foreach (var p in _parameters)
            {
                var td = interpreterMetadata.TryGetTypeDescriptorForScriptObjectType(p.ParameterType);
                if (td != null && td.ThrowDebugErrorWhenMissing)
                {

                    bld.Append("\t\t__check");
                    bld.Append('(');
                    bld.Append(string.Format("'{0}', ", RubyName));
                    bld.Append(string.Format("{0}", p.Name));
                    bld.Append(string.Format(", '{0}'", p.Name));
                    bld.Append(')');
                    bld.Append("\n");
                }
            }
        }

        /// <summary>
        /// When the parameter's type has a script-object descriptor, the descriptor's Ruby
        /// expression extracts the value. Otherwise the bare parameter name is passed.
        /// </summary>
        static void CAppendParameter(InterpreterMetadata interpreterMetadata, StringBuilder bld, ParameterInfo pi)
        {
            var td = interpreterMetadata != null ? interpreterMetadata.TryGetTypeDescriptorForScriptObjectType(pi.ParameterType) : null;
            var callExpression = td != null ? td.ExtractValueRubyExpression(pi.Name) : pi.Name;
            bld.Append(callExpression);
        }

        /// <summary>
        /// Optional parameters get "=default", and a null default becomes nil.
        /// </summary>
        static void HAppendParameter(StringBuilder bld, ParameterInfo pi)
        {
            bld.Append(pi.Name);
            if (pi.IsOptional)
            {
                bld.Append('=');
                if (pi.DefaultValue != null)
                {
                    // The value is formatted with the invariant culture and lowercased, so true
                    // becomes "true" and 1.5 stays "1.5" on any locale.
                    var val = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", pi.DefaultValue).ToLower();
                    // Strings become quoted Ruby literals and enums their integer value.
                    if (pi.DefaultValue is string)
                        val = "'" + ((string)pi.DefaultValue).Replace("\\", "\\\\").Replace("'", "\\'") + "'";
                    else if (pi.DefaultValue is Enum)
                        val = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:D}", pi.DefaultValue);
                    bld.Append(val);
                }
                else
                    bld.Append("nil");
            }
        }
    }
}
