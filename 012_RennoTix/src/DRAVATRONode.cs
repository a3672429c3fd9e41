/*
 * A point that belongs to a construction and that edges refer to by LocalId. Position stays null
 * until it is assigned.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATRONode : DRAVATROIdentifiableObject
	{
        private Point3d m_Position;

        public DRAVATRONode()
        {
            m_Position = null;    
        }

        [DataMemberAttribute]
        public Point3d Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
            }
        }
	}
}
