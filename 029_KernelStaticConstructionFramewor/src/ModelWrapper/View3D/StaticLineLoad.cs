namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    /// <summary>
    /// A load spread over a stretch of a beam, from StartX to EndX along it, growing from StartLoad
    /// to EndLoad (the same for a plain load).
    /// </summary>
    public class StaticLineLoad
    {
        private int _id;
        private StaticBeam _parent;

        public StaticLineLoad(int id, StaticBeam parent)
        {
            _id = id;
            _parent = parent;
            IsVertical = true;
            IsPlain = true;
        }

        public int ID { get { return _id; } set { _id = value; } }
        public StaticBeam Parent { get { return _parent; } set { _parent = value; } }
        public double StartX { get; set; }
        public double EndX { get; set; }
        public double StartLoad { get; set; }
        public double EndLoad { get; set; }
        public bool IsVertical { get; set; }
        public bool IsPlain { get; set; }
    }
}
