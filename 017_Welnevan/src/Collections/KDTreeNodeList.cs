using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Collections
{
	/// <summary>
	/// A list of KDTreeNodeDistance objects. A type-safe resizing array, storing nodes and their square of distance to a reference value.
	/// </summary>
	public class KDTreeNodeList<TPosition, TData> : List<KDTreeNodeDistance<TPosition, TData>> where TPosition : IVector, new()
	{
		/// <summary>
		/// Creates a new instance of the list.
		/// </summary>
		public KDTreeNodeList() : base() { }

		/// <summary>
		/// Creates a new instance of the list with a defined capacity.
		/// </summary>
		/// <param name="capacity">The capacity to create the list with.</param>
		public KDTreeNodeList(int capacity) : base(capacity) { }
	}
}
