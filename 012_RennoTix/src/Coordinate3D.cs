/*
 * Stores a serializable 3D point as three doubles and compares two points within a fixed distance
 * tolerance. The comparison uses squared distance against a squared tolerance, so no square root
 * is taken.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class Coordinate3D
    {
        private const double c_DistEpsilon = 0.00001;
        /// <summary>
        /// Squared once so IsEqual can compare it directly with a sum of squared differences.
        /// 0.00001 squared is 1e-10.
        /// </summary>
        private const double c_SquareEpsilon = c_DistEpsilon * c_DistEpsilon;
        private double m_X;
        private double m_Y;
        private double m_Z;

        /// <summary>
        /// Protected, so outside code cannot create a bare instance with new; only derived types
        /// call it.
        /// </summary>
        protected Coordinate3D()
        {
            m_X = 0.0;
            m_Y = 0.0;
            m_Z = 0.0;
        }

        [DataMemberAttribute]
        public double X
        {
            get
            {
                return m_X;
            }
            set
            {
                m_X = value;
            }
        }

        [DataMemberAttribute]
        public double Y
        {
            get
            {
                return m_Y;
            }
            set
            {
                m_Y = value;
            }
        }

        [DataMemberAttribute]
        public double Z
        {
            get
            {
                return m_Z;
            }
            set
            {
                m_Z = value;
            }
        }

        /// <summary>
        /// Throws NullReferenceException if coordinate is null. Example: differences of 0.000003 in
        /// X and 0.000004 in Y give ds 2.5e-11, which is within 1e-10, so the points are equal. A
        /// difference of 0.00002 in X alone gives 4e-10, so they are not.
        /// </summary>
        public bool IsEqual(Coordinate3D coordinate)
        {
            double dx = coordinate.X - m_X;
            double dy = coordinate.Y - m_Y;
            double dz = coordinate.Z - m_Z;
            double ds = (dx * dx) + (dy * dy) + (dz * dz);

            return ds <= c_SquareEpsilon;
        }

        public double DistanceEpsilon()
        {
            return c_DistEpsilon;
        }
    }
}
