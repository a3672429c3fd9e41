/*
 * Builds an internal script from stored code and its parameter schema, using the library's
 * interpreter and the handler's current script interface types; code is first rewritten so it
 * returns a value.
 */
using Welnevan.RubyScripting;

namespace Welnevan.ProductConfigurator.Data
{
    internal sealed class InternalScript : ParametricScript
    {
        public InternalScript(string origin, InternalScriptParameters parameters, XmlDatabaseExtensionHandler repository)
            : base(origin, repository.Library.ScriptInterpreter, 
            new StaticCodeProvider(ModifyCode(parameters.Code), parameters.ParametersShema), repository.AllScriptInterfaces)
        {
        }

        /// <summary>
        /// In a multiline code return must appear. Otherwiese it hasn't to
        /// </summary>
        private static string ModifyCode(string code)
        {
            // Code with no "return" anywhere is treated as one expression, so "width * 2" becomes
            // "return width * 2".
            if (!code.Contains("return"))
                code = "return " + code.Trim();
            return code;
        }


    }
}
