using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.SafeOperations;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
	/// <summary>
	/// A helper class that builds a graph of aggregate roots and the <see cref="IReferenceBetweenAggregateRoots"/> between them.
	/// Create an instance of this class, call <see cref="Init"/> with the repositories and
	/// call <see cref="Rebuild()"/> when you want to load or change the graph.
	/// </summary>
	/// <remarks>
	/// Note we apply a trick: instead of having a special class to represent a missing target, 
	/// we instantiate missing targets in the graph as regular <see cref="ARGNode"/> objects but 
	/// indicate they are missing with an appropriate flag.
	/// This makes them processed right away when you iterate over all nodes.
	/// </remarks>
	public sealed class AggregateRootGraph
	{
		public int Count => _repositories.Count;
		public IEnumerable<ARGRepository> Repositories => _repositories.Values;

		/// <summary>
		/// Clears any previous repositories first, so calling Init again replaces the graph's
		/// repository set rather than adding to it.
		/// </summary>
		public void Init(IEnumerable<IAnyRepository> repositories, bool order = true)
		{
			_repositories.Clear();
			// Pass order as false only when the caller already supplies repositories in import
			// order.
			repositories = order ? Order(repositories) : repositories;
			foreach (var repo in repositories)
				CreateAndAddRepository(repo);
		}

		/// <summary>
		/// Order the repositories in such a way that repositories imported by other repositories go first.
		/// </summary>
		public static IEnumerable<IAnyRepository> Order(IEnumerable<IAnyRepository> repositories)
		{
			// Repositories without a product component class meta cannot be levelled, so they go
			// first in the result, in the order they arrived.
			var missingASomeMeta = new List<IAnyRepository>();
			var getMeta = new Dictionary<ProductComponentClassMeta, IAnyRepository>();
			foreach (var repo in repositories)
			{
				var meta = repo.ActualRepository.Library.MetaObjectRegistry.TryGetClassMeta(repo.Type) as ProductComponentClassMeta;
				if (meta == null)
				{
					missingASomeMeta.Add(repo);
					continue;
				}
				// Dictionary.Add throws if two repositories resolve to the same class meta.
				getMeta.Add(meta, repo);
			}

			var ordered = ProductModelingExtensions.GetLevelStructure(getMeta.Keys);
			foreach (var level in ordered)
				foreach (var meta in level)
					missingASomeMeta.Add(getMeta[meta]);
			// The same list is returned, now holding the unlevelled repositories followed by the
			// levelled ones, level by level.
			return missingASomeMeta;
		}

		/// <summary>
		/// This overload rebuilds the graph during or after deserialization.
		/// </summary>
		public void Rebuild(IARGSerializationAgent serializer)
		{
			// Nodes must exist in every repository before any edges are rebuilt, because an edge
			// may target a node in another repository.
			foreach (var repo in Repositories)
				repo.RebuildNodes();
			var session = new ARGDeserializationSession(this);
			session.RebuildGraph(serializer);
		}

		/// <summary>
		/// This overload rebuilds the graph after changing aggregate roots in the graph directly with repository activities.
		/// </summary>
		public void Rebuild()
		{
			foreach (var repo in Repositories)
				repo.RebuildEdges();
		}

		/// <summary>
		/// 	Returns the <see cref="ARGRepository"/> for the specified aggregate root class meta
		/// 	creating and adding it to the graph if it is not already there
		/// </summary>
		public ARGRepository GetRepository(ClassMeta meta)
		{
			return GetRepository(meta.GetRepository());
		}

		/// <summary>
		/// 	Returns the <see cref="ARGRepository"/> for the specified aggregate root additionally created and added 
		/// to the graph if it is not already there
		/// </summary>
		public ARGRepository GetRepository(IAnyRepository actualRepository)
		{
			ARGRepository repo;
			// Keyed by the repository's entity type, so at most one ARGRepository exists per type.
			if (!_repositories.TryGetValue(actualRepository.Type, out repo))
				return CreateAndAddRepository(actualRepository);
			return repo;
		}

		public bool TryGetRepository(Type argType, out ARGRepository repo)
		{
			return _repositories.TryGetValue(argType, out repo);
		}

		internal bool TryGetRepository(string aggregateRootTypeName, out ARGRepository repo)
		{
			// Linear scan comparing only the short type name, ordinally; if two types share a
			// name, whichever the dictionary yields first wins.
			repo = _repositories.FirstOrDefault(kvp => kvp.Key.Name.Equals(aggregateRootTypeName, StringComparison.Ordinal)).Value;
			return repo != null;
		}

		private ARGRepository CreateAndAddRepository(IAnyRepository repository)
		{
			var repo = new ARGRepository(this, repository);
			_repositories.Add(repository.Type, repo);
			return repo;
		}

		internal void OnAggregateRootRenamed(EntityId oldID, EntityId newID, IAnyRepository repository)
		{
			GetRepository(repository).RenameNode(oldID, newID);
		}

		internal void OnAggregateRootDeleted(EntityId deletedID, IAnyRepository repository)
		{
			GetRepository(repository).RemoveNode(deletedID);
		}

		internal void OnAggregateRootAdded(EntityId newID, IAnyRepository repository)
		{
			var repo = GetRepository(repository);
			ARGNode node;
			// A node can already exist as a missing placeholder created when another node
			// referenced this id; adding the real record turns it into a live node instead of
			// failing.
			if (repo.TryGetNode(newID, out node))
			{
				if (node.IsMissing)
				{
					node.IsMissing = false;
					node.RebuildEdges();
				}
				else
					throw new InvalidOperationException("Trying to add a node twice: " + newID);

			}
			else repo.CreateAndAddNode(newID).RebuildEdges();
		}

		/// <summary>
		/// This returns all nodes depending on the given aggregate root either directly or indirectly.
		/// <para/> If the given id is not in the graph, returns an empty collection.
		/// </summary>
		public IEnumerable<ARGNode> GetNodesDependentUpon(EntityId id, IAnyRepository repository)
		{
			return GetNodesDependentUpon(new[] { id }, repository);
		}

		/// <summary>
		/// This returns all nodes depending on any of the given aggregate roots either directly or indirectly.
		/// <para/> If the given IDs are not in the graph, returns an empty collection.
		/// </summary>
		public IEnumerable<ARGNode> GetNodesDependentUpon(IEnumerable<EntityId> ids, IAnyRepository repository)
		{
			ARGRepository repo;
			if (!_repositories.TryGetValue(repository.Type, out repo))
				return Enumerable.Empty<ARGNode>();

			// A HashSet both removes duplicates and stops the recursion when references form a
			// cycle.
			var nodes = new HashSet<ARGNode>();
			foreach (var id in ids)
			{
				ARGNode node;
				if (repo.TryGetNode(id, out node))
					CollectDependentNodes(node, nodes);
			}
			return nodes;
		}

		private static void CollectDependentNodes(ARGNode node, HashSet<ARGNode> dependentNodes)
		{
			foreach (var edge in node.EdgesIn)
			{
				var start = edge.Start;
				// Add returns false for a node already collected, so each node is expanded at most
				// once; the start node itself is included only if it lies on a cycle.
				if (dependentNodes.Add(start))
					CollectDependentNodes(start, dependentNodes);
			}
		}

		private readonly Dictionary<Type, ARGRepository> _repositories = new Dictionary<Type, ARGRepository>();
	}
}
