/*
 * Script interface handed to database record scripts. It exposes the record id, its root element
 * attributes and its XML, either as a REXML document or as a System.Xml XmlDocument; both are
 * parsed only on first request and cached in the interpreter's object cache under the XML text.
 * execute runs further Ruby code against the execution context captured at construction, reusing
 * compiled scripts from the same cache.
 */
using System.Collections.Generic;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using System;
using System.Xml;
using System.Linq;

namespace Welnevan.ProductConfigurator.Data
{
    [ScriptInterface]
    public class XmlDatabaselInterpretationInterface
    {

        ScriptInterpreter _scriptInterpreter;
        object _xml;
        XmlDocument _xmlNode;
        ExecutionContext _executionContext;
        string _id;
        string _xmlStr;
        RootAttributes _rootAttributes;
        XmlDatabaseExtensionHandler _extensionHandler;

        public XmlDatabaselInterpretationInterface(XmlDatabaseExtensionHandler extensionHandler, string id, string dataXml, IDictionary<string, string> rootElementAttributes)
        {
            _extensionHandler = extensionHandler;
            _scriptInterpreter = extensionHandler.Library.ScriptInterpreter;
            _id = id;
            _rootAttributes = new RootAttributes(rootElementAttributes);
            _xmlStr = dataXml;
            // Captured here, so execute uses the context that was current when this interface was
            // created, not when it is called.
            _executionContext = ExecutionContext.Current;
        }

        IObjectCache Cache { get { return _scriptInterpreter.ObjectCache; } }

        [ScriptMethod]
        public RootAttributes root_attributes()
        {
            return _rootAttributes;
        }

        [ScriptMethod]
        public string id()
        {
            return _id;
        }

        [ScriptMethod]
        public object xml()
        {
            // Parsed at most once per instance; when there is no XML text the method returns null.
            if (_xml == null && _xmlStr != null)
            {
                // Records with identical XML text share one parsed document through the cache.
                var doc = Cache.GetObject<RexmlDocumentWrapper>(_xmlStr);
                if (doc == null)
                {
                    doc = new RexmlDocumentWrapper(_scriptInterpreter.RubyOperations.CreateInstance("REXML::Document", _xmlStr));
                    Cache.StoreObject(doc, _xmlStr);
                }
                _xml = doc.Document;
            }
            return _xml;
        }

        [ScriptMethod]
        public object xmlnode()
        {
            if (_xmlNode == null && _xmlStr != null)
            {
                // Uses the same cache key as xml(), but requested as an XmlDocument.
                _xmlNode = Cache.GetObject<XmlDocument>(_xmlStr);
                if (_xmlNode == null)
                {
                    _xmlNode = new XmlDocument();
                    _xmlNode.LoadXml(_xmlStr);
                    Cache.StoreObject(_xmlNode, _xmlStr);
                }
            }

            return _xmlNode;
        }

        [ScriptMethod]
        public object execute(string code)
        {
            var codeProvider = new StaticCodeProvider(code, _executionContext.ParameterDefinitions);
            var script = GetScript(code, _executionContext.ParameterDefinitions);           
            // For multi-line code every exception propagates to the caller.
            if(code.Contains('\n'))
                return script.Execute(_executionContext);
            else
            {
                try
                {
                    return script.Execute(_executionContext);
                }
                catch (MemberAccessInScriptException)
                {
                    // For single-line code, a MemberAccessInScriptException makes the code text
                    // itself the result instead of an error.
                    return code;
                }
            }
        }

        /// <returns>a newly created script or a cached one</returns>
        InternalScript GetScript(string code, RubyScripting.ParameterManagement.ParameterDefinitionCollection parametersDefinitions)
        {
            var scriptParameters = new InternalScriptParameters(code, parametersDefinitions);
            // Keyed by code plus parameter definitions, so any record running the same code under
            // the same schema reuses one script.
            var script = Cache.GetObject<InternalScript>(scriptParameters);
            if (script == null)
            {
                // The origin is the id of the record that first built the script; later cache hits
                // keep that origin.
                script = new InternalScript(_id, scriptParameters, _extensionHandler);
                _scriptInterpreter.ObjectCache.StoreObject(script, scriptParameters);
            }
            return script;
        }

       
    }
}
