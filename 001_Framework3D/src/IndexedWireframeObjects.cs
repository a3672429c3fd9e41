/*
 * Holds vertex-to-index-array and edge-to-index-array dictionaries plus a list of named integer
 * variables as public collections. The virtual getters return those same instances, so a caller
 * that edits a returned collection changes this object's state.
 */
using System;
using System.Collections.Generic;
using Kernel.dotnet.Framework;


namespace Framework3D
{
    public class IndexedWireframeObjects : Kernel.dotnet.Framework.IIndexedWireframeObjects
    {
       public Dictionary<IHydroWireframeVertex, int[]> IndexedVertices = new Dictionary<IHydroWireframeVertex, int[]>();

        public Dictionary<IHydroWireframeEdge, int[]> IndexedEdges = new Dictionary<IHydroWireframeEdge, int[]>();

        public List<Tuple<string, int>> Variables = new List<Tuple<string, int>>();

        public virtual Dictionary<IHydroWireframeVertex, int[]> GetIndexedVertices()
        {
            return IndexedVertices;
        }

        public virtual Dictionary<IHydroWireframeEdge, int[]> GetIndexedEdges()
        {
            return IndexedEdges;
        }

        public virtual List<Tuple<string, int>> GetVariables()
        {
            return Variables;
        }
    }
}
