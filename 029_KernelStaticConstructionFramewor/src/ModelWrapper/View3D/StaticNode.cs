using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    /// <summary>
    /// A point of the statics model: the beams that pass through it, the edges that end in it and
    /// the supports on it.
    /// </summary>
    public class StaticNode
    {
        private int _id;
        private double _x;
        private double _y;
        private double _z;
        private List<StaticBeam> _connectedBeams;
        private List<StaticEdge> _connectedEdges;
        private List<StaticSupport> _connectedSupports;

        public StaticNode(int id)
        {
            _id = id;
            _connectedBeams = new List<StaticBeam>();
            _connectedEdges = new List<StaticEdge>();
            _connectedSupports = new List<StaticSupport>();
        }

        public int ID { get { return _id; } set { _id = value; } }
        public double x { get { return _x; } set { _x = value; } }
        public double y { get { return _y; } set { _y = value; } }
        public double z { get { return _z; } set { _z = value; } }
        public List<StaticBeam> ConnectedBeams { get { return _connectedBeams; } }
        public List<StaticEdge> ConnectedEdges { get { return _connectedEdges; } }
        public List<StaticSupport> ConnectedSupports { get { return _connectedSupports; } }

        public Vect3 GetPosition()
        {
            return new Vect3(_x, _y, _z);
        }

        public void SetPosition(Vect3 position)
        {
            _x = position.x;
            _y = position.y;
            _z = position.z;
        }

        /// <summary>
        /// The node belongs to every beam that ends in it or passes through it (within 0.1).
        /// </summary>
        internal void UpdateConnections(List<StaticBeam> beams)
        {
            _connectedBeams.Clear();
            foreach (StaticBeam beam in beams)
            {
                if (beam._begin == this || beam._end == this || IsOnSegment(beam._begin.GetPosition(), beam._end.GetPosition()))
                {
                    _connectedBeams.Add(beam);
                }
            }
        }

        /// <summary>
        /// The node holds every edge of the beams that begins or ends in it.
        /// </summary>
        internal void UpdateEdgesConnections(List<StaticBeam> beams)
        {
            _connectedEdges.Clear();
            foreach (StaticBeam beam in beams)
            {
                foreach (StaticEdge edge in beam.Edges)
                {
                    if (edge.BeginNode == this || edge.EndNode == this)
                    {
                        _connectedEdges.Add(edge);
                    }
                }
            }
        }

        /// <summary>
        /// A node that no beam passes through and no support stands on leaves the framework.
        /// </summary>
        internal void Update(Static3DFramework framework)
        {
            if (_connectedBeams.Count == 0 && _connectedSupports.Count == 0)
            {
                framework.Nodes.Remove(this);
            }
        }

        internal void Update(Static3DFramework framework, int index)
        {
            if (_connectedBeams.Count == 0 && _connectedSupports.Count == 0)
            {
                framework.Nodes.RemoveAt(index);
            }
        }

        /// <summary>
        /// Moves the node's (y, z) onto the panel's line through start along the unit direction,
        /// so every node of a panel lies exactly in the panel's plane.
        /// </summary>
        internal void IncreasePrecisionYZ(Vect2 start, Vect2 direction)
        {
            double t = (_y - start.x) * direction.x + (_z - start.y) * direction.y;
            _y = start.x + direction.x * t;
            _z = start.y + direction.y * t;
        }

        private bool IsOnSegment(Vect3 p1, Vect3 p2)
        {
            Vect3 position = GetPosition();
            return System.Math.Abs((p1 - position).Length + (p2 - position).Length - (p1 - p2).Length) < 0.1;
        }
    }
}
