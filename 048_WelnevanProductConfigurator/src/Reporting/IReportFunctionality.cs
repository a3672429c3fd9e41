/*
 * Contract by which an implementer exposes its report container through a single read-only
 * property.
 */
namespace Welnevan.ProductConfigurator.Reporting
{
	public interface IReportFunctionality
	{
		ReportContainer ReportContainer { get; }
	}
}
