/*
 * Mapping context for deserializing key-value trees of TNode: it reads primitives, composites,
 * untyped primitives and blobs by key, tests for keys, finds and enumerates child nodes, and reads
 * a node's own key and simple class name.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ModelMapping.Data
{
	/// <summary>
	/// TDerivedContext is the implementing context itself, held by the recursive constraint.
	/// </summary>
	public interface IKeyValueDeserializerContext<in TDerivedContext, TNode> : IMappingContext<TDerivedContext>, __IMappingContext
		where TDerivedContext : IKeyValueDeserializerContext<TDerivedContext, TNode>
		where TNode : class
	{
		T LookupPrimitive<T>(TNode node, string key);

		T LookupComposite<T>(TNode node, string key);

		object LookupPrimitiveTypeless(Type type, TNode node, string key);

		bool ContainsKey(TNode node, string key);

		TNode TryFindChild(TNode parent, string key);

		string GetOwnKey(TNode node);

		/// <summary>
		/// key defaults to null.
		/// </summary>
		T LookupBlob<T>(TNode source, string key = null);

		IEnumerable<TNode> EnumerateComplexChildren(TNode parent);

		string GetSimpleClassNameFrom(TNode node);
	}
}
