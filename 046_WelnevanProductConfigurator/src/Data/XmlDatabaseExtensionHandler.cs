/*
 * Keeps the script interface types used by database scripts, always starting with
 * XmlDatabaselInterpretationInterface followed by each registered extension's interface in
 * registration order, and builds the constructor argument sets in that same order.
 */
using System.Linq;
using System.Collections.Generic;

namespace Welnevan.ProductConfigurator.Data
{
    /// <summary>
    /// This class is responsible for passing database element attrributes to custom script interfaces that can visit
    /// Database XML
    /// </summary>
    public class XmlDatabaseExtensionHandler
    {
        public ProductLibrary Library { get; private set; }
        internal System.Type[] AllScriptInterfaces { get; private set; }
        List<IDatabaseScriptInterfaceExtension> _scriptInterfaceExtensions = new List<IDatabaseScriptInterfaceExtension>();

        internal XmlDatabaseExtensionHandler(ProductLibrary library)
        {
            Library = library;
            AllScriptInterfaces = new[] { typeof(XmlDatabaselInterpretationInterface) };
        }

        public void RegisterScriptInterfaceExtension(IDatabaseScriptInterfaceExtension extension)
        {
            _scriptInterfaceExtensions.Add(extension);
            // The array is rebuilt rather than changed, so an array already handed out, as
            // InternalScript takes one in its constructor, keeps its earlier contents.
            AllScriptInterfaces = Enumerable.Repeat(typeof(XmlDatabaselInterpretationInterface), 1)
                .Concat(_scriptInterfaceExtensions.Select(ext => ext.ScriptInterface))
                .ToArray();
        }
        
        internal object[][] GetDbScriptParameters(string id, string xml, Dictionary<string, string> elementAttributes)
        {
            // The first set matches the XmlDatabaselInterpretationInterface constructor (handler,
            // id, xml, attributes); each extension then adds its own set, so entry i belongs to
            // AllScriptInterfaces[i].
            return Enumerable.Repeat(new object[] { this, id, xml, elementAttributes }, 1)
                .Concat(_scriptInterfaceExtensions.Select(ext => ext.CreateScriptInterfaceParameters()))
                .ToArray();
        }
    }
}
