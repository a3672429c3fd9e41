using System.Runtime.Serialization;

namespace RennoTix
{
    /// <summary>
    /// Named material with a type string and a color. Base class of DRAVATROMaterialLayer.
    /// </summary>
    [DataContractAttribute]
	public class DRAVATROMaterial
	{
        private string m_MaterialName;
        private string m_MaterialType;
        private DRAVATROColor m_MaterialColor;

        /// <summary>
        /// Defaults are an empty name, type "panel" and a black color.
        /// </summary>
        public DRAVATROMaterial()
		{
            m_MaterialName = "";
            m_MaterialType = "panel";
            m_MaterialColor = new DRAVATROColor();
        }

        /// <summary>
        /// The color is stored as given, so later changes to that DRAVATROColor instance show in
        /// this material.
        /// </summary>
        public DRAVATROMaterial(string name, string type, DRAVATROColor color)
		{
            m_MaterialName = name;
            m_MaterialType = type;
            m_MaterialColor = color;
        }

        [DataMemberAttribute]
        public string MaterialName
        {
            get
            {
                return m_MaterialName;
            }
            set
            {
                m_MaterialName = value;
            }
        }


        [DataMemberAttribute]
        public string MaterialType
        {
            get
            {
                return m_MaterialType;
            }
            set
            {
                m_MaterialType = value;
            }
        }


        [DataMemberAttribute]
        public DRAVATROColor MaterialColor
        {
            get
            {
                return m_MaterialColor;
            }
            set
            {
                m_MaterialColor = value;
            }
        }
	}
}
