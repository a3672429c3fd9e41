/*
 * Offers the reporting script interface to database scripts. Each call builds a fresh container
 * with a null update context, in the order the interface's constructor expects.
 */
using Welnevan.ProductConfigurator.Data;
using System;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ReportScriptInterfaceExtension : IDatabaseScriptInterfaceExtension
    {
        public Type ScriptInterface
        {
            get { return typeof(ProductReportScriptInterface); }
        }

        public object[] CreateScriptInterfaceParameters()
        {
            return new object[] { new ProxyReportFunctionality(), null };
        }
    }
}
