/*
 * Models an edge between two nodes of its parent construction, which it refers to by id. It stores
 * end offsets, a profile offset, an Inner vector, a bulge value, a type name and an ordered list
 * of profile extrusions. Node objects are looked up through Parent only when asked for, so the
 * edge must have been added with DRAVATROConstruction.AddEdge before GetStartNode or GetEndNode
 * works.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROEdge : DRAVATROAttributableObject
    {
        /// <summary>
        /// Only the id is stored, so a node replaced in the construction under the same id is found
        /// at lookup time.
        /// </summary>
        private string m_StartNodeId;
        private Vector3d m_StartOffset;
        /// <summary>
        /// Ordered list with no duplicate check. DRAVATROStructureTraverser visits the extrusions
        /// in this order.
        /// </summary>
        [DataMemberAttribute]
        private List<DRAVATROProfileInstanceWithClippings> m_Extrusions;
        private string m_EndNodeId;
        private Vector3d m_EndOffset;
        private Vector3d m_ProfileOffset;
        private Vector3d m_Inner;
        private double m_Bulge;
        private string m_EdgeTypeName;

        public DRAVATROEdge()
        {
            m_StartNodeId = "";
            // All three offsets start as the null vector, but Inner starts null, so callers must
            // check Inner before use.
            m_StartOffset = Vector3d.NullVector();
            m_Extrusions = new List<DRAVATROProfileInstanceWithClippings>();
            m_EndNodeId = "";
            m_EndOffset = Vector3d.NullVector();
            m_ProfileOffset = Vector3d.NullVector();
            m_Inner = null;
            m_Bulge = 0.0;
            m_EdgeTypeName = "";
        }

        [DataMemberAttribute]
        public string StartNodeId
        {
            get
            {
                return m_StartNodeId;
            }
            set
            {
                m_StartNodeId = value;
            }
        }
        [DataMemberAttribute]
        public Vector3d StartOffset
        {
            get
            {
                return m_StartOffset;
            }
            set
            {
                m_StartOffset = value;
            }
        }

        /// <summary>
        /// Requires Parent to be a DRAVATROConstruction holding a node with StartNodeId. A null
        /// Parent throws NullReferenceException, any other parent type throws InvalidCastException,
        /// and an unknown id throws KeyNotFoundException.
        /// </summary>
        public DRAVATRONode GetStartNode()
        {
            DRAVATROConstruction c = (DRAVATROConstruction)Parent;
            return c.GetNodeAt(m_StartNodeId);
        }

        [DataMemberAttribute]
        public string EndNodeId
        {
            get
            {
                return m_EndNodeId;
            }
            set
            {
                m_EndNodeId = value;
            }
        }

        [DataMemberAttribute]
        public Vector3d EndOffset
        {
            get
            {
                return m_EndOffset;
            }
            set
            {
                m_EndOffset = value;
            }
        }

        /// <summary>
        /// Has the same requirements and exceptions as GetStartNode, applied to EndNodeId.
        /// </summary>
        public DRAVATRONode GetEndNode()
        {
            DRAVATROConstruction c = (DRAVATROConstruction)Parent;
            return c.GetNodeAt(m_EndNodeId);
        }

        [DataMemberAttribute]
        public Vector3d ProfileOffset
        {
            get
            {
                return m_ProfileOffset;
            }
            set
            {
                m_ProfileOffset = value;
            }
        }

        /// <summary>
        /// Appends to the end, so the insertion index equals CountExtrusions() before the call.
        /// </summary>
        public void AddExtrusion(DRAVATROProfileInstanceWithClippings extrusion)
        {
            m_Extrusions.Add(extrusion);
        }

        public int CountExtrusions()
        {
            return m_Extrusions.Count;
        }

        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException.
        /// </summary>
        public DRAVATROProfileInstanceWithClippings GetExtrusionsAt(int index)
        {
            return m_Extrusions.ElementAt(index);
        }

        /// <summary>
        /// Later extrusions shift down by one index.
        /// </summary>
        public void RemoveExtrusionAt(int index)
        {
            m_Extrusions.RemoveAt(index);
        }

        [DataMemberAttribute]
        public Vector3d Inner
        {
            get
            {
                return m_Inner;
            }
            set
            {
                m_Inner = value;
            }
        }

        /// <summary>
        /// Defaults to 0.0.
        /// </summary>
        [DataMemberAttribute]
        public double Bulge
        {
            get
            {
                return m_Bulge;
            }
            set
            {
                m_Bulge = value;
            }
        }

        [DataMemberAttribute]
        public string EdgeTypeName
        {
            get
            {
                return m_EdgeTypeName;
            }
            set
            {
                m_EdgeTypeName = value;
            }
        }
    }
}
