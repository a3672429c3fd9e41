/*
 * Describes a profile type by item number, with its Profile, an Inside direction vector and a
 * main-profile flag. DRAVATROProfileInstanceWithClippings refers to a profile by the string
 * ProfileItemNumber, and nothing in this class links the two.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROProfileType
    {
        private string m_ItemNumber;
        private Profile m_Profile;
        private Vector3d m_Inside;
        private bool m_IsMainProfile;

        /// <summary>
        /// Both constructors set Inside to Vector3d.YAxis(), and Profile stays null until assigned.
        /// IsMainProfile defaults to false, unlike DRAVATROProfileInstanceWithClippings.
        /// </summary>
        public DRAVATROProfileType()
        {
            m_ItemNumber = "";
            m_Inside = Vector3d.YAxis();
            m_IsMainProfile = false;
        }

        /// <summary>
        /// The item number is stored unchecked, so it may be null or empty.
        /// </summary>
        public DRAVATROProfileType(string itemNumber, bool isMainProfile)
        {
            m_ItemNumber = itemNumber;
            m_IsMainProfile = isMainProfile;
            m_Inside = Vector3d.YAxis();
        }

        [DataMemberAttribute]
        public string ItemNumber
        {
            get 
            { 
                return m_ItemNumber;
            }
            set 
            {
                m_ItemNumber = value;
            }
        }
        
        [DataMemberAttribute]
        public Profile Profile
        {
            get
            {
                return m_Profile;
            }
            set
            {
                m_Profile = value;
            }
        }

        /// <summary>
        /// The setter accepts any vector, including null, and does no normalization.
        /// </summary>
        [DataMemberAttribute]
        public Vector3d Inside
        {
            get
            {
                return m_Inside;
            }
            set
            {
                m_Inside = value;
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
    }
}
