/*
 * Converts an aggregate root graph into plain proxy objects and writes such proxies back onto a
 * graph whose repositories and nodes already exist. ARGGraphProxy holds one ARGRepositoryProxy per
 * repository, and each of those holds one ARGNodeProxy per node. Each node proxy keeps its
 * outgoing edges as ARGEdgeProxy values, which name their end by entity id and repository type
 * name rather than by object reference. Restoring walks the same chain downward: repository by
 * type name, then node by id, then edges rebuilt and set as the node's children. None of these
 * proxies creates nodes or repositories; they only reattach edges.
 */
using System.Linq;
using Welnevan.ProductModeling.Data;
using System;
using System.Xml.Serialization;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Serialization.Proxies
{
    public class ARGEdgeProxy
    {
        public string IdOfEnd { get; set; }

        public string TypeOfEnd { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// The end is kept as an id plus a repository type name, so Restore can look it up again in
        /// whichever graph the start node belongs to.
        /// </summary>
        public static ARGEdgeProxy FromEdge(ARGEdge edge)
        {
            return new ARGEdgeProxy { IdOfEnd = edge.End.EntityId.Value, TypeOfEnd = edge.End.Repository.Repository.Type.Name, Label = edge.Label };
        }

        public ARGEdge Restore(ARGNode start)
        {
            ARGRepository endRepo;
            // A missing repository gives null instead of an exception, and ARGNodeProxy.Restore
            // filters those nulls out, so such edges are dropped.
            if (!start.Graph.TryGetRepository(TypeOfEnd, out endRepo))
                return null; /// This may happen, because the serialized graph was not restored completely.
            ARGNode end = endRepo.GetNode((EntityId)IdOfEnd);
            return new ARGEdge(start, end, Label);
        }

        public override string ToString()
        {
            return "---" + Label + "---> " + IdOfEnd;
        }
    }

    public class ARGGraphProxy
    {
        public ARGRepositoryProxy[] Repositories { get; set; }

        public static ARGGraphProxy FromGraph(AggregateRootGraph graph)
        {
            return new ARGGraphProxy { Repositories = graph.Repositories.Select(ARGRepositoryProxy.FromRepository).ToArray() };
        }

        public void Restore(AggregateRootGraph graph)
        {
            foreach (var repoProxy in Repositories)
            {
                ARGRepository repo;
                if (graph.TryGetRepository(repoProxy.RepositoryTypeName, out repo))
                {
                    repoProxy.Restore(repo);
                }
                else
                {
                    // Unlike a missing edge target, a repository named in the proxy but absent
                    // from the graph stops the whole restore, and repositories handled before it
                    // keep their restored edges.
                    throw new Exception("ARGGraphProxy could not find a repository with type: "
                        + repoProxy.RepositoryTypeName);
                }
            }
        }
    }

    public class ARGNodeProxy
    {
        public string Id { get; set; }

        public ARGEdgeProxy[] OutEdges { get; set; }

        public static ARGNodeProxy FromNode(ARGNode node)
        {
            return new ARGNodeProxy { Id = node.EntityId.Value, OutEdges = node.GetEdgesOutInternal().Select(ARGEdgeProxy.FromEdge).ToArray() };
        }

        public void Restore(ARGNode node)
        {
            node.SetChildren(
                OutEdges.Select(e => e.Restore(node)).Where(e => e != null)
            );
            // The children have just been replaced with the stored edges, so the node is marked
            // clean after the call.
            node.IsDirty = false;
        }

        public override string ToString()
        {
            return string.Format("{0}, OutEdges.Count={1}", Id, OutEdges.Length);
        }
    }

    public class ARGRepositoryProxy : FlatARGRepositoryProxy
    {
        public ARGNodeProxy[] Nodes { get; set; }

        public static ARGRepositoryProxy FromRepository(ARGRepository repository)
        {
            return new ARGRepositoryProxy
            {
                RepositoryTypeName = repository.Repository.Type.Name,
                Nodes = repository.Nodes.Select(ARGNodeProxy.FromNode).ToArray(),
                Timestamp = DateTime.Now
            };
        }

        public void Restore(ARGRepository repository)
        {
            foreach (var nodeProxy in Nodes)
            {
                ARGNode node;
                // Nodes in the proxy that the repository does not contain are skipped without any
                // error.
                if (repository.TryGetNode((EntityId)nodeProxy.Id, out node))
                    nodeProxy.Restore(node);
            }
        }

        public override string ToString()
        {
            return string.Format("Count={0}", Nodes.Length);
        }
    }
}
