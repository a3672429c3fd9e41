using System.Collections.Generic;

namespace WindLoad
{
    /// <summary>
    /// A department (or state) or one of its cantons (or districts): an id, a display name, the
    /// translation code, the wind zone and the snow zone, and the altitude range the canton
    /// covers. A department holds its cantons.
    /// </summary>
    internal class HN_Department
    {
        private readonly int m_id;
        private readonly string m_name;
        private readonly string m_code;
        private readonly int m_zone;
        private readonly int m_snowZone;
        private readonly double m_minAltitude;
        private readonly double m_maxAltitude;
        private readonly List<HN_Department> m_districts = new List<HN_Department>();

        /// <summary>
        /// Without an altitude pair the canton covers the views' default range, 0 to 100000.
        /// </summary>
        public HN_Department(int id, string name, string code, int zone, int snowZone = 0)
            : this(id, name, code, zone, snowZone, 0.0, 100000.0)
        {
        }

        public HN_Department(int id, string name, string code, int zone, int snowZone, double minAltitude, double maxAltitude)
        {
            m_id = id;
            m_name = name;
            m_code = code;
            m_zone = zone;
            m_snowZone = snowZone;
            m_minAltitude = minAltitude;
            m_maxAltitude = maxAltitude;
        }

        public void AddDistricts(HN_Department district)
        {
            m_districts.Add(district);
        }

        public List<HN_Department> GetDistricts()
        {
            return m_districts;
        }

        public int GetId() { return m_id; }

        public string getName() { return m_name; }

        public string getCode() { return m_code; }

        /// <summary>The wind zone (for France the wind region, 1 to 4).</summary>
        public int getZone() { return m_zone; }

        /// <summary>The snow zone (for France the snow region, 1 = A1 to 8 = E).</summary>
        public int getSnowZone() { return m_snowZone; }

        public double GetMinAltitude() { return m_minAltitude; }

        public double GetMaxAltitude() { return m_maxAltitude; }
    }
}
