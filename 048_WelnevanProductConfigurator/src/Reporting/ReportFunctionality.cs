/*
 * Attaches a report container to a product's functionality group and links it with the reports of
 * child products. A proxy row is placed each time a child product is added. When the group
 * completes, the container's script tables become tables, and each child's script tables fill
 * those proxies in the order ChildProducts lists the children.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ReportFunctionality : FunctionalityInstance, IReportFunctionality
    {
        public ReportContainer ReportContainer { get; private set; }

        public ReportFunctionality(ReportFunctionalityDefinition definition, FunctionalityGroupInstance group) : base(definition, group)
        {
            this.ReportContainer = new ReportContainer();
        }

        protected override void OnAddingChildProduct(string instanceName)
        {
            this.ReportContainer.PlaceProxyRow();
        }

        protected override void OnCompleted(FunctionalityUpdateContext updateContext)
        {
            this.ReportContainer.CreateTablesFromScriptTables();

            // The query is lazy and runs inside FillProxyRows. Children without reporting
            // functionality are skipped, and the cast expects every remaining child to use
            // ReportFunctionality.
            IEnumerable<IEnumerable<KeyValuePair<string, ScriptReportTable>>> scriptTables = from childProduct in this.Group.ChildProducts
                              where (childProduct.TryGetFunctionality(FunctionalityFlags.Reporting) != null)
                              select ((ReportFunctionality)childProduct.GetFunctionality(FunctionalityFlags.Reporting)).ReportContainer.ScriptTables;

            this.ReportContainer.FillProxyRows(scriptTables);
        }

        #region IReportFunctionality
        public void AddReportUrl(string id, string url)
        {
            this.ReportContainer.AddReportUrl(id, url);
        }

        public string GetReportUrl(string id)
        {
            return this.ReportContainer.GetReportUrl(id);
        }
        #endregion IReportFunctionality
    }
}
