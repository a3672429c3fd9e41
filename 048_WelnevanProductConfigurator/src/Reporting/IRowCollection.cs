/*
 * Contract for a sequence of rows that can also export itself as XML through the inherited GetXml.
 */
using System.Collections.Generic;

namespace Welnevan.ProductConfigurator.Reporting
{
	public interface IRowCollection : IXmlExportable
	{
		IEnumerable<Row> Rows { get; }
	}
}
