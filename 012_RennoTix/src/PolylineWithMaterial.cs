/*
 * Extends the polyline with a material, so that its segments, layer name and closed flag are
 * serialized together with a DRAVATROMaterial value.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContract]
    public class PolylineWithMaterial : Polyline3d
    {
        private DRAVATROMaterial m_Material;

        public PolylineWithMaterial()
        {
            m_Material = new DRAVATROMaterial();
        }

        [DataMember]
        public DRAVATROMaterial Material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }
    }
}
