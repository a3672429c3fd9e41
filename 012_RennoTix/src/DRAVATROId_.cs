using System;
using System.Runtime.Serialization;

namespace RennoTix
{
    /// <summary>
    /// Hierarchical id made of a local part, an optional parent id and an object type.
    /// </summary>
    [DataContractAttribute]
	public class DRAVATROId_
	{
        // m_LocalId is the id of the object, for example 1.1.1, 1.1.1.1, etc.
        [DataMemberAttribute]
        private string m_LocalId;

        // in the case of nodes this is the project or construction.
        // in the case of constructions this is also a construction or project.
        [DataMemberAttribute]
        private DRAVATROId_ m_ParentId;

        /// <summary>
        /// The empty reference gets AmadeusObjectType.DRAVATROType_Null.
        /// </summary>
        [DataMemberAttribute]
        private AmadeusObjectType m_Type;

        /**
         The default constructor creates an empty reference to nothing
         */
        public DRAVATROId_()
		{
            m_LocalId = "";
            m_ParentId = null;
            m_Type = AmadeusObjectType.DRAVATROType_Null;
		}

        public DRAVATROId_(DRAVATROId_ parentId, string localId, AmadeusObjectType objectType)
        {
            m_ParentId = parentId;
            m_LocalId = localId;
            m_Type = objectType;
        }

        public DRAVATROId_(string localId, AmadeusObjectType objectType)
        {
            m_ParentId = null;
            m_LocalId = localId;
            m_Type = objectType;
        }

        /// <summary>
        /// No setter, so only the constructors and deserialization assign it.
        /// </summary>
        public string LocalId
        {
            get
            {
                return m_LocalId;
            }
        }

        public DRAVATROId_ ParentId
        {
            get
            {
                return m_ParentId;
            }
            set
            {
                m_ParentId = value;
            }
        }

        public AmadeusObjectType Type
        {
            get
            {
                return m_Type;
            }
        }

        /// <summary>
        /// Joins local ids from the root down with ':'. For example, "1", then "1.1", then "1.1.1"
        /// gives "1:1.1:1.1.1". The parent chain must end in null, or this loops forever.
        /// </summary>
        public string GlobalId()
        {
            string globalId = m_LocalId;
            DRAVATROId_ parentId = m_ParentId;
            while (parentId != null)
            {
                globalId = parentId.LocalId + ":" + globalId;
                parentId = parentId.ParentId;
            }
            return globalId;
        }

	}
}
