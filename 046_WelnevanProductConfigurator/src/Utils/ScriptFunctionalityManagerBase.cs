/*
 * Gives managers whose functionality is stored as script text a default implementation of
 * IFunctionalityManager. Subclasses supply the user types, the script interfaces, the managed
 * flags, the definitions and the name of the XML element that holds the script. Loading selects
 * that element from the product XML, saving writes the builder's code into it as CDATA, and the
 * builder is a ScriptFunctionalityBuilder. By default both priorities are zero, Register does
 * nothing and no functionality settings are created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.Utils
{
    public abstract class ScriptFunctionalityManagerBase:
           IFunctionalityManager
    {        
        public abstract IEnumerable<TypeDescriptor> KnownUserTypes { get; }
        /// <summary>
        /// The order matters, because ScriptFunctionalityBuilder pairs these interfaces by position
        /// with the group's functionality types.
        /// </summary>
        public abstract IEnumerable<System.Type> KnownScriptInterfaces { get; }
        public abstract FunctionalityFlags ManagedFunctionalityTypes { get; }        
        public abstract IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions (ProductLibrary library);

        protected ScriptFunctionalityManagerBase()
        {
            
        }
        
        public virtual int ExecutionPriority { get { return 0; } }
        public virtual int LoadingPriority { get { return 0; } }
        protected abstract string ScriptXmlElementName { get; }

        public virtual XElement TrySelectFGSElement(XElement productXml)
        {
            // Returns the first child element with that name, or null when the product has no
            // script of this kind, in which case no group is created.
            return productXml.Element (ScriptXmlElementName); 
        }

         public virtual void Register(ProductLibrary library)
        {

        }

        public virtual IFunctionalityBuilder CreateFunctionalityBuilder(ProductLibrary library, object source )
        {
            // A null or non-string source gives an empty script, which also counts as defining no
            // child products.
            var cSharpSourceCode = source as string ?? "";
            return new ScriptFunctionalityBuilder(library.ScriptInterpreter, cSharpSourceCode, KnownScriptInterfaces.ToArray());
        }

        public virtual void SerializeFGS (FunctionalityDefinitionGroup fgs, XElement productElement)
        {                 
            // The cast throws InvalidCastException if a subclass's groups use another builder
            // type, so such a subclass must override this method too.
            var scriptBuilder = (ScriptFunctionalityBuilder) fgs.FunctionalityBuilder;            
            var xScript = new XElement (ScriptXmlElementName, new XCData (scriptBuilder.ScriptCode));
            productElement.Add (xScript);            
        }

        public virtual FunctionalitySettings TryLoadFunctionalitySettings(ProductLibrary library, FunctionalityFlags functionalityType, FunctionalitySettings baseSettings, XContainer parentXml)
        {
            return null;
        }

        public virtual FunctionalitySettings TryCreateDefaultFunctionalitySettings(ProductLibrary library, FunctionalityFlags functionalityType, FunctionalitySettings baseSettings)
        {
            return null;
        }
    }
}
