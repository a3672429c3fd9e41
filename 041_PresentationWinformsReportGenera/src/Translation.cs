/*
 * Builds lists of report languages for display, each with a language code, a text ID for its title
 * and a flag icon. A TranslationList is filled either from given codes or from every supported
 * code not in a given list, depending on the display mode. GetData holds the one mapping from
 * language code to text ID and icon. The list can also be converted to plain code lists, searched
 * and have entries removed.
 */
using Kernel.dotnet;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;


namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// One language entry. A new instance has no icon, a text ID of 0, a language code of 0 and
    /// IsNew set to false.
    /// </summary>
    public class Translation
    {
        public Image Icon   { get;  set; }
        public int LanguageTextID { get;  set; } //Language Text ID
        public eLanguageCode LanguageCode { get; set; }
        public bool IsNew { get; set; }

        public Translation()
        {
            Icon = null;
            LanguageTextID = 0;
            LanguageCode = 0;
        }
    }

    /// <summary>
    /// Items is public and settable, so its contents can also be changed outside these methods.
    /// </summary>
    public class TranslationList
    {
        public List<Translation> Items { get; set; }

        public TranslationList()
        {
            Items = new List<Translation>();
        }


        /// <summary>
        /// The edit and view-existing modes list exactly the given codes, duplicates included. The
        /// view-not-existing mode lists the codes that are still missing. Any other mode leaves the
        /// list empty.
        /// </summary>
        public TranslationList(List<int> languageCodes,eTranslationDisplayMode displayMode)
        {
            Items = new List<Translation>();

            switch (displayMode)
            {
                case eTranslationDisplayMode.EDIT_EXISTING:
                case eTranslationDisplayMode.VIEW_EXISTING:
                    foreach (int l in languageCodes)
                    {
                        AddTranslation(l);
                    }
                    break;
                case eTranslationDisplayMode.VIEW_NOT_EXISTING:
                    // Takes every declared language value except LNG_ZUGFERD, LNG_UNKNOWN and
                    // anything at or above LNG_COUNT, so only selectable languages are offered.
                    // The values come out in ascending order.
                    List<int> allCodes = Enum.GetValues(typeof(eLanguageCode)).Cast<int>().Where(l => !(l == (int)eLanguageCode.LNG_ZUGFERD || l == (int)eLanguageCode.LNG_UNKNOWN || l >= (int)eLanguageCode.LNG_COUNT)).ToList<int>();
                    foreach (int l in allCodes)
                    {
                        // Example: with codes {USER1, USER3} given, the result holds every other
                        // selectable code but not those two.
                        if (!languageCodes.Contains(l))
                            AddTranslation(l);
                    }
                    break;
            }
        }

        /// <summary>
        /// True if any entry has this code.
        /// </summary>
        public bool Has(eLanguageCode language)
        {
            return Items.FirstOrDefault(i => i.LanguageCode == language) != null;
        }

        private void AddTranslation(int languageCode)
        {
            Items.Add(GetData(languageCode));
        }

        /// <summary>
        /// Maps a code to its title text ID and icon. Codes outside LNG_USER1 to LNG_USER26 still
        /// give an entry, but with a text ID of 0 and no icon. Each call makes a new instance, so
        /// entries never share state.
        /// </summary>
        public static Translation GetData(int languageCode)
        {
            Translation t = new Translation();
            t.LanguageCode = (eLanguageCode)languageCode;

            switch (t.LanguageCode)
            {
                case eLanguageCode.LNG_USER1:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER1;
                    t.Icon = Properties.Resources.Germany;
                    break;
                case eLanguageCode.LNG_USER2:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER2;
                    t.Icon = Properties.Resources.UnitedKingdom;
                    break;
                case eLanguageCode.LNG_USER3:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER3;
                    t.Icon = Properties.Resources.France;
                    break;
                case eLanguageCode.LNG_USER4:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER4;
                    t.Icon = Properties.Resources.Belgium;
                    break;
                case eLanguageCode.LNG_USER5:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER5;
                    t.Icon = Properties.Resources.Italy;
                    break;
                case eLanguageCode.LNG_USER6:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER6;
                    t.Icon = Properties.Resources.Portugal;
                    break;
                case eLanguageCode.LNG_USER7:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER7;
                    t.Icon = Properties.Resources.Poland;
                    break;
                case eLanguageCode.LNG_USER8:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER8;
                    t.Icon = Properties.Resources.Sweden;
                    break;
                case eLanguageCode.LNG_USER9:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER9;
                    t.Icon = Properties.Resources.Norway;
                    break;
                case eLanguageCode.LNG_USER10:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER10;
                    t.Icon = Properties.Resources.Denmark;
                    break;
                case eLanguageCode.LNG_USER11:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER11;
                    t.Icon = Properties.Resources.CzechRepublic;
                    break;
                case eLanguageCode.LNG_USER12:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER12;
                    t.Icon = Properties.Resources.Russia;
                    break;
                case eLanguageCode.LNG_USER13:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER13;
                    t.Icon = Properties.Resources.Spain;
                    break;
                case eLanguageCode.LNG_USER14:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER14;
                    t.Icon = Properties.Resources.Brazil;
                    break;
                case eLanguageCode.LNG_USER15:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER15;
                    t.Icon = Properties.Resources.Greece;
                    break;
                case eLanguageCode.LNG_USER16:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER16;
                    t.Icon = Properties.Resources.Belarus;
                    break;
                case eLanguageCode.LNG_USER17:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER17;
                    t.Icon = Properties.Resources.Bulgaria;
                    break;
                case eLanguageCode.LNG_USER18:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER18;
                    t.Icon = Properties.Resources.BosniaAndHerzegovina;
                    break;
                case eLanguageCode.LNG_USER19:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER19;
                    t.Icon = Properties.Resources.Croatia;
                    break;
                case eLanguageCode.LNG_USER20:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER20;
                    t.Icon = Properties.Resources.Hungary;
                    break;
                case eLanguageCode.LNG_USER21:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER21;
                    t.Icon = Properties.Resources.Romania;
                    break;
                case eLanguageCode.LNG_USER22:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER22;
                    t.Icon = Properties.Resources.Serbia;
                    break;
                case eLanguageCode.LNG_USER23:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER23;
                    t.Icon = Properties.Resources.Slovakia;
                    break;
                case eLanguageCode.LNG_USER24:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER24;
                    t.Icon = Properties.Resources.Slovenia;
                    break;
                case eLanguageCode.LNG_USER25:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER25;
                    t.Icon = Properties.Resources.Ukraine;
                    break;
                case eLanguageCode.LNG_USER26:
                    t.LanguageTextID = (int)TextID.TTL_LNG_USER26;
                    t.Icon = Properties.Resources.Finland;
                    break;
            }

            return t;
        }
        

        /// <summary>
        /// Returns a new list of the codes as ints, in item order.
        /// </summary>
        public List<int> ToIntList()
        {
            List<int> list = new List<int>();

            foreach (Translation t in Items)
                list.Add((int)t.LanguageCode);

            return list;
        }


        /// <summary>
        /// Returns a new list of the codes, in item order.
        /// </summary>
        public List<eLanguageCode> ToList()
        {
            List<eLanguageCode> list = new List<eLanguageCode>();

            foreach (Translation t in Items)
                list.Add(t.LanguageCode);

            return list;
        }


        /// <summary>
        /// Only the last matching entry is removed, so earlier duplicates stay. With no match, null
        /// is passed to Remove, which changes nothing as long as the list holds no null entries.
        /// </summary>
        public void RemoveTranslation(eLanguageCode languageCode)
        {
            Translation translationToDelete = null;

            foreach (Translation item in Items)
                if (item.LanguageCode == languageCode)
                    translationToDelete = item;

            Items.Remove(translationToDelete);
        }
    }
}
