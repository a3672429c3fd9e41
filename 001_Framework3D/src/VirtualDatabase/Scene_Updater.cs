/*
 * Collects what has changed in a wireframe scene since the last Validate call: separate hash sets
 * of added, changed and removed vertices, edges and faces, plus one flag for building blocks.
 * Event handlers record into these sets, consumers read snapshots through the properties, and
 * Validate then clears everything and marks the blocks valid again. All three element kinds follow
 * the same rules: a change to an element already removed is not recorded, a removal drops the
 * element from the changed set, and Invalidate adds to the changed set with no removal check.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using Welnevan.Wireframe;
using Welnevan.ParametricBlocks;

namespace Framework3D.VirtualDatabase
{
    public class Scene_Updater
    {
        /// <summary>
        /// Clears all nine sets and resets the block flag. Call it after the accumulated changes
        /// have been processed, because until then they keep being reported.
        /// </summary>
        public void Validate()
        {
            vertexAdded.Clear();
            vertexChanged.Clear();
            vertexRemoved.Clear();

            edgeAdded.Clear();
            edgeChanged.Clear();
            edgeRemoved.Clear();

            faceAdded.Clear();
            faceChanged.Clear();
            faceRemoved.Clear();

            AreBlockValid = true;
        }

        /// <summary>
        /// Each read copies the set into a new list, so later events do not alter a snapshot
        /// already taken; the order follows HashSet enumeration.
        /// </summary>
        public ReadOnlyCollection<WireframeVertex> VertexAdded
        {
            get
            {
                return new ReadOnlyCollection<WireframeVertex>(vertexAdded.ToList());
            }
        }

        public ReadOnlyCollection<WireframeVertex> VertexChanged
        {
            get
            {
                return new ReadOnlyCollection<WireframeVertex>(vertexChanged.ToList());
            }
        }

        public ReadOnlyCollection<WireframeVertex> VertexRemoved
        {
            get
            {
                return new ReadOnlyCollection<WireframeVertex>(vertexRemoved.ToList());
            }
        }

        /// <summary>
        /// A later removal does not undo the addition, so a vertex added and then removed is listed
        /// in both VertexAdded and VertexRemoved.
        /// </summary>
        public void OnVertexAdded(WireframeVertex vertex)
        {
            vertexAdded.Add(vertex);
        }

        /// <summary>
        /// Skipped once the vertex has been removed, so VertexChanged reports a removed vertex only
        /// if Invalidate adds it later.
        /// </summary>
        public void OnVertexChanged(WireframeVertex vertex)
        {
            if (!vertexRemoved.Contains(vertex))
            {
                vertexChanged.Add(vertex);
            }
        }

        /// <summary>
        /// Also drops the vertex from the changed set, so a vertex changed and then removed shows
        /// up only as removed.
        /// </summary>
        public void OnVertexRemoved(WireframeVertex vertex)
        {
            vertexRemoved.Add(vertex);
            vertexChanged.Remove(vertex);
        }

        /// <summary>
        /// Unlike OnVertexChanged, this does not check the removed set.
        /// </summary>
        public void Invalidate(WireframeVertex vertex)
        {
            vertexChanged.Add(vertex);
        }

        public ReadOnlyCollection<WireframeEdge> EdgeAdded
        {
            get
            {
                return new ReadOnlyCollection<WireframeEdge>(edgeAdded.ToList());
            }
        }

        public ReadOnlyCollection<WireframeEdge> EdgeChanged
        {
            get
            {
                return new ReadOnlyCollection<WireframeEdge>(edgeChanged.ToList());
            }
        }

        public ReadOnlyCollection<WireframeEdge> EdgeRemoved
        {
            get
            {
                return new ReadOnlyCollection<WireframeEdge>(edgeRemoved.ToList());
            }
        }

        public void OnEdgeAdded(WireframeEdge edge)
        {
            edgeAdded.Add(edge);
        }

        /// <summary>
        /// Same rule as for vertices: the change is ignored once the edge has been removed.
        /// </summary>
        public void OnEdgeChanged(WireframeEdge edge)
        {
            if (!edgeRemoved.Contains(edge))
            {
                edgeChanged.Add(edge);
            }
        }

        public void OnEdgeRemoved(WireframeEdge edge)
        {
            edgeRemoved.Add(edge);
            edgeChanged.Remove(edge);
        }

        public void Invalidate(WireframeEdge edge)
        {
            edgeChanged.Add(edge);
        }

        public ReadOnlyCollection<WireframeFace> FaceAdded
        {
            get
            {
                return new ReadOnlyCollection<WireframeFace>(faceAdded.ToList());
            }
        }

        public ReadOnlyCollection<WireframeFace> FaceChanged
        {
            get
            {
                return new ReadOnlyCollection<WireframeFace>(faceChanged.ToList());
            }
        }

        public ReadOnlyCollection<WireframeFace> FaceRemoved
        {
            get
            {
                return new ReadOnlyCollection<WireframeFace>(faceRemoved.ToList());
            }
        }

        public void OnFaceAdded(WireframeFace face)
        {
            faceAdded.Add(face);
        }

        public void OnFaceChanged(WireframeFace face)
        {
            if (!faceRemoved.Contains(face))
            {
                faceChanged.Add(face);
            }
        }

        /// <summary>
        /// Dropping the face from faceChanged keeps the changed and removed sets disjoint for faces
        /// reported through OnFaceChanged.
        /// </summary>
        public void OnFaceRemoved(WireframeFace face)
        {
            faceRemoved.Add(face);
            faceChanged.Remove(face);
        }

        public void Invalidate(WireframeFace face)
        {
            faceChanged.Add(face);
        }

        /// <summary>
        /// Starts true. Any building block or chain event, or InvalidateBlocks, sets it false, and
        /// only Validate sets it true again.
        /// </summary>
        public bool AreBlockValid { get; private set; } = true;

        public void InvalidateBlocks()
        {
            AreBlockValid = false;
        }

        public void OnBuildingBlockChainAdded(BuildingBlockChain chain, BuildingBlockWireframeModel model)
        {
            AreBlockValid = false;
        }

        public void OnBuildingBlockChainChanged(BuildingBlockChain chain, BuildingBlockWireframeModel model)
        {
            AreBlockValid = false;
        }

        public void OnBuildingBlockChainRemoved(BuildingBlockChain chain, BuildingBlockWireframeModel model)
        {
            AreBlockValid = false;
        }

        public void OnBuildingBlockAdded(BuildingBlock block)
        {
            AreBlockValid = false;
        }

        public void OnBuildingBlockRemoved(BuildingBlock block)
        {
            AreBlockValid = false;
        }

        /// <summary>
        /// Because these are hash sets, repeated reports of the same element count only once.
        /// </summary>
        HashSet<WireframeVertex> vertexAdded = new HashSet<WireframeVertex>();
        HashSet<WireframeVertex> vertexChanged = new HashSet<WireframeVertex>();
        HashSet<WireframeVertex> vertexRemoved = new HashSet<WireframeVertex>();

        HashSet<WireframeEdge> edgeAdded = new HashSet<WireframeEdge>();
        HashSet<WireframeEdge> edgeChanged = new HashSet<WireframeEdge>();
        HashSet<WireframeEdge> edgeRemoved = new HashSet<WireframeEdge>();

        HashSet<WireframeFace> faceAdded = new HashSet<WireframeFace>();
        HashSet<WireframeFace> faceChanged = new HashSet<WireframeFace>();
        HashSet<WireframeFace> faceRemoved = new HashSet<WireframeFace>();
    }
}
