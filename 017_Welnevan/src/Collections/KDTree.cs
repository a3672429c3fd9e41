/*
 * Declares a traversal method type that takes a KD tree and returns an enumerator over its nodes;
 * positions must be IVector with a parameterless constructor.
 */
namespace Welnevan.Collections
{
	using System.Collections;
	using System.Collections.Generic;

	using Welnevan.Math.Geometry;
	using Welnevan.Math.LinearAlgebra;

	public delegate IEnumerator<KDTreeNode<TPosition, T>> KDTreeTraversalMethod<T, TPosition>(KDTree<TPosition, T> tree) where TPosition : IVector, new();
}
