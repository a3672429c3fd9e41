using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductConfigurator.Reporting;
using Welnevan.ProductConfigurator.VisualModel;

namespace Welnevan.ProductConfigurator.Assembling
{
    /// <summary>
    /// The modeling manager whose model scripts also fill the product's report: the report script
    /// interface is offered beside the modeling ones, and every product gets a report.
    /// </summary>
    public class ReportingScriptedModelingManager : BasicScriptedModelingManager
    {
        public override IEnumerable<Type> KnownScriptInterfaces
        {
            get { return base.KnownScriptInterfaces.Concat(new[] { typeof(ProductReportScriptInterface) }); }
        }

        public override FunctionalityFlags ManagedFunctionalityTypes
        {
            get { return base.ManagedFunctionalityTypes | FunctionalityFlags.Reporting; }
        }

        public override IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions(ProductLibrary library)
        {
            return base.CreateFunctionalityDefinitions(library).Concat(new[] { new ReportFunctionalityDefinition() });
        }
    }
}
