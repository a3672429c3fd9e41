using Welnevan.RubyScripting.Metadata;
using Welnevan.RubyScripting.Typing;
using System;

namespace Welnevan.RubyScripting.Attributes
{
    /// <summary>
    /// ExtendedScriptObjectAttribute can be hung on a class that extends a ScriptObject with additional functionality.
    /// </summary>
    public sealed class ExtendedScriptObjectAttribute : Attribute
    {
        /// <summary>
        /// Extra code attached to the extended script object.
        /// </summary>
        public string ExtensionCode { get; private set; }

        public ExtendedScriptObjectAttribute(string extensionCode)
        {
            this.ExtensionCode = extensionCode;
        }
    }
}
