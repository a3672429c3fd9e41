/*
 * Holds an RGB color with a name, using one double per channel. No range is checked or clamped, so
 * any double, including a negative one, is kept.
 */
namespace RennoTix
{
    public class DRAVATROColor
    {
        private double m_Red;
        private double m_Green;
        private double m_Blue;
        private string m_Name;

        /// <summary>
        /// The default is black, with every channel at zero.
        /// </summary>
        public DRAVATROColor()
        {
            m_Red = 0.0;
            m_Green = 0.0;
            m_Blue = 0.0;
            m_Name = "black";
        }

        /// <summary>
        /// Stores the values unchanged. The scale of the channels is whatever the caller uses,
        /// because nothing here limits it.
        /// </summary>
        public DRAVATROColor(double red, double green, double blue, string name)
        {
            m_Red = red;
            m_Green = green;
            m_Blue = blue;
            m_Name = name;
        }

        public double Red
        {
            get
            {
                return m_Red;
            }
            set
            {
                m_Red = value;
            }
        }

        public double Green
        {
            get
            {
                return m_Green;
            }
            set
            {
                m_Green = value;
            }
        }

        public double Blue
        {
            get
            {
                return m_Blue;
            }
            set
            {
                m_Blue = value;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
    }
}
