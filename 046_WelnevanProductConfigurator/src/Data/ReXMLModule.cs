/*
 * Wraps the Ruby REXML module (base arguments "REXML" and "rexml/document") and, on registration,
 * also prepares REXML::Document for creation.
 */
using Welnevan.RubyScripting;
using IronRuby.Runtime;

namespace Welnevan.ProductConfigurator.Data
{
    /// <summary>
    /// Wrapper for ruby ReXML module
    /// </summary>    
    public class ReXMLModule : LibraryModule
    {
        public ReXMLModule()
            : base("REXML", "rexml/document")
        {
        }

        protected override void Register(ScriptInterpreter scriptInterpreter)
        {
            base.Register(scriptInterpreter);
            // Runs after the base registration; REXML::Document is the class that xml() in
            // XmlDatabaselInterpretationInterface instantiates.
            scriptInterpreter.RubyOperations.InitFactory("REXML::Document", CallSiteKind.Invocation);
        }
    }
}
