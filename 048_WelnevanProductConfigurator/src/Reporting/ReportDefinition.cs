/*
 * Base for report kinds that build their report into a memory stream.
 */
using System.IO;

namespace Welnevan.ProductConfigurator.Reporting
{
    public abstract class ReportDefinition
    {
        public abstract MemoryStream CreateReport();

        public string Id { get; private set; }
    }
}
