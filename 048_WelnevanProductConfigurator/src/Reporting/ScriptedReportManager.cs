/*
 * Registers reporting with the functionality framework. It manages the Reporting flag and supplies
 * one ReportFunctionalityDefinition per library. It offers ProductReportScriptInterface as its
 * only script interface and declares no user types. Scripts for it are read from ModelScript
 * elements.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ScriptedReportManager : ScriptFunctionalityManagerBase, IFunctionalityManager
    {
        private Type[] _scriptInterfaces = new Type[] { typeof(ProductReportScriptInterface) };

        /// <summary>
        /// Both priorities are 2; where that places reporting depends on the values the other
        /// managers return.
        /// </summary>
        public override int ExecutionPriority
        {
            get { return 2; }
        }

        public override int LoadingPriority
        {
            get { return 2; }
        }

        public override System.Collections.Generic.IEnumerable<TypeDescriptor> KnownUserTypes
        {
            get
            {
                return new TypeDescriptor[0];
            }
        }

        public override System.Collections.Generic.IEnumerable<Type> KnownScriptInterfaces
        {
            get { return _scriptInterfaces; }
        }

        public override FunctionalityFlags ManagedFunctionalityTypes
        {
            get { return FunctionalityFlags.Reporting; }
        }

        public override IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions(ProductLibrary library)
        {
            yield return new ReportFunctionalityDefinition();
        }

        protected override string ScriptXmlElementName
        {
            get { return "ModelScript"; }
        }
    }
}
