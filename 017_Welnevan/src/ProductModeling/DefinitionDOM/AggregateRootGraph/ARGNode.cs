/*
 * Represents one entity of a repository as a node that keeps mirrored edge sets: every edge added
 * to a node's outgoing set is also added to its end node's incoming set. Outgoing edges are
 * rebuilt lazily from the definition's child aggregate roots while IsDirty is set. Incoming edges
 * are never rebuilt here; they fill only as other nodes rebuild or call SetChildren. Renaming
 * builds a replacement node and swaps every edge in its neighbours.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph {
	public sealed class ARGNode : ARGElementBase, IEquatable<ARGNode> {
		public ARGRepository Repository { get; }
		public EntityId EntityId { get; }
		public bool IsMissing { get; internal set; }

		/// <summary>
		/// Yields null when the entity is absent or is not a ComplexComponentDefinition.
		/// </summary>
		internal ComplexComponentDefinition Definition => Repository.Repository.TryGetSingle(EntityId, null) as ComplexComponentDefinition;

		private readonly HashSet<ARGEdge> _edgesIn = new HashSet<ARGEdge>();
		public IEnumerable<ARGEdge> EdgesIn => _edgesIn;

		private readonly HashSet<ARGEdge> _edgesOut = new HashSet<ARGEdge>();
		/// <summary>
		/// Reading may trigger a rebuild, which changes other nodes' incoming sets.
		/// </summary>
		public IEnumerable<ARGEdge> EdgesOut {
			get {
				if (IsDirty)
					RebuildEdges();
				return _edgesOut;
			}
		}

		internal bool IsDirty { get; set; } = true;

		internal ARGNode(ARGRepository repository, EntityId entityId) : base(repository.Graph) {
			Repository = repository;
			EntityId = entityId;
		}

		/// <summary>
		/// A node's identity includes EntityId, so a renamed node is new and each adjacent edge
		/// must be recreated. The original node's sets are left unchanged.
		/// </summary>
		internal static ARGNode CreateRenamed(ARGNode originalNode, EntityId newID) {
			var newNode = new ARGNode(originalNode.Repository, newID) { IsDirty = originalNode.IsDirty };

			foreach (var edgeIn in originalNode._edgesIn) {
				var newStartNode = edgeIn.Start;
				var newEdge = new ARGEdge(newStartNode, newNode, edgeIn.Label);

				newNode._edgesIn.Add(newEdge);
				// Removal relies on edge equality. A neighbour without the mirrored edge means the
				// sets are inconsistent, so this throws.
				if (newStartNode._edgesOut.Remove(edgeIn))
					newStartNode._edgesOut.Add(newEdge);
				else
					throw new Exception($"Failed to update parent node of {newID}, after renaming it. Edge to parent: {edgeIn}");
			}
			foreach(var edgeOut in originalNode._edgesOut) {
				var newEndNode = edgeOut.End;
				var newEdge = new ARGEdge(newNode, newEndNode, edgeOut.Label);

				newNode._edgesOut.Add(newEdge);
				if (newEndNode._edgesIn.Remove(edgeOut))
					newEndNode._edgesIn.Add(newEdge);
				else
					throw new Exception($"Failed to update child node of {newID}, after renaming it. Edge to child: {edgeOut}");
			}

			return newNode;
		}

		public override bool Equals(object obj) => Equals(obj as ARGNode);

		public override int GetHashCode() => HashCodeUtil.Hash(EntityId, Repository);

		public bool Equals(ARGNode other) {
			return other != null &&
				   EntityId.Equals(other.EntityId) && // It is not enough to only compare using the stored ID, in case, an entity was automatically created in a different repository
				   Repository.Equals(other.Repository);
		}
		public override string ToString() => EntityId.ToString();

		public void Invalidate() {
			IsDirty = true;
		}

		internal void RebuildEdges() {
			// These early returns keep IsDirty set, so the rebuild is retried on every read of
			// EdgesOut.
			if (Repository.IsFlat)
				return;

			var definition = Definition;
			if (definition == null)
				return;

			// Select is lazy, so HandleToEdge runs inside SetChildren after the old edges have
			// been detached.
			var edges = ProxyTools.GetChildAggregateRoots(definition).Select(HandleToEdge);
			SetChildren(edges);
			IsDirty = false;
		}

		private ARGEdge HandleToEdge(ARGHandle childAggregateRoot) {
			var childNode = Graph.GetRepository(childAggregateRoot.Meta).GetNode(childAggregateRoot.Id);
			return new ARGEdge(this, childNode, childAggregateRoot.Reference.ToConciseString());
		}

		/// <summary>
		/// These return the live sets without a dirty check or rebuild.
		/// </summary>
		internal ICollection<ARGEdge> GetEdgesInInternal() => _edgesIn;
		internal ICollection<ARGEdge> GetEdgesOutInternal() => _edgesOut;

		internal void OnRemovedFromGraph() {
			// Unlinks this node from its neighbours but leaves its own sets as they are.
			foreach (var edgeOut in _edgesOut)
				edgeOut.End._edgesIn.Remove(edgeOut);
			foreach (var edgeIn in _edgesIn)
				edgeIn.Start._edgesOut.Remove(edgeIn);
		}

		internal void SetChildren(IEnumerable<ARGEdge> edgesToChildren) {
			// Old edges are detached from their ends first. This way children that are dropped
			// lose their incoming edge.
			foreach (var edgeOut in _edgesOut)
				edgeOut.End._edgesIn.Remove(edgeOut);
			_edgesOut.Clear();

			foreach (var edgeOut in edgesToChildren) {
				// Duplicate edges (same start, end and label) collapse in the HashSet.
				_edgesOut.Add(edgeOut);
				edgeOut.End._edgesIn.Add(edgeOut);
			}
		}
	}
}
