/*
 * Base for objects that have a LocalId and a link to a parent object. GlobalId joins the local ids
 * from the root down to this object. IsReference = true makes the data contract serializer keep
 * shared references, which the back-pointing Parent links need.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute(IsReference = true)]
    public abstract class DRAVATROIdentifiableObject 
    {
        private string m_LocalId;
        private DRAVATROIdentifiableObject m_ParentObject;

        public DRAVATROIdentifiableObject()
        {
            m_LocalId = "";
            m_ParentObject = null;
        }

        /// <summary>
        /// Prepends each ancestor's LocalId with a colon until it reaches an object with a null
        /// Parent. Example: node "1" in construction "A" nested in construction "P" gives "P:A:1".
        /// The Parent chain must not loop, or this never returns.
        /// </summary>
        public string GlobalId()
        {
            string s = m_LocalId;
            DRAVATROIdentifiableObject p = m_ParentObject;
            while (p != null)
            {
                s = p.LocalId + ":" + s;
                p = p.Parent;
            }
            return s;
        }

        [DataMemberAttribute]
        public string LocalId
        {
            get
            {
                return m_LocalId;
            }
            set
            {
                m_LocalId = value;
            }
        }

        [DataMemberAttribute]
        public DRAVATROIdentifiableObject Parent
        {
            get
            {
                return m_ParentObject;
            }
            set
            {
                m_ParentObject = value;
            }
        }
    }
}
