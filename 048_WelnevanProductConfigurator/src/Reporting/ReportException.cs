/*
 * Report error whose message becomes, for example, "Error generating report: product is not
 * created yet !".
 */
using System;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ReportException:Exception
    {
        public ReportException(string message) : base(String.Format("Error generating report: {0} !", message)) { }
    }
}
