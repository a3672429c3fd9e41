namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    /// <summary>
    /// The part of a beam between two neighbouring nodes on it.
    /// </summary>
    public class StaticEdge
    {
        private int _id;
        private StaticBeam _parent;
        private StaticNode _begin;
        private StaticNode _end;

        public StaticEdge(StaticBeam parent, StaticNode begin, StaticNode end)
        {
            _parent = parent;
            _begin = begin;
            _end = end;
        }

        public int ID { get { return _id; } set { _id = value; } }
        public StaticNode BeginNode { get { return _begin; } }
        public StaticNode EndNode { get { return _end; } }

        public StaticBeam GetParent()
        {
            return _parent;
        }

        /// <summary>
        /// The edge's length.
        /// </summary>
        public double Size
        {
            get { return (_end.GetPosition() - _begin.GetPosition()).Length; }
        }

        /// <summary>
        /// How far along its beam the edge begins.
        /// </summary>
        public double Distance
        {
            get { return (_begin.GetPosition() - _parent._begin.GetPosition()).Length; }
        }
    }
}
