/*
 * Registers the drawing functionality with the script system. It exposes DrawingScriptInterface to
 * scripts, declares no user types and reads scripts from the ModelScript XML element.
 */
using Welnevan.ProductConfigurator.Reporting;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.Typing;
using System;
using System.Collections.Generic;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingFunctionalityManager : ScriptFunctionalityManagerBase, IFunctionalityManager
    {
        /// <summary>
        /// One shared array, which KnownScriptInterfaces returns as it is.
        /// </summary>
        private static readonly Type[] _scriptInterfaces = new[] { typeof(DrawingScriptInterface)};

        public override int ExecutionPriority { get { return 0; } }
        public override int LoadingPriority { get { return 1; } }
       
        /// <summary>
        /// Returns a fresh empty array on each read.
        /// </summary>
        public override IEnumerable<TypeDescriptor> KnownUserTypes { get { return new TypeDescriptor[0]; } }
        public override IEnumerable<Type> KnownScriptInterfaces { get { return _scriptInterfaces; } }
        public override FunctionalityFlags ManagedFunctionalityTypes { get { return FunctionalityFlags.DrawingFunctionality; } }
        
        protected override string ScriptXmlElementName { get { return "ModelScript"; } }

        /// <summary>
        /// Iterator: the single definition is created only when the sequence is enumerated, and a
        /// new one is created on each enumeration.
        /// </summary>
        public override IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions(ProductLibrary library)
        {
            yield return new DrawingFunctionalityDefinition();
        }
    }
}
