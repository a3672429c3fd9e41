using System.Collections.Generic;

namespace WindLoad
{
    /// <summary>
    /// The departments with their cantons, filled by FillData when created.
    /// </summary>
    internal class HN_FranceDepartments
    {
        protected List<HN_Department> m_departments = new List<HN_Department>();

        public HN_FranceDepartments()
        {
            FillData();
        }

        /// <summary>
        /// A wind-only canton table is not among the program's files; the wind-and-snow table
        /// gives every canton its wind region too, so the plain list takes its entries.
        /// </summary>
        protected virtual void FillData()
        {
            m_departments.AddRange(new HN_FranceDepartmentsWindAndSnow().GetDepartmentsList());
        }

        public List<HN_Department> GetDepartmentsList()
        {
            return m_departments;
        }

        /// <summary>The cantons of the department, or an empty list for an unknown id.</summary>
        public List<HN_Department> GetCantonsList(int departmentId)
        {
            foreach (HN_Department department in m_departments)
            {
                if (department.GetId() == departmentId)
                    return department.GetDistricts();
            }
            return new List<HN_Department>();
        }

        /// <summary>The first canton with the id, in department order, or null.</summary>
        public HN_Department GetCanton(int cantonId)
        {
            foreach (HN_Department department in m_departments)
            {
                foreach (HN_Department canton in department.GetDistricts())
                {
                    if (canton.GetId() == cantonId)
                        return canton;
                }
            }
            return null;
        }
    }
}
