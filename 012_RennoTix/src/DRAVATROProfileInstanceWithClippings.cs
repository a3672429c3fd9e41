/*
 * Describes one profile placed along an edge: item number, start and end points, rotation angle,
 * insert offset, and mirrored and main flags. It also holds three separate ordered lists of
 * planes: clipping planes, start partitions and end partitions. Each list has its own Add, Count,
 * Get and Remove methods that work by index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROProfileInstanceWithClippings
    {
        /// <summary>
        /// The three lists are independent, so an index in one has no relation to the same index in
        /// another.
        /// </summary>
        [DataMemberAttribute]
        private List<Plane> m_ClippingPlanes;
        [DataMemberAttribute]
        private List<Plane> m_StartClippingPartitions;
        [DataMemberAttribute]
        private List<Plane> m_EndClippingPartitions;
        private string m_ProfileItemNumber;
        /// <summary>
        /// StartPoint and EndPoint are set by neither constructor, so they stay null until
        /// assigned.
        /// </summary>
        private Point3d m_StartPoint;
        private Point3d m_EndPoint;
        private bool m_IsMainProfile;
        private bool m_Mirrored;
        private double m_RotationAngle;
        private Vector3d m_InsertOffset;

        public DRAVATROProfileInstanceWithClippings()
        {
            m_ClippingPlanes = new List<Plane>();
            m_StartClippingPartitions = new List<Plane>();
            m_EndClippingPartitions = new List<Plane>();
            m_ProfileItemNumber = "";
            // Defaults to true here, while DRAVATROProfileType defaults IsMainProfile to false.
            m_IsMainProfile = true;
            m_Mirrored = false;
            m_RotationAngle = 0.0;
            m_InsertOffset = new Vector3d();
        }

        /// <summary>
        /// Unlike the default constructor, this leaves InsertOffset null. RotationAngle stays at
        /// the field default of 0.0.
        /// </summary>
        public DRAVATROProfileInstanceWithClippings(string profileItemNumber)
        {
            m_ClippingPlanes = new List<Plane>();
            m_StartClippingPartitions = new List<Plane>();
            m_EndClippingPartitions = new List<Plane>();
            m_ProfileItemNumber = profileItemNumber;
            m_IsMainProfile = true;
            m_Mirrored = false;
        }

        [DataMemberAttribute]
        public string ProfileItemNumber
        {
            get
            {
                return m_ProfileItemNumber;
            }
            set
            {
                m_ProfileItemNumber = value;
            }
        }

        [DataMemberAttribute]
        public Point3d StartPoint
        {
            get
            {
                return m_StartPoint;
            }
            set
            {
                m_StartPoint = value;
            }
        }

        [DataMemberAttribute]
        public Point3d EndPoint
        {
            get
            {
                return m_EndPoint;
            }
            set
            {
                m_EndPoint = value;
            }
        }

        [DataMemberAttribute]
        public double RotationAngle
        {
            get
            {
                return m_RotationAngle;
            }
            set
            {
                m_RotationAngle = value;
            }
        }

        [DataMemberAttribute]
        public Vector3d InsertOffset
        {
            get
            {
                return m_InsertOffset;
            }
            set
            {
                m_InsertOffset = value;
            }
        }

        [DataMemberAttribute]
        public bool IsMainProfile
        {
            get
            {
                return m_IsMainProfile;
            }
            set
            {
                m_IsMainProfile = value;
            }
        }

        [DataMemberAttribute]
        public bool Mirrored
        {
            get
            {
                return m_Mirrored;
            }
            set
            {
                m_Mirrored = value;
            }
        }

        /// <summary>
        /// Appends with no duplicate check and keeps insertion order.
        /// </summary>
        public void AddClippingPlane(Plane cutPlane)
        {
            m_ClippingPlanes.Add(cutPlane);
        }

        public int CountClippingPlanes()
        {
            return m_ClippingPlanes.Count;
        }

        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException. The same holds for the start
        /// and end partition getters.
        /// </summary>
        public Plane GetClippingPlaneAt(int index)
        {
            return m_ClippingPlanes.ElementAt(index);
        }

        /// <summary>
        /// Later planes shift down by one index.
        /// </summary>
        public void RemoveClippingPlaneAt(int index)
        {
            m_ClippingPlanes.RemoveAt(index);
        }

        /// <summary>
        /// Fills the start-partition list, which is separate from the clipping planes.
        /// </summary>
        public void AddStartPartitioningPlane(Plane cutPlane)
        {
            m_StartClippingPartitions.Add(cutPlane);
        }

        public int CountStartPartitioningPlanes()
        {
            return m_StartClippingPartitions.Count;
        }

        public Plane GetStartPartitioningPlaneAt(int index)
        {
            return m_StartClippingPartitions.ElementAt(index);
        }

        public void RemoveStartPartitioningPlaneAt(int index)
        {
            m_StartClippingPartitions.RemoveAt(index);
        }

        /// <summary>
        /// Fills the end-partition list, which is separate from the other two.
        /// </summary>
        public void AddEndPartitioningPlane(Plane cutPlane)
        {
            m_EndClippingPartitions.Add(cutPlane);
        }

        public int CountEndPartitioningPlanes()
        {
            return m_EndClippingPartitions.Count;
        }

        public Plane GetEndPartitioningPlaneAt(int index)
        {
            return m_EndClippingPartitions.ElementAt(index);
        }

        public void RemoveEndPartitioningPlaneAt(int index)
        {
            m_EndClippingPartitions.RemoveAt(index);
        }
    }
}
