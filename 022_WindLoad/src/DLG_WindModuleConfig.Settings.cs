/*
 * Turns the wind module's settings into a string of "KEY:value" sections, each ended by '$', and
 * parses such a string back. SetSettings clears the kept list, pushes each known key into a
 * control or field, and keeps every other key in m_settings. GetWindLoadSettings rebuilds the
 * string from the controls, the fields and the country's view, then appends the kept keys.
 * GetWindLoadResult passes that string to the native module provider, so a result always reflects
 * what the controls hold at the moment of the call. The region ids round-trip through the view
 * when one exists, and through the kept list otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DevComponents.Editors;

namespace WindLoad
{
    /// <summary>
    /// The settings string ("KEY:value$KEY:value$..."), the zones of the chosen region and the
    /// checks of the building's dimensions that the static-construction dialog calls.
    /// </summary>
    public partial class DLG_WindModuleConfig
    {
        /// <summary>
        /// SetSettings splits on these separators and Append writes them. A value holding ':'
        /// splits into more than two parts and is skipped when read.
        /// </summary>
        private const char SECTION_SEP = '$';
        private const char PART_SEP = ':';

        /// <summary>Keys this control does not hold, kept as they were set.</summary>
        private readonly List<KeyValuePair<string, string>> m_settings = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// For the Swiss country, every key release re-checks width, height and depth together. For
        /// any other country, only the box that raised the event is passed to
        /// ValidateTextBoxForNumeric with 1000.0.
        /// </summary>
        private void VelranexNumericTextBoxHeight_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.m_iCountryId == WindLoadCountry.SwitzerCH)
            {
                this.ValidateSwizz();
            }
            else
            {
                this.ValidateTextBoxForNumeric(sender, 1000.0);
            }
        }

        /// <summary>
        /// The Swiss and Spanish limits of the building's dimensions are not among the program's
        /// files: each dimension must be given and is held to the range the other countries use.
        /// </summary>
        private void ValidateSwizz()
        {
            this.ValidateDimensions();
        }

        private void ValidateSpain()
        {
            this.ValidateDimensions();
        }

        private void ValidateDimensions()
        {
            // Boxes are checked in the order width, height, depth. The first empty one gets the
            // message and the focus, and the return leaves the boxes after it unchecked.
            foreach (EvnoroComponents.VelranexNumericTextBox box in new[] { this.VelranexNumericTextBoxWidth, this.VelranexNumericTextBoxHeight, this.VelranexNumericTextBoxDepth })
            {
                if (string.IsNullOrEmpty(box.Text))
                {
                    MessageBox.Show(this.m_please_enter_value_msg, this.m_variable_error_msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    box.Focus();
                    return;
                }
                this.ValidateTextBoxForNumeric(box, 1000.0);
            }
        }

        /// <summary>The wind zone of the region chosen in the country's view, or -1.</summary>
        public int GetWindZoneName()
        {
            return this.m_pView != null ? this.m_pView.GetWindZone() : -1;
        }

        /// <summary>The snow zone of the region chosen in the country's view, or -1.</summary>
        public int GetSnowZoneName()
        {
            return this.m_pView != null ? this.m_pView.GetSnowZone() : -1;
        }

        /// <summary>
        /// The factor of the zone's normative snow load for the kind of construction, worked out by
        /// the country's module; NaN when the module has none.
        /// </summary>
        public unsafe double GetSnowFactor(int snowZone, DisplayType displayType)
        {
            return Module1.ModuleProvider_SnowFactor(this.m_pModuleProvider, snowZone, displayType);
        }

        /// <summary>
        /// The wind and snow loads, worked out by the country's module from the settings.
        /// </summary>
        public unsafe string GetWindLoadResult()
        {
            // The settings are rebuilt from the controls on every call. Only what sits in the
            // controls, the fields or m_settings reaches the module.
            return Module1.ModuleProvider_Calculate(this.m_pModuleProvider, this.GetWindLoadSettings());
        }

        /// <summary>
        /// The settings: the country (while it may be chosen), mode, dimensions, Cpe type, wind zone,
        /// Cpi values and the region (department and canton) from this control; other keys as they
        /// were last set.
        /// </summary>
        public void SetSettings(string settings)
        {
            // Clearing first means a key missing from the new string is no longer written back by
            // GetWindLoadSettings, even if an earlier call had kept it.
            this.m_settings.Clear();
            foreach (string section in settings.Split(SECTION_SEP))
            {
                string[] parts = section.Split(PART_SEP);
                // A section without exactly one ':' is skipped. The empty section after the
                // trailing '$' that Append writes is one of these.
                if (parts.Length != 2)
                    continue;
                string value = parts[1];
                switch (parts[0])
                {
                    case "COUNTRY":
                        // Unreadable text parses to 0 before the cast. A country with no item
                        // leaves the selection unchanged. While the combo box is disabled, the
                        // string cannot change the country at all.
                        ComboItem item = this.GetCountryItem((WindLoadCountry)ParseInt(value));
                        if (this.velranexComboBoxCountries.Enabled && item != null && this.velranexComboBoxCountries.Items.Contains(item))
                            this.velranexComboBoxCountries.SelectedItem = item;
                        break;
                    case "MODE":
                        // Any value other than "MANUAL", including an empty one, selects the
                        // automatic mode.
                        if (value == "MANUAL")
                            this.velranexRadioButtonManual.Checked = true;
                        else
                            this.velranexRadioButtonAutomatic.Checked = true;
                        break;
                    // An unreadable number arrives as 0 from ParseDouble and is set as 0, not
                    // skipped.
                    case "HEIGHT": this.VelranexNumericTextBoxHeight.SetNumericValue(ParseDouble(value)); break;
                    case "WIDTH": this.VelranexNumericTextBoxWidth.SetNumericValue(ParseDouble(value)); break;
                    case "DEPTH": this.VelranexNumericTextBoxDepth.SetNumericValue(ParseDouble(value)); break;
                    case "ALTITUDE": this.VelranexNumericTextBoxAltitude.SetNumericValue(ParseDouble(value)); break;
                    case "CPE_TYPE":
                        int cpe = ParseInt(value);
                        // An index outside the combo's items is ignored and the previous choice
                        // stays. Unreadable text parses to 0, which selects the first item when
                        // there is one.
                        if (cpe >= 0 && cpe < this.velranexComboBoxCPE.Items.Count)
                            this.velranexComboBoxCPE.SelectedIndex = cpe;
                        break;
                    // Pressures and side percentages have no control here. They are held in fields
                    // and written back by GetWindLoadSettings.
                    case "POSITIVE_PRESURE": this.m_dPositivePresure = ParseDouble(value); break;
                    case "NEGATIVE_PRESURE": this.m_dNegaivePresure = ParseDouble(value); break;
                    case "LEFT_SIDE_PERCENT_PERMEABILITY": this.m_dLSidePercent = ParseDouble(value); break;
                    case "RIGHT_SIDE_PERCENT_PERMEABILITY": this.m_dRSidePercent = ParseDouble(value); break;
                    case "FRONT_SIDE_PERCENT_PERMEABILITY": this.m_dFrontPercent = ParseDouble(value); break;
                    case "REAR_SIDE_PERCENT_PERMEABILITY": this.m_dRearPercent = ParseDouble(value); break;
                    default:
                        // Every other key, including NAMEZONE, DEPARTMENTID and CANTONID, is kept
                        // in the order read. A key repeated in the string is kept twice, and
                        // GetKept returns the first copy.
                        this.m_settings.Add(new KeyValuePair<string, string>(parts[0], value));
                        break;
                }
            }
            // This runs after the loop so that both region ids have been kept. A missing id reads
            // as "" from GetKept and reaches SetRegion as 0. Without a view, the ids stay only in
            // the kept list.
            if (this.m_pView != null)
                this.m_pView.SetRegion(ParseInt(this.GetKept("DEPARTMENTID")), ParseInt(this.GetKept("CANTONID")));
        }

        public string GetWindLoadSettings()
        {
            StringBuilder work = new StringBuilder();
            // The fixed keys come first in a set order, then the kept keys, and CANTONID and
            // DEPARTMENTID last. The string always ends with '$', e.g.
            // "...HEIGHT:12.5$WIDTH:8$...$DEPARTMENTID:-1$".
            Append(work, "COUNTRY", ((int)this.m_iCountryId).ToString(CultureInfo.InvariantCulture));
            Append(work, "MODE", this.velranexRadioButtonManual.Checked ? "MANUAL" : "AUTO");
            Append(work, "HEIGHT", Format(this.VelranexNumericTextBoxHeight.GetNumericValue()));
            Append(work, "WIDTH", Format(this.VelranexNumericTextBoxWidth.GetNumericValue()));
            Append(work, "DEPTH", Format(this.VelranexNumericTextBoxDepth.GetNumericValue()));
            Append(work, "ALTITUDE", Format(this.VelranexNumericTextBoxAltitude.GetNumericValue()));
            Append(work, "CPE_TYPE", this.velranexComboBoxCPE.SelectedIndex.ToString(CultureInfo.InvariantCulture));
            int zone = this.GetWindZoneName();
            // The view's wind zone is used when it is 0 or more. Otherwise the NAMEZONE last set
            // is written, or an empty value when none was.
            Append(work, "NAMEZONE", zone >= 0 ? zone.ToString(CultureInfo.InvariantCulture) : this.GetKept("NAMEZONE"));
            Append(work, "POSITIVE_PRESURE", Format(this.m_dPositivePresure));
            Append(work, "NEGATIVE_PRESURE", Format(this.m_dNegaivePresure));
            Append(work, "LEFT_SIDE_PERCENT_PERMEABILITY", Format(this.m_dLSidePercent));
            Append(work, "RIGHT_SIDE_PERCENT_PERMEABILITY", Format(this.m_dRSidePercent));
            Append(work, "FRONT_SIDE_PERCENT_PERMEABILITY", Format(this.m_dFrontPercent));
            Append(work, "REAR_SIDE_PERCENT_PERMEABILITY", Format(this.m_dRearPercent));
            foreach (KeyValuePair<string, string> kept in this.m_settings)
            {
                // These three keys are written from the view or the kept list elsewhere, so
                // skipping them here keeps each key once in the string.
                if (kept.Key != "NAMEZONE" && kept.Key != "CANTONID" && kept.Key != "DEPARTMENTID")
                    Append(work, kept.Key, kept.Value);
            }
            Append(work, "CANTONID", this.Region(this.m_pView != null ? this.m_pView.GetCantonId() : -1, "CANTONID"));
            Append(work, "DEPARTMENTID", this.Region(this.m_pView != null ? this.m_pView.GetDepartmentId() : -1, "DEPARTMENTID"));
            return work.ToString();
        }

        /// <summary>The id chosen in the view, else the one last set (-1 when none was).</summary>
        private string Region(int id, string key)
        {
            string kept = this.GetKept(key);
            // If the view gives 5, the result is "5". If the view gives -1 and "12" is kept, the
            // result is "12". If the view gives -1 and nothing is kept, the result is "-1".
            return id >= 0 || kept.Length == 0 ? id.ToString(CultureInfo.InvariantCulture) : kept;
        }

        private string GetKept(string key)
        {
            // A linear search that returns the first match. An absent key gives "", which ParseInt
            // turns into 0.
            foreach (KeyValuePair<string, string> kept in this.m_settings)
            {
                if (kept.Key == key)
                    return kept.Value;
            }
            return "";
        }

        private ComboItem GetCountryItem(WindLoadCountry country)
        {
            // Any country not listed returns null, and SetSettings then leaves the combo box as it
            // was.
            switch (country)
            {
                case WindLoadCountry.FrankoF: return this.comboItemFrance;
                case WindLoadCountry.GermanDIN: return this.comboItemGermanDin;
                case WindLoadCountry.AllemagneEC: return this.comboItemGermanEc;
                case WindLoadCountry.Espagne: return this.comboItemSpain;
                case WindLoadCountry.Portugal: return this.comboItemPortugal;
                case WindLoadCountry.GreatBritain: return this.comboItemUK;
                case WindLoadCountry.SwitzerCH: return this.comboItemSwitzerland;
                case WindLoadCountry.Belgium: return this.comboItemBelgium;
                case WindLoadCountry.Netherlands: return this.comboItemNetherlands;
                case WindLoadCountry.Sweden: return this.comboItemSweden;
                case WindLoadCountry.Norway: return this.comboItemNorway;
                case WindLoadCountry.Denmark: return this.comboItemDenmark;
                case WindLoadCountry.Austria: return this.comboItemAustria;
                case WindLoadCountry.Czech: return this.comboItemCzech;
                case WindLoadCountry.Slovenia: return this.comboItemSlovenia;
                case WindLoadCountry.Hungary: return this.comboItemHungary;
                case WindLoadCountry.Romania: return this.comboItemRomania;
                default: return null;
            }
        }

        private static void Append(StringBuilder work, string key, string value)
        {
            // Every pair, the last one included, ends with '$'.
            work.Append(key).Append(PART_SEP).Append(value).Append(SECTION_SEP);
        }

        private static string Format(double value)
        {
            // "R" with the invariant culture writes a '.' decimal point and enough digits for
            // ParseDouble to read back the same double, e.g. 0.1 as "0.1".
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double ParseDouble(string value)
        {
            double result;
            // On unreadable text, TryParse leaves 0 in result, so a bad value becomes 0 rather
            // than an exception.
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            return result;
        }

        private static int ParseInt(string value)
        {
            int result;
            // As with doubles, "", "3.5" or "abc" all give 0.
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return result;
        }
    }
}
