/*
 * Functionality manager for GUI scripts. It names GuiScript as its script XML element and exposes
 * the GUI script interface and the value list type. It reports GUI functionality with execution
 * priority 0 and loading priority 1, and contributes one ProductGuiDefinition to a product
 * library.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting;

namespace Welnevan.ProductConfigurator.GUI
{
    public class ScriptedGuiManager : ScriptFunctionalityManagerBase, IFunctionalityManager
    {
        /// <summary>
        /// Shared single-entry array returned by KnownScriptInterfaces.
        /// </summary>
        private static readonly Type[] _scriptInterfaces = new Type[] { typeof(GuiScriptInterface) };

        protected override String ScriptXmlElementName { get { return "GuiScript"; } }

        public override IEnumerable<Type> KnownScriptInterfaces
        {
            get { return _scriptInterfaces; }
        }

        public override FunctionalityFlags ManagedFunctionalityTypes
        {
            get { return FunctionalityFlags.GuiFunctionality; }
        }

        public override int ExecutionPriority
        {
            get { return 0; }
        }

        public override int LoadingPriority
        {
            get { return 1; }
        }

        /// <summary>
        /// Yields only the shared value list type instance.
        /// </summary>
        public override IEnumerable<TypeDescriptor> KnownUserTypes
        {
            get
            {
                yield return ValueListType.Instance;
            }
        }
        /// <summary>
        /// Yields a single new ProductGuiDefinition each time it is enumerated.
        /// </summary>
        public override IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions(ProductLibrary library)
        {
            yield return new ProductGuiDefinition();
        }
    }
}
