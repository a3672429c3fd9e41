/*
 * Represents a load with three force and three moment components sitting on a beam. Its location
 * is stored as an edge ID plus an offset from that edge, and GetPosition turns this into 3D
 * coordinates along the parent beam's begin-to-end direction. Update re-homes the load: it finds
 * the first framework beam whose segment contains _savedPosition and re-attaches the load there.
 * If no beam or edge is found, the load is dropped from both its parent and the framework.
 */
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    public partial class StaticPointLoad
    {
        private double _distance;
        private int _edgeId;
        private int _id;
        private double _fx;
        private double _fy;
        private double _fz;
        private double _mx;
        private double _my;
        private double _mz;
        internal StaticBeam _parent;
        internal Vect3 _savedPosition;

        /// <summary>
        /// Starts unattached, with every force and moment component set to 1 and the saved position
        /// at the origin.
        /// </summary>
        public StaticPointLoad(int id)
        {
            _id = id;
            _parent = null;
            _fx = 1;
            _fy = 1;
            _fz = 1;
            _mx = 1;
            _my = 1;
            _mz = 1;
            _savedPosition = Vect3.Zero;
        }

        public void SetParent(StaticBeam parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Adds the matching edge's Distance to the stored offset and walks that far from the begin
        /// node along the unit beam direction. Example: begin (0,0,0), end (0,0,10), edge Distance
        /// 2, offset 3 gives (0,0,5). An unattached load returns the origin.
        /// </summary>
        public Vect3 GetPosition()
        {
            if (_parent == null)
            {
                return Vect3.Zero;
            }
            var bp = _parent._begin.GetPosition();
            var ep = _parent._end.GetPosition();
            var distance = _distance;
            // If no edge matches _edgeId, the offset is measured from the beam's begin node.
            foreach (var edge in _parent.Edges)
            {
                if (edge.ID == _edgeId)
                {
                    distance += edge.Distance;
                    break;
                }
            }
            double x1 = bp.x;
            double y1 = bp.y;
            double z1 = bp.z;
            var beamV = new Vect3(ep.x - x1, ep.y - y1, ep.z - z1);
            var beamNormalV = Vect3.Normalize(beamV);
            var pointPosition = new Vect3(beamNormalV.x * distance + x1, beamNormalV.y * distance + y1, beamNormalV.z * distance + z1);
            return pointPosition;
        }

        /// <summary>
        /// Only the offset is replaced; _edgeId and the parent beam are kept.
        /// </summary>
        public unsafe void MoveByStartPoint(H_Point3D* newStartPoint)
        {
            _distance = GetDistanceFromNewStartPoint(newStartPoint);
        }

        /// <summary>
        /// The load is first removed from its current parent's list, so it never stays listed on
        /// two beams. The distance is taken from the begin node's x, y, z fields to _savedPosition.
        /// </summary>
        public void Update(Static3DFramework framework)
        {
            var distance = 0.0;
            StaticBeam beamForPointLoad = null;
            if (_parent.PointLoads.Contains(this))
            {
                _parent.PointLoads.Remove(this);
            }
            foreach (var beam in framework.Beams)
            {
                var beginPosition = beam._begin.GetPosition();
                var endPosition = beam._end.GetPosition();
                if (IsPointOnLine(_savedPosition, beginPosition, endPosition))
                {
                    beamForPointLoad = beam;
                    var startNode = beam._begin;
                    var z = startNode.z - _savedPosition.z;
                    var y = startNode.y - _savedPosition.y;
                    var length = new Vect3(startNode.x - _savedPosition.x, y, z).Length;
                    distance = length;
                    break;
                }
            }

            if (beamForPointLoad != null)
            {
                // The offset is stored relative to the chosen edge. Example: 7 from the begin node
                // on an edge at Distance 5 leaves _distance at 2.
                var edgeForPointLoad = beamForPointLoad.GetEdgeByDistance(distance);
                if (edgeForPointLoad != null)
                {
                    _edgeId = edgeForPointLoad.ID;
                    _parent = beamForPointLoad;
                    beamForPointLoad.PointLoads.Add(this);
                    _distance = distance - edgeForPointLoad.Distance;
                }
                else
                {
                    if (_parent.PointLoads.Contains(this))
                    {
                        _parent.PointLoads.Remove(this);
                    }
                    framework.PointLoads.Remove(this);
                }
            }
            else
            {
                if (_parent.PointLoads.Contains(this))
                {
                    _parent.PointLoads.Remove(this);
                }
                framework.PointLoads.Remove(this);
            }
        }

        public bool HaveParent => _parent != null;

        public double Distance { get => _distance; set => _distance = value; }
        public int EdgeId { get => _edgeId; set => _edgeId = value; }
        public int ID { get => _id; set => _id = value; }
        public double FX { get => _fx; set => _fx = value; }
        public double FY { get => _fy; set => _fy = value; }
        public double FZ { get => _fz; set => _fz = value; }
        public double MX { get => _mx; set => _mx = value; }
        public double MY { get => _my; set => _my = value; }
        public double MZ { get => _mz; set => _mz = value; }

        /// <summary>
        /// Tests whether the point lies on the segment, not the infinite line, by comparing the
        /// summed distances to both ends with the segment length. Example: ends (0,0,0) and
        /// (10,0,0) with point (4,0,0) give 4+6=10, so true. Point (5,3,0) gives about 11.66, so
        /// false.
        /// </summary>
        private bool IsPointOnLine(Vect3 point, Vect3 linePoint1, Vect3 linePoint2)
        {
            var v1 = new Vect3(linePoint1.x - point.x, linePoint1.y - point.y, linePoint1.z - point.z);
            var v2 = new Vect3(linePoint2.x - point.x, linePoint2.y - point.y, linePoint2.z - point.z);
            var v1v2 = new Vect3(linePoint1.x - linePoint2.x, linePoint1.y - linePoint2.y, linePoint1.z - linePoint2.z);

            var sum = v2.Length + v1.Length;
            // The fixed 0.1 tolerance is in model units and does not scale with beam length.
            return (System.Math.Abs(sum - v1v2.Length) < 0.1) ? true : false;
        }
    }
}
