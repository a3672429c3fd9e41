/*
 * Describes a filler: a placement, a bounding polyline, a visible area, the ids of its bounding
 * edges and an ordered stack of material layers. Edges are stored as ids and resolved through the
 * parent construction on read, so the filler must be added with DRAVATROConstruction.AddFiller
 * before GetEdgeAt works.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROFiller : DRAVATROAttributableObject
    {
        private Placement3d m_Position;
        private Polyline3d m_BoundingPolyline;
        private Polyline3d m_VisibleArea;

        /// <summary>
        /// Holds edge LocalIds, not edge objects. Duplicates are allowed, and the order is kept.
        /// </summary>
        [DataMemberAttribute]
        private List<string> m_BoundingEdges;
        [DataMemberAttribute]
        private List<DRAVATROMaterialLayer> m_FillerLayering;

        public DRAVATROFiller()
        {
            // Position starts as a new Placement3d, unlike DRAVATROConstruction.Placement, which
            // starts null. Both polylines start null.
            m_Position = new Placement3d();
            m_BoundingPolyline = null;
            m_VisibleArea = null;
            m_VisibleArea = null;
            m_BoundingEdges = new List<string>();
            m_FillerLayering = new List<DRAVATROMaterialLayer>();
        }

        [DataMemberAttribute]
        public Placement3d Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
            }
        }

        [DataMemberAttribute]
        public Polyline3d BoundingPolyline
        {
            get
            {
                return m_BoundingPolyline;
            }
            set
            {
                m_BoundingPolyline = value;
            }
        }

        [DataMemberAttribute]
        public Polyline3d VisibleArea
        {
            get
            {
                return m_VisibleArea;
            }
            set
            {
                m_VisibleArea = value;
            }
        }

        public void AddEdge(string edgeId)
        {
            m_BoundingEdges.Add(edgeId);
        }

        public int CountEdges()
        {
            return m_BoundingEdges.Count;
        }

        /// <summary>
        /// Needs Parent to be a DRAVATROConstruction holding that edge id. A null Parent throws
        /// NullReferenceException, another parent type throws InvalidCastException, and an unknown
        /// id throws KeyNotFoundException.
        /// </summary>
        public DRAVATROEdge GetEdgeAt(int index)
        {
            DRAVATROConstruction filling = (DRAVATROConstruction) Parent;
            string edgeId = m_BoundingEdges.ElementAt(index);
            return filling.GetEdgeAt(edgeId);
        }

        /// <summary>
        /// Removes only the id from this list. The edge itself stays in the construction.
        /// </summary>
        public void RemoveEdgeAt(int index) {
            m_BoundingEdges.RemoveAt(index);
        }

        /// <summary>
        /// Layers are kept in the order added, so index 0 is the first layer added.
        /// </summary>
        public void AddLayer(DRAVATROMaterialLayer layer)
        {
            m_FillerLayering.Add(layer);
        }

        public int CountLayers()
        {
            return m_FillerLayering.Count;
        }

        public DRAVATROMaterialLayer GetLayer(int index)
        {
            return m_FillerLayering.ElementAt(index);
        }

        /// <summary>
        /// Later layers shift down by one index.
        /// </summary>
        public void RemoveLayerAt(int index)
        {
            m_FillerLayering.RemoveAt(index);
        }
    };
}
