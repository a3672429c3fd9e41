/*
 * A parameter collection with lookup by name, which scans in order and returns the first match or
 * null.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
	[Managed]
	public class ManagedParameterCollection : ManagedCollection<GenericParameter>
	{
		public GenericParameter this[string name]
		{
			get
			{
				foreach (var p in this)
				{
					if (p.Name == name)
						return p;
				}
				return null;
			}
		}

		public bool HasParameter(string name)
		{
			return this[name] != null;
		}
	}
}
