/*
 * Holds a serializable name and value pair with an InstanceBased flag. The value is typed as
 * object, so any payload type can be stored.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROAttribute
    {
        private string m_Name;
        private object m_Value;
        private bool m_InstanceBased;

        public DRAVATROAttribute()
        {
            m_Name = "";
            m_Value = null;
            m_InstanceBased = false;
        }

        /// <summary>
        /// Stores the arguments as given, without checks, so name and value may both be null.
        /// </summary>
        public DRAVATROAttribute(string name, object value, bool instanceBased)
        {
            m_Name = name;
            m_Value = value;
            m_InstanceBased = instanceBased;
        }

        [DataMemberAttribute]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Typed object, so the data contract serializer can only write values whose types it
        /// knows.
        /// </summary>
        [DataMemberAttribute]
        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        [DataMemberAttribute]
        public bool InstanceBased
        {
            get
            {
                return m_InstanceBased;
            }
            set
            {
                m_InstanceBased = value;
            }
        }
    }
}
