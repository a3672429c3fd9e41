using System;
using System.Collections.Generic;

namespace WindLoad
{
    /// <summary>
    /// The German states for the standard method's state and city lists. The district table
    /// with each district's wind zone is not among the program's files: the states hold no
    /// districts, so the zone is chosen with the zone buttons or the map.
    /// </summary>
    internal class HN_GermanDepartments : HN_FranceDepartments, IDisposable
    {
        protected override void FillData()
        {
            string[] states =
            {
                "Baden-Württemberg", "Bayern", "Berlin", "Brandenburg", "Bremen", "Hamburg", "Hessen",
                "Mecklenburg-Vorpommern", "Niedersachsen", "Nordrhein-Westfalen", "Rheinland-Pfalz",
                "Saarland", "Sachsen", "Sachsen-Anhalt", "Schleswig-Holstein", "Thüringen"
            };
            for (int i = 0; i < states.Length; i++)
                m_departments.Add(new HN_Department(i + 1, "__" + states[i], "STATE_" + states[i].ToUpperInvariant(), 0, 0));
        }

        public List<HN_Department> GetDistrictList(int stateId)
        {
            return GetCantonsList(stateId);
        }

        public HN_Department GetDistrict(int districtId)
        {
            return GetCanton(districtId);
        }

        public void Dispose()
        {
            m_departments.Clear();
        }
    }
}
