/*
 * Plain value holder for one profile: a list of designations plus section, IX, IY, WX, WY, E, unit
 * weight, resistance, Poisson, a material byte and four further IX values, all read and written
 * through get/set pairs. The designation constructor zeroes every number, and the copy constructor
 * duplicates the designation list, so the copy and the source can gain designations independently.
 * GetDestignation joins all designations into one display string. The parameterless constructor
 * leaves the designation list null, so calling a designation getter or copying such an object
 * fails until a list is present.
 */
using System;
using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    public class StaticResourcesProfileData
    {
        private List<string> allDesignations;
        private double section;
        private double IX;
        private double IY;
        private double WX;
        private double WY;
        private double E;
        private double UnitWeigth;
        private double Resistance;
        private double Poisson;
        private byte Material;
        private double IX_0_2500;
        private double IX_2500_3000;
        private double IX_3000_4000;
        private double IX_4000_Inf;

        /// <summary>
        /// Every numeric field keeps the default 0, and allDesignations stays null.
        /// </summary>
        public StaticResourcesProfileData()
        {
        }

        /// <summary>
        /// A new list is built from the source's list, so the source must have one; the numbers are
        /// copied by value.
        /// </summary>
        public StaticResourcesProfileData(StaticResourcesProfileData staticResourcesProfileData)
        {
            allDesignations = new List<string>(staticResourcesProfileData.allDesignations);
            section = staticResourcesProfileData.section;
            IX = staticResourcesProfileData.IX;
            IY = staticResourcesProfileData.IY;
            WX = staticResourcesProfileData.WX;
            WY = staticResourcesProfileData.WY;
            E = staticResourcesProfileData.E;
            UnitWeigth = staticResourcesProfileData.UnitWeigth;
            Resistance = staticResourcesProfileData.Resistance;
            Poisson = staticResourcesProfileData.Poisson;
            Material = staticResourcesProfileData.Material;
            IX_0_2500 = staticResourcesProfileData.IX_0_2500;
            IX_2500_3000 = staticResourcesProfileData.IX_2500_3000;
            IX_3000_4000 = staticResourcesProfileData.IX_3000_4000;
            IX_4000_Inf = staticResourcesProfileData.IX_4000_Inf;
        }

        /// <summary>
        /// Starts with exactly one designation and every property at zero, ready to be filled
        /// through the setters.
        /// </summary>
        public StaticResourcesProfileData(string designation)
        {
            allDesignations = new List<string>();
            allDesignations.Add(designation);
            section = 0.0;
            IX = 0.0;
            IY = 0.0;
            WX = 0.0;
            WY = 0.0;
            E = 0.0;
            UnitWeigth = 0.0;
            Resistance = 0.0;
            Poisson = 0.0;
            Material = 0;
            IX_0_2500 = 0.0;
            IX_2500_3000 = 0.0;
            IX_3000_4000 = 0.0;
            IX_4000_Inf = 0.0;
        }

        /// <summary>
        /// Returns the live list, so adding to it directly changes what GetDestignation and the
        /// copy constructor see.
        /// </summary>
        public List<string> GetAllDestignations()
        {
           return allDesignations;
        }

        /// <summary>
        /// Joins with " + " between items, e.g. ["A", "B", "C"] gives "A + B + C", one item gives
        /// just that item, and an empty list gives "".
        /// </summary>
        public String GetDestignation()
        {
            String retString = "";
            for (int i = 0; i < allDesignations.Count; i++)
            {
                if (retString.Length == 0)
                {
                    retString += allDesignations[i];
                }
                else
                {
                    retString += " + " + allDesignations[i];
                }
            }
            return retString;
        }

        public double GetSection()
        {
            return section;
        }

        public double GetIx()
        {
            return IX;
        }

        public double GetIy()
        {
            return IY;
        }

        public double GetWx()
        {
            return WX;
        }

        public double GetWy()
        {
            return WY;
        }

        public double GetE()
        {
            return E;
        }

        public double GetUnitWeigth()
        {
            return UnitWeigth;
        }

        public double GetResistance()
        {
            return Resistance;
        }

        public double GetPoisson()
        {
            return Poisson;
        }

        /// <summary>
        /// Material is stored as a raw byte, and no mapping to a material kind is applied here.
        /// </summary>
        public Byte GetMaterial()
        {
            return Material;
        }

        public double GetIX_0_2500()
        {
            return IX_0_2500;
        }

        public double GetIX_2500_3000()
        {
            return IX_2500_3000;
        }

        public double GetIX_3000_4000()
        {
            return IX_3000_4000;
        }

        public double GetIX_4000_Inf()
        {
            return IX_4000_Inf;
        }

        /// <summary>
        /// Setters store the value unchecked, so negative or zero values pass through to whatever
        /// reads them.
        /// </summary>
        public void SetSection(double section)
        {
            this.section = section;
        }

        public void SetIx(double ix)
        {
            this.IX = ix;
        }

        public void SetIy(double iy)
        {
            this.IY = iy;
        }

        public void SetWx(double wx)
        {
            this.WX = wx;
        }

        public void SetWy(double wy)
        {
            this.WY = wy;
        }

        public void SetE(double e)
        {
            this.E = e;
        }

        public void SetUnitWeigth(double unitWeigth)
        {
            this.UnitWeigth = unitWeigth;
        }

        public void SetResistance(double resistance)
        {
            this.Resistance = resistance;
        }

        public void SetPoisson(double poisson)
        {
            this.Poisson = poisson;
        }

        public void SetMaterial(Byte material)
        {
            this.Material = material;
        }

        /// <summary>
        /// The four IX_ setters each write their own field only, so setting one leaves IX and the
        /// other three unchanged.
        /// </summary>
        public void SetIX_0_2500(double ix)
        {
            this.IX_0_2500 = ix;
        }

        public void SetIX_2500_3000(double ix)
        {
            this.IX_2500_3000 = ix;
        }

        public void SetIX_3000_4000(double ix)
        {
            this.IX_3000_4000 = ix;
        }

        public void SetIX_4000_Inf(double ix)
        {
            this.IX_4000_Inf = ix;
        }
    }
}
