/*
 * Typed document whose RootObject casts the base root object to T.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
	public class ManagedDocument<T> : ManagedDocument
	{
		public new T RootObject
		{
			get { return (T)base.RootObject; }
		}

		protected internal ManagedDocument()
		{
		}
	}
}
