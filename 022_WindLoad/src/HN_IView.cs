/*
 * A base UserControl for region views, whose virtual members supply defaults for derived views to
 * override. These defaults cover property pointers, translation, altitude range, wind and snow
 * zones, and the chosen department and canton. CountryControlEventArgs carries a country id and
 * one extra integer for PropertyChanged. GetTransID and GetTransArea look a code up in
 * m_oTranslator, which derived views set through aim. They fall back to -1 or "" when the
 * department is null or the lookup returns nothing. Events are raised through protected raise_
 * helpers that read the handler into a local first.
 */
using System;
using System.Windows.Forms;

using EvnoroComponents;

namespace WindLoad
{
    public class CountryControlEventArgs : EventArgs
    {
        public int CountryId;
        public int AdditionalData;

        public CountryControlEventArgs(int pCountryId, int pAdditionalData )
        {
            CountryId = pCountryId;
            AdditionalData = pAdditionalData;
        }
    };

    /// <summary>
    /// Defaults only; a derived view that keeps them reports no properties and no region.
    /// </summary>
    class HN_IView : UserControl
    {
        /// <summary>
        /// The pointer methods need an unsafe context; the base class ignores what it is given and
        /// returns a null pointer.
        /// </summary>
        public virtual unsafe void SetProperties(H_IProperties* properties)
        {
            return;
        }

        public virtual unsafe H_IProperties* GetProperties()
        {
            return (H_IProperties*)(null);
        }

        /// <summary>
        /// The base class does nothing; derived views use the translator to relabel their controls.
        /// </summary>
        public virtual void MakeTranslation(HN_Translator translator)
        {

            return;
        }

        public event CountryControlEventHandler PropertyChanged;
        protected void raise_PropertyChanged(Object value0, CountryControlEventArgs value1)
        {
            CountryControlEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        /// <summary>
        /// Needs m_oTranslator assigned before the call. For example, a department whose code has
        /// no translation data gives -1.
        /// </summary>
        public int GetTransID(HN_Department oDepartment)
        {
            if (oDepartment == null) return -1;
            TranslationData oTransData = m_oTranslator.GetTranslationData(oDepartment.getCode());
            if (oTransData == null) return -1;
            return oTransData.TransID;
        }


        /// <summary>
        /// Like the department overload, but with no null guard on the code itself.
        /// </summary>
        public int GetTransID(string sCode)
        {
            TranslationData oTransData = m_oTranslator.GetTranslationData(sCode);
            if (oTransData == null) return -1;
            return oTransData.TransID;
        }

        public string GetTransArea(HN_Department oDepartment)
        {
            if (oDepartment == null) return "";
            TranslationData oTransData = m_oTranslator.GetTranslationData(oDepartment.getCode());
            if (oTransData == null) return "";
            return oTransData.TransGroup;
        }

        public string GetTransArea(string sCode)
        {
            TranslationData oTransData = m_oTranslator.GetTranslationData(sCode);
            if (oTransData == null) return "";
            return oTransData.TransGroup;
        }

        /// <summary>
        /// The default range runs from 0 to 100000; derived views can narrow it to the altitudes
        /// their region allows.
        /// </summary>
        public virtual double GetMinAltitude()
        {
            return 0.0;
        }

        public virtual double GetMaxAltitude()
        {
            return 100000.0;
        }

        /// <summary>
        /// The wind and snow zones of the chosen region; -1 until a derived view has one.
        /// </summary>
        public virtual int GetWindZone()
        {
            return -1;
        }

        public virtual int GetSnowZone()
        {
            return -1;
        }

        /// <summary>
        /// The department and canton chosen in the view ("DEPARTMENTID" and "CANTONID" of the
        /// settings); -1 until a derived view has them.
        /// </summary>
        public virtual int GetDepartmentId()
        {
            return -1;
        }

        public virtual int GetCantonId()
        {
            return -1;
        }

        /// <summary>Chooses the department and canton of the settings, where the view has them.</summary>
        public virtual void SetRegion(int departmentId, int cantonId)
        {
        }

        /// <summary>
        /// A parameterless notice that the department changed; listeners ask the view for the new
        /// ids through GetDepartmentId and GetCantonId.
        /// </summary>
        public delegate void DepartmentChanged();
        public event DepartmentChanged DepartmentChangedEvent;
        protected void raise_DepartmentChangedEvent()
        {
            DepartmentChanged handler = DepartmentChangedEvent;
            if (handler != null)
            {
                handler();
            }
        }

        protected HN_Translator m_oTranslator;

        /// <summary>The translator, as the derived views name it.</summary>
        protected HN_Translator aim { get { return m_oTranslator; } set { m_oTranslator = value; } }
    }
}
