/*
 * Pairs a point with a bulge value as one vertex entry of a polyline; both are serialized through
 * their properties.
 */
using System.Runtime.Serialization;


namespace RennoTix
{                
    [DataContract]
    public class Segment3d
    {

        private Point3d m_Point;
        private double  m_Bulge;

        public Segment3d( Point3d point, double bulge )
        {

            m_Point   = point;
            m_Bulge = bulge;

        }

        /// <summary>
        /// Builds a new segment from Point3d.Clone of the point and the same bulge number.
        /// </summary>
        public Segment3d Clone()
        {
            return new Segment3d(m_Point.Clone(),m_Bulge);

        }

        [DataMember]
        public Point3d Point
        {
            get { return m_Point; } 
            set { m_Point = value; }
        }

        [DataMember]
        public double Buldge
        {
            get { return m_Bulge; }
            set { m_Bulge = value; }
        }

    }
}
