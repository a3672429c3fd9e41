/*
 * Gives an identifiable object an ordered attribute list. Entries keep insertion order, and
 * duplicate names or instances are allowed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROAttributableObject : DRAVATROIdentifiableObject
    {
        [DataMemberAttribute]
        private List<DRAVATROAttribute> m_Attributes;

        public DRAVATROAttributableObject()
        {
            m_Attributes = new List<DRAVATROAttribute>();
        }

        public void AddAttribute(DRAVATROAttribute attribute)
        {
            // The list can be null on a deserialized object whose payload lacks it, because
            // constructors do not run then. Adding recreates the list.
            if (m_Attributes == null)
                m_Attributes = new List<DRAVATROAttribute>();
            m_Attributes.Add(attribute);
        }

        public int CountAttributes()
        {
            // Treats a null list as empty.
            if (m_Attributes == null)
            {
                return 0;
            }
            else
                return m_Attributes.Count;
        }

        /// <summary>
        /// Unlike Add and Count, this and RemoveAttributeAt have no null guard. An out-of-range
        /// index throws ArgumentOutOfRangeException.
        /// </summary>
        public DRAVATROAttribute GetAttributeAt(int index)
        {
            return m_Attributes.ElementAt(index);
        }

        public void RemoveAttributeAt(int index)
        {
            m_Attributes.RemoveAt(index);
        }

    }

}
