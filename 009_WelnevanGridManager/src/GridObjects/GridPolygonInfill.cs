/*
 * Represents a closed region bounded by a contour of vertices whose last entry is a closing
 * repeat: the unique node list is formed by dropping that entry. Init derives center, bounding box
 * and area, and flips the contour when its signed area is negative so the area is stored positive.
 * It then builds the net-node lists with and without the closing entry and one edge per
 * consecutive contour pair. PostConstruct builds the contour polygon from this region before
 * registering. The comparison methods test stored geometry or vertex identity against candidates,
 * with the bounding box as a first check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welnevan.Math.Algorithms;
using Welnevan.Math.Topology;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.GridObjects
{
    public class GridPolygonInfill : GridPolygonObject, IRegion2, IRegion2Properties
    {
        /// <summary>
        /// The contour as passed in, copied and possibly reversed by Init.
        /// </summary>
        protected List<IVertex2> _contourNodes;

        protected SimplePolygon2 _contourPolygon;

        protected List<IEdge2> _edges;

        /// <summary>
        /// _netNodesLastRepeated holds the contour's NetNode vertices including the closing entry;
        /// _netNodes is the same list without its last entry.
        /// </summary>
        private List<NetNode> _netNodes = null,
            _netNodesLastRepeated = null;

        private AABB2 _boundingBox;

        private double _area;

        private Vect2 _center;

        #region IRegion2Properties Members

        public AABB2 BoundingBox
        {
            get { return _boundingBox; }
        }

        public double Area
        {
            get { return _area; }
        }

        public Vect2 Center
        {
            get { return _center; }
        }

        #endregion IRegion2Properties Members

        #region Constructors (2)


        public GridPolygonInfill()
        {
        }

        /// <summary>
        /// Bewirkt MASSIVE UMSPEICHERUNG - besser Listen an Platz speichern und für jeden IR neue Liste holen
        /// </summary>
        protected internal GridPolygonInfill(GridPolygon pOwnerPolygon, IEnumerable<IVertex2> pContourNodes)
            : base(pOwnerPolygon)
        {
            _contourNodes = new List<IVertex2>(pContourNodes);
            Init();
        }

        internal void Init()
        {
            // Example: a square given as 5 entries (4 corners plus the closing repeat) gets 4
            // edges and 4 unique net nodes. An empty contour gives a capacity of -1, which List
            // rejects.
            _edges = new List<IEdge2>(_contourNodes.Count - 1);
            // Berechnung der Attribute

            GeometryUtils.CalcCenterBBSignedArea(_contourNodes, out _center, out _boundingBox, out _area);

            if (Area < 0)
            {
                // Example: a signed area of -12 becomes 12 and the vertex order is reversed, so
                // every infill is stored with the same winding whatever order the caller used.
                _contourNodes.Reverse();
                _area *= -1;
            }

            // nicht besonders per (aber in der Natur der Sache begründeten) Kopien von Koordinaten-Vektoren
            _netNodesLastRepeated = _contourNodes.OfType<NetNode>().ToList();
            // Copied before the closing entry is removed, so the two lists stay separate. Both
            // keep only NetNode vertices, so their indices line up with _contourNodes only when
            // every contour vertex is a NetNode.
            _netNodes = new List<NetNode>(_netNodesLastRepeated);
            _netNodes.RemoveAt(_netNodes.Count - 1);

            // edges liefern -> nonnull
            for (int i = 0; i < (_contourNodes.Count - 1); i++)
            {
                // An edge is taken between each contour vertex and the next; the last pair closes
                // the loop because the final entry repeats the first.
                IEdge2 newEdge = TopologyUtils.EdgeBeetween(_contourNodes[i], _contourNodes[i + 1]);
                _edges.Add(newEdge);
            }
        }

        #endregion Constructors

        /// <summary>
        /// Indexes the list that includes the closing entry, so the last valid index returns the
        /// first node again.
        /// </summary>
        public NetNode GetNetNode(int i) { return _netNodesLastRepeated[i]; }

        #region User Interface

        public IEnumerable<NetNode> NetNodes
        {
            get
            {
                return _netNodes;
            }
        }

        #endregion User Interface

        #region Overrides of GridObject

        public override GridObject PostConstruct()
        {
            // The contour polygon is built before Register runs, so it exists once the object is
            // added to the group.
            this.UpdateContourPolygon();
            return base.PostConstruct();
        }

        protected virtual void OnInfillDataRestored(object oldData)
        {
        }

        #endregion Overrides of GridObject

        internal protected void UpdateContourPolygon()
        {
            _contourPolygon = new SimplePolygon2(this);
        }

        public SimplePolygon2 ContourPolygon
        {
            get { return _contourPolygon; }
        }

        #region Overrides of GridObject

        public override GMEntities EntityType
        {
            get { return GMEntities.Infills; }
        }

        #endregion Overrides of GridObject

        #region Overrides of Object

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[Infill ");
            // Writes the unique nodes' positions separated by spaces inside "[Infill ...]".
            for (int i = 0; i < _netNodes.Count; i++)
            {
                sb.Append(_netNodes[i].Position);
                if (i < _netNodes.Count - 1)
                {
                    sb.Append(" ");
                }
            }
            sb.Append("]");
            return sb.ToString();
        }

        #endregion Overrides of Object

        #region IRegion2 Members

        public IVertex2 this[int index]
        {
            get { return _netNodesLastRepeated[index]; }
        }

        public IEnumerable<IVertex2> VerticesLastRepeated
        {
            get { return _netNodesLastRepeated; }
        }

        public IEnumerable<IVertex2> Vertices
        {
            get { return _netNodes; }
        }

        public IEnumerable<IEdge2> Edges
        {
            get { return _edges; }
        }

        public int VertexCountLastRepeated
        {
            get { return _netNodesLastRepeated.Count; }
        }

        #endregion IRegion2 Members

        public bool SameGeometry(IList<Vect2> positions)
        {
            // Compares vertex positions within the tolerance of Apx.
            return this._netNodesLastRepeated.EqualRegionsByVertexGeometry<NetNode>(positions, ref Apx);
        }

        public bool SameGeometry(IList<Vect2> positions, ref AABB2 verticesBB)
        {
            // The approximate bounding-box test runs first and skips the full vertex comparison
            // when the boxes differ.
            return
                this._boundingBox.ApproximateEquals(ref verticesBB, ref Apx) &&
                this._netNodesLastRepeated.EqualRegionsByVertexGeometry<NetNode>(positions, ref Apx);
        }

        public bool SameVertices(IList<IVertex2> vertices, ref AABB2 positionsBB)
        {
            // Here the boxes only need to overlap, and vertices are then compared by reference, so
            // equal positions on different vertex objects do not match.
            return
                this._boundingBox.Intersect(ref positionsBB) &&
                this._netNodesLastRepeated.EqualRegionsByVertexReferences<NetNode, IVertex2>(vertices);
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            GridPolygonInfill o = (GridPolygonInfill)other;

            o._boundingBox = this.BoundingBox;
            o._area = this._area;
            o._center = this._center;
            o._contourNodes = ctx.Duplicate(this._contourNodes);
            o._contourPolygon = ctx.Duplicate(this._contourPolygon);
            o._edges = ctx.Duplicate(this._edges);
            o._netNodes = ctx.Duplicate(this._netNodes);
            // This list is duplicated like the others, so the copy refers to its own nodes.
            o._netNodesLastRepeated = ctx.Duplicate(this._netNodesLastRepeated);
        }
    }
}
