/*
 * Extends DRAVATROMaterial with a layer thickness. DRAVATROFiller stacks these layers in order.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROMaterialLayer : DRAVATROMaterial
    {
        private double m_LayerThickness;

        /// <summary>
        /// Thickness starts at 0.0, and the base gives an empty name, type "panel" and black.
        /// </summary>
        public DRAVATROMaterialLayer()
           : base()
        {
            m_LayerThickness = 0.0;
        }

        /// <summary>
        /// Thickness is stored unchecked, so zero or negative values are kept.
        /// </summary>
        public DRAVATROMaterialLayer(string name, string type, DRAVATROColor color, double thickness)
            : base(name, type, color)
        {
            m_LayerThickness = thickness;
        }

        [DataMemberAttribute]
        public double LayerThickness
        {
            get
            {
                return m_LayerThickness;
            }
            set
            {
                m_LayerThickness = value;
            }
        }

    }
}
