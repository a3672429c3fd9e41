using System;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Collections
{
	/// <summary>
	/// A struct wrapping a node and the square of its distance to a reference value. Used in k-nearest-point
	/// searches on a KD-tree.
	/// </summary>
	public struct KDTreeNodeDistance<TPosition, TData> : IComparable, IComparable<KDTreeNodeDistance<TPosition, TData>>, IEquatable<KDTreeNodeDistance<TPosition, TData>> where TPosition : IVector, new()
	{
		/// <summary>
		/// A default instance holds a null node and a distance of 0; the distance is a squared
		/// value, so comparing it with a plain radius needs that radius squared first.
		/// </summary>
		private KDTreeNode<TPosition, TData> node;
		private double distance;

		/// <summary>
		/// The node represented by the node-distance structure
		/// </summary>
		public KDTreeNode<TPosition, TData> Node
		{
			get
			{
				return node;
			}
		}

		/// <summary>
		/// The square of the distance of the current node from a reference point
		/// </summary>
		public double Distance
		{
			get
			{
				return distance;
			}
		}

		/// <summary>
		/// Creates a new instance of the KDTreeNodeDistance structure. Uses square of distance.
		/// </summary>
		/// <param name="node">The node represented by the structure.</param>
		/// <param name="distance">The square of the distance to a reference value of the node.</param>
		public KDTreeNodeDistance(KDTreeNode<TPosition, TData> node, double distance)
		{
			this.node = node;
			this.distance = distance;
		}

		/// <summary>
		/// Checks for equality with the given object.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>True if obj is equal to the current instance; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Null and boxed values of any other type return false here instead of throwing.
			if (obj is KDTreeNodeDistance<TPosition, TData>)
				return this == (KDTreeNodeDistance<TPosition, TData>)obj;
			else
				return false;
		}

		/// <summary>
		/// Returns a hash code for the instance.
		/// </summary>
		/// <returns>A 4-byte signed integer hash code.</returns>
		public override int GetHashCode()
		{
			// Combines both fields with the 17/23 multipliers, so instances equal under == give
			// equal hash codes.
			return (17 * 23 + node.GetHashCode()) * 23 + distance.GetHashCode();
		}

		/// <summary>
		/// Checks for equality between the current KDTreeNodeDistance object and another.
		/// </summary>
		/// <param name="a">KDTreeNodeDistance object for comparison.</param>
		/// <param name="b">KDTreeNodeDistance object for comparison.</param>
		/// <returns>True if objects are equal; otherwise false.</returns>
		public static bool operator ==(KDTreeNodeDistance<TPosition, TData> a, KDTreeNodeDistance<TPosition, TData> b)
		{
			// Equality needs the same node and the same distance, while ordering looks at the
			// distance alone, so two unequal instances can still compare as 0.
			return a.node == b.node && a.distance == b.distance;
		}

		/// <summary>
		/// Checks for inequality between the current KDTreeNodeDistance object and another.
		/// </summary>
		/// <param name="a">KDTreeNodeDistance object for comparison.</param>
		/// <param name="b">KDTreeNodeDistance object for comparison.</param>
		/// <returns>True if objects are unequal; otherwise false.</returns>
		public static bool operator !=(KDTreeNodeDistance<TPosition, TData> a, KDTreeNodeDistance<TPosition, TData> b)
		{
			return a.node != b.node || a.distance != b.distance;
		}

		/// <summary>
		/// Compares KDTreeNodeDistance object distances.
		/// </summary>
		/// <param name="a">KDTreeNodeDistance object for comparison.</param>
		/// <param name="b">KDTreeNodeDistance object for comparison.</param>
		/// <returns>True if a has smaller square of distance than b; otherwise false.</returns>
		public static bool operator <(KDTreeNodeDistance<TPosition, TData> a, KDTreeNodeDistance<TPosition, TData> b)
		{
			// Only < and > are defined; both are false when either distance is NaN.
			return a.distance < b.distance;
		}

		/// <summary>
		/// Compares KDTreeNodeDistance object distances.
		/// </summary>
		/// <param name="a">KDTreeNodeDistance object for comparison.</param>
		/// <param name="b">KDTreeNodeDistance object for comparison.</param>
		/// <returns>True if a has bigger square of distance than b; otherwise false.</returns>
		public static bool operator >(KDTreeNodeDistance<TPosition, TData> a, KDTreeNodeDistance<TPosition, TData> b)
		{
			return a.distance > b.distance;
		}

		/// <summary>
		/// Checks for equality with the implicit interface.
		/// </summary>
		/// <param name="other">The other instance.</param>
		/// <returns>True if both instances are equal; otherwise false.</returns>
		public bool Equals(KDTreeNodeDistance<TPosition, TData> other)
		{
			// Same rule as the == operator, with the fields checked in the other order.
			return distance == other.distance && node == other.node;
		}

		/// <summary>
		/// Compares to another struct instance and checks for the smaller distance to a reference value.
		/// </summary>
		/// <param name="other">The instance to compare to.</param>
		/// <returns>
		/// -1 if the calling instance's square of distance is less than the <paramref name="other"/> instance's square of distance; <br/>
		///  0 if both instances have an equal square of distance; <br/>
		/// +1 if the parameter instance's square of distance is larger than the calling instance's square of distance.
		/// </returns>
		public int CompareTo(KDTreeNodeDistance<TPosition, TData> other)
		{
			// double.CompareTo sorts NaN before every number and treats two NaNs as equal, unlike
			// the < and > operators.
			return distance.CompareTo(other.distance);
		}

		/// <summary>
		/// Compares to another struct instance and checks for the smaller distance to a reference value.
		/// </summary>
		/// <param name="obj">The instance to compare to.</param>
		/// <returns>
		/// -1 if the calling instance's square of distance is less than the <paramref name="obj"/> instance's square of distance; <br/>
		///  0 if both instances have an equal square of distance; <br/>
		/// +1 if the parameter instance's square of distance is larger than the calling instance's square of distance.
		/// </returns>
		public int CompareTo(object obj)
		{
			// The argument is unboxed directly, so a null argument throws NullReferenceException
			// and another type throws InvalidCastException.
			return distance.CompareTo(((KDTreeNodeDistance<TPosition, TData>)obj).distance);
		}
	}
}
