/*
 * Holds one construction as four dictionaries keyed by LocalId: nodes, edges, fillers and nested
 * filler constructions. Each Add method makes this construction the child's Parent. Edges and
 * fillers need that link to turn their stored ids back into objects, and GlobalId needs it to
 * build colon-joined paths. Access by index walks the dictionary in its enumeration order, and
 * DRAVATROStructureTraverser uses that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROConstruction : DRAVATROAttributableObject
    {
        private string m_Series;
        private string m_ConstructionType; // e.g. fillerwall
        private string m_PanelOperationType; // e.g. removed
        private string m_ExternalId; // external reference
        /// <summary>
        /// Placement and Boundary start null and stay null until they are assigned.
        /// ConstructionType and PanelOperationType are not set in the constructor at all.
        /// </summary>
        private Placement3d m_Placement;
        private Polyline3d m_Boundary;

        /// <summary>
        /// Edges refer to these nodes by LocalId through their StartNodeId and EndNodeId.
        /// </summary>
        [DataMemberAttribute]
        private Dictionary<string,DRAVATRONode> m_Nodes;
        [DataMemberAttribute]
        private Dictionary<string, DRAVATROEdge> m_Edges;
        [DataMemberAttribute]
        private Dictionary<string, DRAVATROFiller> m_Fillers;
        [DataMemberAttribute]
        private Dictionary<string,DRAVATROConstruction> m_FillerConstructions;

        public DRAVATROConstruction()
        {
            m_Series = "";
            m_ExternalId = null;
            m_Boundary = null;
            m_Placement = null;
            m_Nodes = new Dictionary<string, DRAVATRONode>();
            m_Edges = new Dictionary<string, DRAVATROEdge>();
            m_Fillers = new Dictionary<string, DRAVATROFiller>();
            m_FillerConstructions = new Dictionary<string, DRAVATROConstruction>();
        }

        [DataMemberAttribute]
        public string ConstructionType
        {
            get
            {
                return m_ConstructionType;
            }
            set
            {
                m_ConstructionType = value;
            }
        }

        [DataMemberAttribute]
        public string PanelOperationType
        {
            get
            {
                return m_PanelOperationType;
            }
            set
            {
                m_PanelOperationType = value;
            }
        }

        [DataMemberAttribute]
        public string Series
        {
            get
            {
                return m_Series;
            }
            set
            {
                m_Series = value;
            }
        }

        [DataMemberAttribute]
        public string ExternalId
        {
            get
            {
                return m_ExternalId;
            }
            set
            {
                m_ExternalId = value;
            }
        }

        [DataMemberAttribute]
        public Placement3d Placement
        {
            get
            {
                return m_Placement;
            }
            set
            {
                m_Placement = value;
            }
        }

        [DataMemberAttribute]
        public Polyline3d Boundary
        {
            get
            {
                return m_Boundary;
            }
            set
            {
                m_Boundary = value;
            }
        }

        /// <summary>
        /// Keys on LocalId, so LocalId must be set before adding, and changing it later does not
        /// rekey the entry. A duplicate id is ignored silently: the first node stays, and the
        /// second one's Parent is left untouched. A null LocalId throws ArgumentNullException.
        /// </summary>
        public void AddNode(DRAVATRONode node)
        {
            if (!m_Nodes.ContainsKey(node.LocalId))
            {
                m_Nodes.Add(node.LocalId, node);
                // Setting Parent puts this construction's id into the node's GlobalId, for example
                // "Wall1:N3".
                node.Parent = this;
            }
        }

        public int CountNodes()
        {
            return m_Nodes.Count;
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException.
        /// </summary>
        public DRAVATRONode GetNodeAt(string id)
        {
            return m_Nodes[id];
        }

        /// <summary>
        /// ElementAt enumerates from the start on every call, so a loop over all indexes costs
        /// quadratic time. Enumeration order is not a documented contract of Dictionary.
        /// </summary>
        public DRAVATRONode GetNodeAt(int index)
        {
            return m_Nodes.ElementAt(index).Value;
        }

        /// <summary>
        /// Follows the same rules as AddNode: LocalId is the key, and duplicates are silently
        /// dropped. The Parent set here is what lets GetStartNode and GetEndNode find nodes in this
        /// construction.
        /// </summary>
        public void AddEdge(DRAVATROEdge edge)
        {
            if ( !m_Edges.ContainsKey(edge.LocalId) ) {
                m_Edges.Add(edge.LocalId, edge);
                edge.Parent = this;
            }
        }

        public int CountEdges()
        {
            return m_Edges.Count;
        }

        public DRAVATROEdge GetEdgeAt(string id)
        {
            return m_Edges[id];
        }

        public DRAVATROEdge GetEdgeAt(int index)
        {
            return m_Edges.ElementAt(index).Value;
        }

        /// <summary>
        /// Follows the same rules as AddNode. The Parent set here is what lets
        /// DRAVATROFiller.GetEdgeAt resolve edge ids.
        /// </summary>
        public void AddFiller(DRAVATROFiller filler)
        {
            if (!m_Fillers.ContainsKey(filler.LocalId))
            {
                m_Fillers.Add(filler.LocalId, filler);
                filler.Parent = this;
            }
        }

        public int CountFillers()
        {
            return m_Fillers.Count;
        }

        public DRAVATROFiller GetFillerAt(string id)
        {
            return m_Fillers[id];
        }

        public DRAVATROFiller GetFillerAt(int index)
        {
            return m_Fillers.ElementAt(index).Value;
        }

        /// <summary>
        /// Nests one construction inside another. The child's GlobalId becomes "outer:inner", and
        /// DRAVATROStructureTraverser recurses into these. Parent links that loop back would make
        /// GlobalId run forever.
        /// </summary>
        public void AddFillerConstruction(DRAVATROConstruction construction)
        {
            if (!m_FillerConstructions.ContainsKey(construction.LocalId))
            {
                m_FillerConstructions.Add(construction.LocalId, construction);
                construction.Parent = this;
            }
        }

        public int CountFillerConstructions()
        {
            return m_FillerConstructions.Count;
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException.
        /// </summary>
        public DRAVATROConstruction GetFillerConstructionAt(string id)
        {
            return m_FillerConstructions[id];
        }

        public DRAVATROConstruction GetFillerConstructionAt(int index)
        {
            return m_FillerConstructions.ElementAt(index).Value;
        }
    }
}
