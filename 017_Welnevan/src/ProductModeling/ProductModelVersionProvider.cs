/*
 * Model version types: a provider that always reports version 0.0, and a holder for a library's
 * version.
 */
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling
{
	public class DummyProductModelVersionProvider : IProductModelVersionProvider
	{
		public ProductModelVersion GetProductModelVersion() => new ProductModelVersion(0, 0);
	}

	public class LibraryInfo
	{
		public ProductModelVersion ProductModelVersion { get; set; }
	}
}
