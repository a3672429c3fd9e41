/*
 * Checks the log text that the shared exception message map builds: a report exception gets the
 * fixed report wording around its own message, and a missing-method exception raised outside any
 * script keeps its type and member name.
 */
using Welnevan.ProductConfigurator.Assembling.ExceptionLogging;
using Welnevan.ProductConfigurator.Reporting;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorAssemblingTests
{
    public class ExceptionMessageMapTests
    {
        [Fact]
        public void AReportErrorIsLoggedWithItsOwnMessage()
        {
            var message = ExceptionMessageMap.Instance.GetMessage(new ReportException("no rows in table Sum"));

            // The match is exact, so the text must end with a space, an exclamation mark and the
            // platform's line break.
            Assert.Equal("Error generating report: no rows in table Sum !" + System.Environment.NewLine, message);
        }

        [Fact]
        public void AMissingMethodOutsideAScriptIsLoggedWithItsMessage()
        {
            var message = ExceptionMessageMap.Instance.GetMessage(new System.MissingMethodException("Widget", "Resize"));

            Assert.Contains("Widget.Resize", message);
        }
    }
}
