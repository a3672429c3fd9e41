/*
 * Records a repository's type name and creation time. Restore always throws NotSupportedException,
 * so the proxy cannot be turned back into a repository.
 */
using Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph;

using System;

namespace Welnevan.Serialization.Proxies
{
	public class FlatARGRepositoryProxy
	{
		public string RepositoryTypeName { get; set; }

		public DateTime Timestamp { get; set; }

		public static FlatARGRepositoryProxy FromRepository(ARGRepository repository)
		{
			return new FlatARGRepositoryProxy
			{
				RepositoryTypeName = repository.Repository.Type.Name,
				Timestamp = DateTime.Now
			};
		}

		public void Restore(ARGRepository repository)
		{
			throw new NotSupportedException("Flat repositories cannot be restored from cache");
		}

		public override string ToString()
		{
			return Timestamp.ToString(System.Globalization.CultureInfo.CurrentCulture);
		}
	}
}
