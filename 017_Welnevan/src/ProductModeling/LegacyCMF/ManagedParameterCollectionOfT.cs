/*
 * Typed variant of the parameter collection; lookup by name returns the first match or null.
 */
using System.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
	[Managed]
	public class ManagedParameterCollection<T> : ManagedCollection<T> where T : GenericParameter
	{
		public T this[string name]
		{
			get { return this.FirstOrDefault(e => e.Name == name); }
		}

		public bool HasParameter(string name)
		{
			return this[name] != null;
		}
	}
}
