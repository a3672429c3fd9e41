/*
 * Exposes reporting calls to product scripts and routes each call to the report container of the
 * functionality it was built with.
 */
using System;
using System.Linq;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator.Reporting
{
    [ScriptInterface]
    public class ProductReportScriptInterface
    {
        private IReportFunctionality _functionality;

        /// <summary>
        /// The update context is not stored; only the functionality is used.
        /// </summary>
        public ProductReportScriptInterface(IReportFunctionality functionality, FunctionalityUpdateContext updateContext)
        {
            _functionality = functionality;
        }

        /// <summary>
        /// Gets or creates the named table. Column names count only on creation, so a later call
        /// with other names returns the existing table unchanged.
        /// </summary>
        [ScriptMethod]
        public ScriptReportTable getreporttable(Object id, params Object[] columnNames)
        {
            string stringId = id.TryGetString();
            var stringColumns = from e in columnNames select e.TryGetString();

            return _functionality.ReportContainer.GetScriptTable(stringId, stringColumns);
        }

        /// <summary>
        /// Registers a report id with an optional link; for an id already registered, the first
        /// link is kept.
        /// </summary>
        [ScriptMethod]
        public void reportdefinition(Object id, Object link = null)
        {
            _functionality.ReportContainer.AddReportUrl(id.TryGetString(), link.TryGetString());
        }
    }
}
