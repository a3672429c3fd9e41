/*
 * Holds a sun direction as azimuth and inclination, loaded and saved under the names Azimuth and
 * Inclination. NaN marks a value as unset: both fields start as NaN, CreateDefault resets them to
 * NaN, and IsValid needs both getters to return a number. Getters go through GetFloat with a
 * selector over SunSettings, while setters write this instance's field.
 */
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Configuration
{
    public class SunSettings : ConfigurationNode
    {
        private float _azimuth = float.NaN;
        private float _inclination = float.NaN;
        public SunSettings(ProductLibrary library, XContainer parentXml, ConfigurationNode basedOn)
            : base(library, parentXml, basedOn) { }
        public float Azimuth
        {
            get
            {
                return GetFloat(sett => sett._azimuth, this);
            }
            set { _azimuth = value; }
        }
        public float Inclination
        {
            get
            {
                return GetFloat(sett => sett._inclination, this);
            }
            set { _inclination = value; }
        }
        public bool IsValid { get { return !float.IsNaN(Azimuth) && !float.IsNaN(Inclination); } }
        protected override void Load(XContainer elementXml)
        {
            _azimuth = LoadFloat(elementXml, "Azimuth", "value");
            _inclination = LoadFloat(elementXml, "Inclination", "value");
        }
        protected override void CreateDefault()
        {
            _azimuth = float.NaN;
            _inclination = float.NaN;
        }
        /// <summary>
        /// Writes this instance's fields, not what the getters return.
        /// </summary>
        protected override void SaveTo(XElement elementXml)
        {
            SaveFloatIntoElement(_azimuth, elementXml, "Azimuth", "value");
            SaveFloatIntoElement(_inclination, elementXml, "Inclination", "value");
        }
    }
}
