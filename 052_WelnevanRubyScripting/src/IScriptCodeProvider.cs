/*
 * Supplies a script's source text and its parameter definitions, with a Changed event that
 * consumers can subscribe to.
 */
using Welnevan.RubyScripting.ParameterManagement;
using System;

namespace Welnevan.RubyScripting
{
    public interface IScriptCodeProvider
    {
        string ScriptCode { get; }
        ParameterDefinitionCollection ParameterDefinitionCollection { get; }

        event Action Changed;
    }
}
