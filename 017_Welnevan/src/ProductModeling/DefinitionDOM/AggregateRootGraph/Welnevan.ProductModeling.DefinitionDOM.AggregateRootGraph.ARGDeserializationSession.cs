/*
 * Rebuilds the edges of an aggregate root graph repository by repository. It reuses a cached proxy
 * from the serialization agent only when the proxy's timestamp is within one second of the
 * repository's last write time. Other cases rebuild the edges: a missing timestamp, a missing or
 * stale proxy, or a restore that throws. Stale, missing or faulty proxies also cause the cached
 * proxies of dependent definition types to be deleted first.
 */
using System;
using System.Runtime.CompilerServices;
using Welnevan.Serialization.Proxies;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
    public class ARGDeserializationSession
    {
        /// <summary>
        /// Tolerance in seconds. A write time and a proxy timestamp 0.8 s apart count as matching,
        /// while 1.0 s apart does not.
        /// </summary>
        public const double SecondsDifferenceThreshold = 1;
        private readonly AggregateRootGraph _graph;
        private IARGSerializationAgent _agent;

        /// <summary>
        /// Initializes a new ARG deserialization session.
        /// </summary>
        /// <param name="graph">
        /// The graph to modify.
        /// </param>
        public ARGDeserializationSession(AggregateRootGraph graph)
        {
            _graph = graph;
        }

        public void RebuildGraph(IARGSerializationAgent agent)
        {
            _agent = agent;
            // The agent is given the graph before any proxy is loaded, and it is kept in a field
            // for DeleteRelatedCachesAndRebuild.
            _agent.Graph = _graph;
            foreach (var argRepository in _graph.Repositories)
            {
                // Without a write time, freshness cannot be judged. The repository is rebuilt and
                // no proxies are deleted.
                if (argRepository.Repository.LastWriteTime == null)
                {
                    RebuildRepository(argRepository);
                    continue; // NO TIMESTAMP
                }

                var entityType = argRepository.Repository.Type;
                var proxy = _agent.LoadProxy(entityType);
                if (proxy == null)
                {
                    DeleteRelatedCachesAndRebuild(argRepository);
                    continue; // NO PROXY
                }

                if (System.Math.Abs(argRepository.Repository.LastWriteTime.Value.Subtract(proxy.Timestamp)
                             .TotalSeconds) < SecondsDifferenceThreshold)
                {
                    try
                    {
                        // Flat repositories are rebuilt even when a fresh proxy exists.
                        if (argRepository.IsFlat)
                        {
                            RebuildRepository(argRepository);
                        }
                        else
                        {
                            proxy.Restore(argRepository);
                        }

                        continue; // USING PROXY
                    }
                    catch (Exception)
                    {
                        // The faulty proxy is deleted, so later sessions do not load it again. Its
                        // dependents' proxies are deleted too before the rebuild.
                        _agent.DeleteProxy(entityType);
                        DeleteRelatedCachesAndRebuild(argRepository);
                        continue; // TIMING MATCHES FOR PROXY BUT FAULTY PROXY
                    }
                }
                // Reached only when the timestamps differ by at least the threshold.
                DeleteRelatedCachesAndRebuild(argRepository);
            }
        }

        private void DeleteRelatedCachesAndRebuild(ARGRepository repository)
        {
            // Deletes only the proxies of the types listed under HasAggregateReferenceFrom. The
            // repository's own proxy is deleted only in the catch path above.
            foreach (var dependency in repository.Meta.Dependencies.HasAggregateReferenceFrom)
            {
                _agent.DeleteProxy(dependency.DefinitionClrType);
            }
            RebuildRepository(repository);
        }

        private static void RebuildRepository(ARGRepository repository)
        {
            repository.RebuildEdges();
        }
    }
}
