using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.Collections
{
	/// <summary>
	/// A collection capable of providing the correspondence between multiple types objects.
	/// </summary>
	public class Many2ManyMapping<T1, T2>
	{
		/// <summary>
		/// All three structures are filled together by AddAssociation and nothing ever removes from
		/// them.
		/// </summary>
		private readonly List<Tuple<T2, T1>> _associations = new List<Tuple<T2, T1>>();
		private readonly Dictionary<T1, List<T2>> _forwardMap = new Dictionary<T1, List<T2>>();
		private readonly Dictionary<T2, List<T1>> _backwardMap = new Dictionary<T2, List<T1>>();

		/// <summary>
		/// A list of object pairs in which an object from the second set is in relation to one or more of the first set.
		/// </summary>
		public IEnumerable<Tuple<T2, T1>> Associations
		{
			// Returns the internal list itself, not a copy; pairs are stored second-set object
			// first.
			get { return _associations; }
		}

		/// <summary>
		/// Gets a collection of objects from the first set that are in relation to one or more instances from the second set.
		/// </summary>
		public IEnumerable<T1> ForwardKeys
		{
			get { return _forwardMap.Keys; }
		}

		/// <summary>
		/// Gets a collection of objects from the second set that are in relation to one or more instances from the first set.
		/// </summary>
		public IEnumerable<T2> BackKeys
		{
			get { return _backwardMap.Keys; }
		}

		/// <summary>
		/// Adds a mapping between an object of first and an object of second set.
		/// </summary>
		/// <param name="a">The first object to be mapped.</param>
		/// <param name="b">The second object to be mapped.</param>
		public void AddAssociation(T1 a, T2 b)
		{
			List<T2> bs;
			// Dictionary lookups throw ArgumentNullException for a null key in either set.
			if (!_forwardMap.TryGetValue(a, out bs))
			{
				bs = new List<T2>();
				_forwardMap[a] = bs;
			}
			// Duplicates are not filtered: adding the same pair twice stores it twice in both
			// lists and in Associations, and lookups then return it twice.
			bs.Add(b);

			List<T1> a1;
			if (!_backwardMap.TryGetValue(b, out a1))
			{
				a1 = new List<T1>();
				_backwardMap[b] = a1;
			}
			a1.Add(a);

			_associations.Add(new Tuple<T2, T1>(b, a));
		}

		/// <summary>
		/// Provides the first set's object indexer.
		/// </summary>
		/// <param name="a">The element from the first set to get the mapped objects for.</param>
		/// <returns>All objects from the second set mapped to the given object from the first set.</returns>
		public IEnumerable<T2> this[T1 a]
		{
			// When T1 and T2 are the same type the two indexers have the same signature, so calls
			// to them cannot be resolved.
			get { return GetMappedObjects(a); }
		}

		/// <summary>
		/// Provides the second set's object indexer.
		/// </summary>
		/// <param name="b">The element from the second set to get the mapped objects for.</param>
		/// <returns>All objects from the first set mapped to the given object from the second set.</returns>
		public IEnumerable<T1> this[T2 b]
		{
			get { return GetMappedObjects(b); }
		}

		/// <summary>
		/// Queries the mapping for objects mapped to the given object from the first set.
		/// </summary>
		/// <param name="a">The object from the first set the method seeks to map to other objects.</param>
		/// <returns>The objects mapped to this object from the first set.</returns>
		public IEnumerable<T2> GetMappedObjects(T1 a)
		{
			List<T2> bs;
			if (_forwardMap.TryGetValue(a, out bs))
				return bs.ToArray();
			else
				return Enumerable.Empty<T2>();
		}

		/// <summary>
		/// Queries the mapping for objects mapped to the given object from the second set.
		/// </summary>
		/// <param name="b">The object from the second set the method seeks to map to other objects.</param>
		/// <returns>The objects mapped to this object from the second set.</returns>
		public IEnumerable<T1> GetMappedObjects(T2 b)
		{
			List<T1> a;
			if (_backwardMap.TryGetValue(b, out a))
				return a.ToArray();
			else
				return Enumerable.Empty<T1>();
		}
	}
}
