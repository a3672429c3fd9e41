using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DataTools;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
    public class DeleteUnusedAggregateRoots
    {
        private readonly AggregateRootGraph _graph;
        private readonly IDiagnosticOutputWriter _output;
        private readonly IAnyRepository[] _roots;
        private readonly Dictionary<Type, HashSet<EntityId>> _reservedIDs;

        /// <summary>
        /// Creates a small tool object that is able to identify and delete unused aggregate roots in the model.
        /// </summary>
        /// <param name="graph">
        /// The built AggregateRootGraph of the library.
        /// </param>
        /// <param name="metaRegistry">
        /// A meta object registry that can answer questions like 'What are the reserved IDs of aggregate root X?'.
        /// </param>
        /// <param name="roots">
        /// The repositories that the "garbage collection" should start at.
        /// All those have to be empty initially, meaning 'not containing any entities' in every part of the
        /// location tree of the library. Each entity that can be reached by going through the associations
        /// between aggregate roots is then "marked" as 'being used' and will not be deleted. However, if some
        /// aggregate root contained in a repository in 'roots' exists in the library (e.g. a none aggregate
        /// root is overwritten), it can never be deleted using this tool. However, cycles may be present in
        /// the association of aggregate roots, meaning that it is possible to delete a 'root' if there is at
        /// least one reference to it from an entity that is 'used'.
        /// 
        /// This can make removing objects in the root repositories
        /// necessary.
        /// </param>
        /// <param name="output">
        /// The destination where diagnostic messages are written to mirror the progress of the operation.
        /// </param>
        public DeleteUnusedAggregateRoots(AggregateRootGraph graph, MetaObjectRegistry metaRegistry, 
                                          IEnumerable<IAnyRepository> roots, IDiagnosticOutputWriter output)
        {
            _graph = graph;
            _output = output;
            _roots = roots as IAnyRepository[] ?? roots.ToArray();

            _reservedIDs = new Dictionary<Type, HashSet<EntityId>>();

            // constructs a lookup table for reserved IDs of all aggregate roots in the system.
            // this is needed to consider an ARG node 'used', because reserved IDs can be used in
            // settings values as well.
            foreach (ProductComponentClassMeta meta in metaRegistry.EnumerateAggregateRootBaseMetas())
            {
                _reservedIDs.Add(meta.DefinitionClrType, new HashSet<EntityId>(meta.AllReservedIds));
            }
        }

        /// <summary>
        /// Identifies 'unused' aggregate roots of the model.
        /// That are all aggregate root objects that are not reachable when traversing through associations starting from
        /// the initial root repositories of the repository tree.
        /// </summary>
        /// <returns>A list of ARG nodes that are unused, i.e. not (indirectly) referenced by a root object.
        /// Note that unlike for other aggregate roots, a root entity must be manually deleted.</returns>
        public IEnumerable<ARGNode> FindThem()
        {
            // initially, all nodes are 'unused'.
            var toDelete = new HashSet<ARGNode>(_graph.Repositories.SelectMany(r => r.Nodes));

            // note that all ARG nodes with reserved IDs are considered 'used' per se.
            var markedNodes = new List<ARGNode>();
            // A node counts as reserved only when both its repository type and its id match, so an
            // id reserved for one aggregate root type does not protect a node with the same id in
            // another type.
            foreach (var kvp in _reservedIDs)
            {
                markedNodes.AddRange(toDelete.Where(n => n.Repository.Repository.Type == kvp.Key &&
                                                         kvp.Value.Contains(n.EntityId)));
            }

            // Marking only happens after the collection loop, because Visit removes nodes from
            // toDelete and changing the set while the Where query walks it would break that
            // enumeration.
            foreach (var node in markedNodes)
            {
                Visit(node, toDelete);
            }

            // _roots are considered 'used' per se, too.
            // However, unlike the above kind of ARG nodes, root nodes are manually deleted.
            foreach (var rootRepository in _roots)
            {
                ARGRepository argRoot;
                // Every root repository needs an ARG repository; a root type missing from the
                // graph stops the whole search with an exception instead of silently leaving its
                // entities unmarked.
                if (!_graph.TryGetRepository(rootRepository.Type, out argRoot))
                {
                    throw new InvalidOperationException("Could not find ARG repo for type: " + rootRepository.Type);
                }
                // Root nodes are visited like the reserved ones, so they and everything they reach
                // leave toDelete.
                foreach (var rootNode in argRoot.Nodes)
                {
                    Visit(rootNode, toDelete);
                }
            }

            // The result is what stays unvisited. An empty graph yields an empty set, and a node
            // is never listed twice because toDelete is a set.
            return toDelete;
        }

        /// <summary>
        /// Identifies and deletes unused aggregate roots of the model.
        /// That are all aggregate root objects that are not reachable when traversing through associations starting from
        /// the initial root repositories of the repository tree.
        /// </summary>
        [DataTool("")]
        public void DeleteThem()
        {
            DeleteThem(FindThem());
        }

        /// <summary>
        /// Deletes unused aggregate roots of the model.
        /// </summary>
        /// <param name="toDelete">
        /// The ARG nodes to delete (e.g. yielded by <see cref="FindThem"/>).
        /// Note that unlike for other aggregate roots, a root entity must be manually deleted.
        /// </param>
        public void DeleteThem(IEnumerable<ARGNode> toDelete)
        {
            foreach (var repoGroup in toDelete.GroupBy(n => n.Repository.Repository.Type))
            {
                ARGRepository argRepository;
                // The result is not checked, so a node whose repository type is absent from the
                // graph makes the next line throw.
                _graph.TryGetRepository(repoGroup.Key, out argRepository);

                var repo = argRepository.Repository;
                var entityTypeName = repo.ActualRepository.TryGetProductComponentClassMeta()?.InstanceClrType.Name ??
                                     repoGroup.Key.Name;

                // A node is deleted only if it exists and every incoming edge starts at a node
                // that is also being deleted; a node still referenced from outside the given set
                // is skipped and produces no output. Contains on an arbitrary enumerable may
                // re-enumerate it once per edge.
                foreach (var node in repoGroup.Where(n => !n.IsMissing && n.EdgesIn.All(e => toDelete.Contains(e.Start))))
                {
                    // A failing removal is reported and the loop goes on, so one bad entity does
                    // not stop the rest of the group.
                    try
                    {
                        _output.WriteLine(
                            repo.Remove(node.EntityId) == RepositoryChangeInfo.Removed
                                ? $"Deleted {entityTypeName}: {node.EntityId}"
                                : $"Failed to delete {entityTypeName}: {node.EntityId}");
                    }
                    catch (Exception ex)
                    {
                        _output.WriteLine(ex.Message);
                    }
                }
                // An empty line separates the output of each repository type.
                _output.WriteLine("");
            }
        }

        /// <summary>
        /// Removing from toDelete doubles as the visited mark: a node already removed returns at
        /// once, so cycles end. Recursion depth grows with the longest chain of references.
        /// </summary>
        private static void Visit(ARGNode node, ICollection<ARGNode> toDelete)
        {
            // this is a typical graph search algorithm.
            // In cycles (bidirectional associations), the first node is deemed
            // 'used', then descending through its edges back to it (and 
            // marking ARGNodes as 'used').
            if (toDelete.Remove(node))
            {
                foreach (var edge in node.EdgesOut)
                {
                    Visit(edge.End, toDelete);
                }
            }
        }
    }
}
