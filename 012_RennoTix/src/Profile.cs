/*
 * Groups material polylines under one normal vector into a serializable profile, with list-style
 * add, count, get and remove by index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


/// <summary>
///   Profile beinhaltet
///   Rahmen
///   Schlössern
///   Friese
///   Abdeckleisten
///   usw.
/// </summary>

namespace RennoTix
{
    [DataContract]
    public class Profile
    {

        /// <summary>
        /// Starts as the Z axis; it is serialized through the Normal property rather than through
        /// this field.
        /// </summary>
        private Vector3d m_Normal;

        [DataMember]
        private List<PolylineWithMaterial> m_Polylines;

        public Profile()
        {
            m_Polylines = new List<PolylineWithMaterial>();
            //Normal: Z- Achse (Senkrecht zum ebenen Profil).
            m_Normal = Vector3d.ZAxis();
        }

        public void AddPolyline(PolylineWithMaterial polyline)
        {
            m_Polylines.Add(polyline);
        }

        public int Count()
        {
            return m_Polylines.Count;
        }

        /// <summary>
        /// ElementAt on a list indexes it directly, so an index outside 0 to Count()-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PolylineWithMaterial GetPolylineAt(int index)
        {
            return m_Polylines.ElementAt(index);
        }
        public void RemovePolylineAt(int index)
        {
            m_Polylines.RemoveAt(index);
        }

        [DataMember]
        public Vector3d Normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

    }
}
