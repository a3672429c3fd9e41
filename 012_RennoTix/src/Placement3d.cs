using System.Runtime.Serialization;

namespace RennoTix
{
    /// <summary>
    /// Local coordinate system of a construction or filler: an origin and its three axes. The
    /// default is the world system, origin 0 and the X, Y and Z axes.
    /// </summary>
    [DataContract]
    public class Placement3d
    {
        private Point3d m_Origin;
        private Vector3d m_XAxis;
        private Vector3d m_YAxis;
        private Vector3d m_ZAxis;

        public Placement3d()
            : this(new Point3d(), Vector3d.XAxis(), Vector3d.YAxis(), Vector3d.ZAxis())
        {
        }

        public Placement3d(Point3d origin, Vector3d xAxis, Vector3d yAxis, Vector3d zAxis)
        {
            m_Origin = origin;
            m_XAxis = xAxis;
            m_YAxis = yAxis;
            m_ZAxis = zAxis;
        }

        [DataMember]
        public Point3d Origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        [DataMember]
        public Vector3d XAxis
        {
            get { return m_XAxis; }
            set { m_XAxis = value; }
        }

        [DataMember]
        public Vector3d YAxis
        {
            get { return m_YAxis; }
            set { m_YAxis = value; }
        }

        [DataMember]
        public Vector3d ZAxis
        {
            get { return m_ZAxis; }
            set { m_ZAxis = value; }
        }
    }
}
