using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    /// <summary>
    /// One plane of the shape (a pane, a facade): its corner nodes in order around it and the
    /// beams that lie in it.
    /// </summary>
    public class StaticPanel
    {
        private int _id;
        private List<StaticNode> _corners;
        private List<StaticBeam> _beams;

        public StaticPanel(int id)
        {
            _id = id;
            _corners = new List<StaticNode>();
            _beams = new List<StaticBeam>();
        }

        public int ID { get { return _id; } set { _id = value; } }
        public List<StaticNode> Corners { get { return _corners; } set { _corners = value; } }
        public List<StaticBeam> Beams { get { return _beams; } set { _beams = value; } }

        /// <summary>
        /// Takes up the framework's beams of this panel, as they are after beams were split or
        /// merged.
        /// </summary>
        internal void Update(Static3DFramework framework)
        {
            _beams = new List<StaticBeam>();
            foreach (StaticBeam beam in framework.Beams)
            {
                if (beam._panelID == _id)
                {
                    _beams.Add(beam);
                }
            }
        }
    }
}
