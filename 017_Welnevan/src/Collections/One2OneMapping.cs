using System.Collections.Generic;

namespace Welnevan.Collections
{
	/// <summary>
	/// A collection capable of providing the correspondence between two types of objects.
	/// </summary>
	public class One2OneMapping<T1, T2>
	{
		private Dictionary<T1, T2> _forwardMap = new Dictionary<T1, T2>();
		private Dictionary<T2, T1> _backwardMap = new Dictionary<T2, T1>();

		/// <summary>
		/// Allows enumerating all objects mapped from the first set.
		/// </summary>
		public IEnumerable<KeyValuePair<T1, T2>> ForwardPairs
		{
			// Exposes the live dictionary, so enumerating it while Add runs fails as dictionary
			// enumeration does.
			get { return _forwardMap; }
		}

		/// <summary>
		/// Allows enumerating all objects mapped from the second set.
		/// </summary>
		public IEnumerable<KeyValuePair<T2, T1>> BackwardPairs
		{
			get { return _backwardMap; }
		}

		/// <summary>
		/// Gets the amount of objects mapped from the first set.
		/// </summary>
		public int Count
		{
			// Counts entries in the first set's map only.
			get { return _forwardMap.Count; }
		}

		/// <summary>
		/// Adds a mapping both from the first to the second set and vice versa.
		/// </summary>
		/// <param name="a">The first object to be mapped.</param>
		/// <param name="b">The second object to be mapped.</param>
		public void Add(T1 a, T2 b)
		{
			// Assignment replaces any earlier value for the same key in each map; the entry keyed
			// by the previously paired object stays as it was.
			_forwardMap[a] = b;
			_backwardMap[b] = a;
		}

		/// <summary>
		/// Provides the first set's object indexer.
		/// </summary>
		/// <param name="a">The element from the first set to get the mapped object for.</param>
		/// <returns>The object from the second set mapped to the given object from the first set.</returns>
		public T2 this[T1 a]
		{
			get
			{
				T2 b;
				// A missing key returns default(T2), which looks the same as a stored default
				// value; use Contains to tell them apart.
				_forwardMap.TryGetValue(a, out b);
				return b;
			}
		}

		/// <summary>
		/// Provides the second set's object indexer.
		/// </summary>
		/// <param name="b">The element from the second set to get the mapped object for.</param>
		/// <returns>The object from the first set mapped to the given object from the second set.</returns>
		public T1 this[T2 b]
		{
			get
			{
				T1 a;
				// A missing key returns default(T1); use Contains to tell that apart from a stored
				// default.
				_backwardMap.TryGetValue(b, out a);
				return a;
			}
		}

		/// <summary>
		/// Checks whether an object of the first set is mapped.
		/// </summary>
		/// <param name="a">The object from the first set to be checked for mapping.</param>
		/// <returns>True if the object is mapped; otherwise false.</returns>
		public bool Contains(T1 a)
		{
			return _forwardMap.ContainsKey(a);
		}

		/// <summary>
		/// Checks whether an object of the second set is mapped.
		/// </summary>
		/// <param name="b">The object from the second set to be checked for mapping.</param>
		/// <returns>True if the object is mapped; otherwise false.</returns>
		public bool Contains(T2 b)
		{
			return _backwardMap.ContainsKey(b);
		}
	}
}
