/*
 * Provides IReportFunctionality with its own fresh report container and no product group behind
 * it.
 */
namespace Welnevan.ProductConfigurator.Reporting
{
    public class ProxyReportFunctionality : IReportFunctionality
    {
        public ReportContainer ReportContainer { get; private set; }

        public ProxyReportFunctionality()
        {
            this.ReportContainer = new ReportContainer();
        }
    }
}
