/*
 * Supplies script code and optional parameter definitions that are fixed at construction; nothing
 * in this class raises Changed.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.RubyScripting {
    public class StaticCodeProvider : IScriptCodeProvider {
        public event Action Changed;
        public string ScriptCode { get; private set; }
        public ParameterDefinitionCollection ParameterDefinitionCollection { get; private set; }
        /// <summary>
        /// When parameterDefinitions is omitted, ParameterDefinitionCollection stays null.
        /// </summary>
        public StaticCodeProvider(string code, ParameterDefinitionCollection parameterDefinitions = null) {
            ScriptCode = code;
            ParameterDefinitionCollection = parameterDefinitions;
        }
    }
}
