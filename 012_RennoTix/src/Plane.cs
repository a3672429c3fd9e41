using System.Runtime.Serialization;

namespace RennoTix
{
    /// <summary>
    /// Clipping or partitioning plane of a profile instance: a point on the plane and its normal.
    /// </summary>
    [DataContract]
    public class Plane
    {
        private Point3d m_Origin;
        private Vector3d m_Normal;

        [DataMember]
        public Point3d Origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        [DataMember]
        public Vector3d Normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }
    }
}
