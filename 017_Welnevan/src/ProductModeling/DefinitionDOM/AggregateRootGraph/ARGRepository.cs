/*
 * Keeps the graph nodes of one product-component repository in a dictionary keyed by entity id.
 * The constructor rejects any repository that has no product-component class meta. RebuildNodes
 * makes one node per id the repository reports, and RebuildEdges then asks each node to rebuild
 * its edges. GetNode creates nodes on demand. Equality and hashing use only the repository's Type,
 * the same key the graph uses for its repositories.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
	/// <remarks>
	/// Instances of this class are mutable.
	/// </remarks>
	public sealed class ARGRepository : ARGElementBase, IEquatable<ARGRepository>
	{
		private readonly Dictionary<EntityId, ARGNode> _nodes = new Dictionary<EntityId, ARGNode>(32);

		internal ARGRepository(AggregateRootGraph graph, IAnyRepository repository) : base(graph)
		{
			Repository = repository;
			Meta = Repository.TryGetProductComponentClassMeta();
			if (Meta == null)
				throw new ArgumentException("The specified repository is not a product component repository: " + repository, nameof(repository));
		}

		public int Count => _nodes.Count;
		public IEnumerable<ARGNode> Nodes => _nodes.Values;
		public IAnyRepository Repository { get; }
		public ProductComponentClassMeta Meta { get; }

		/// <summary>
		/// When true, RebuildEdges does nothing, because the meta declares that these roots
		/// reference no other aggregate roots.
		/// </summary>
		public bool IsFlat => Meta.IsGuaranteedNotToReferOtherAggregateRoots;

		public bool Equals(ARGRepository other)
		{
			return Repository.Type == other.Repository.Type;
		}

		public override bool Equals(object obj)
		{
			var argRepo = obj as ARGRepository;
			return argRepo != null && Equals(argRepo);
		}

		public override int GetHashCode()
		{
			return Repository.Type.GetHashCode();
		}

		public override string ToString()
		{
			// Count here is the repository's entity count, not the node count, so the two can
			// differ when missing nodes exist.
			return $"Repo<{Repository.Type.Name}>, Count = {Repository.Count}";
		}

		internal void RebuildNodes()
		{
			_nodes.Clear();
			foreach (var id in Repository.GetAllIds())
				CreateAndAddNode(id);
		}

		internal void RebuildEdges()
		{
			if (IsFlat)
				return;
			using (new Measure("Building " + Repository.ActualRepository))
			{
				// A copy of the values is iterated, so nodes added to _nodes while edges are
				// rebuilt do not break the enumeration.
				foreach (var node in new List<ARGNode>(_nodes.Values))
					node.RebuildEdges();
			}
		}

		public bool ContainsNode(EntityId id)
		{
			return _nodes.ContainsKey(id);
		}

		internal bool TryGetNode(EntityId id, out ARGNode node)
		{
			return _nodes.TryGetValue(id, out node);
		}

		public ARGNode GetNode(EntityId id)
		{
			ARGNode node;
			if (_nodes.TryGetValue(id, out node))
				return node;

			// The node is added before its edges are built. If the repository lacks the entity,
			// the node is flagged missing instead of having edges.
			node = CreateAndAddNode(id);
			if (Repository.ContainsEntityWithId(id))
				node.RebuildEdges();
			else
				node.IsMissing = true;
			return node;
		}

		internal ARGNode CreateAndAddNode(EntityId id)
		{
			var node = new ARGNode(this, id);
			_nodes.Add(id, node);
			return node;
		}

		/// <summary>
		/// Checks for the old id before testing equality, so renaming an absent id throws even when
		/// both ids are equal. On a real rename the stored node is replaced by a new object under
		/// newID.
		/// </summary>
		internal void RenameNode(EntityId oldID, EntityId newID)
		{
			if (!_nodes.ContainsKey(oldID))
				throw new InvalidOperationException("Trying to rename a node that was not in the graph: " + oldID);
			if (oldID.Equals(newID))
				return;
			var node = _nodes[oldID];
			_nodes.Remove(oldID);
			var newNode = ARGNode.CreateRenamed(node, newID);
			_nodes.Add(newID, newNode);
		}

		internal void RemoveNode(EntityId deletedID)
		{
			// Throws for an unknown id. OnRemovedFromGraph runs only after the dictionary entry
			// has been removed.
			if (!_nodes.ContainsKey(deletedID))
				throw new InvalidOperationException("Trying to remove a node that was not in the graph: " + deletedID);
			var node = _nodes[deletedID];
			if (_nodes.Remove(deletedID))
				node.OnRemovedFromGraph();
		}
	}
}
