/*
 * Checks how DLG_WindModuleConfig derives wind and snow zones and how it merges a settings string.
 * In country 0 the zone follows the department, or the canton when the department has several, or
 * the region combo once the Frei radio button is checked. In country 1 it follows the zone radio
 * buttons. GetWindLoadSettings rewrites the keys the control holds and keeps the others as given.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.Editors;
using WindLoad;
using Xunit;

namespace Velranex.Tests.WindLoadPart
{
    public class WindModuleConfigTests
    {
        /// <summary>
        /// Finds the one nested control with this name; Single throws if there is none or more than
        /// one.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Selects by display text; Single throws unless exactly one item has that text.
        /// </summary>
        private static void SelectText(ComboBox combo, string text)
        {
            combo.SelectedItem = combo.Items.Cast<ComboItem>().Single(i => i.Text == text);
        }

        [Fact]
        public void ZoneFollowsTheCountryAndTheRegionChosenInItsView()
        {
            using (var form = new Form())
            using (var config = new DLG_WindModuleConfig(DisplayType.Inertie_Amadeus))
            {
                form.Controls.Add(config);
                form.Show();
                config.SetSettings("COUNTRY:0$");
                Assert.Equal(0, config.GetCountry());

                // A department with one canton selects it: Bouches-du-Rhône lies in wind region 3, snow region A2.
                SelectText(Find<ComboBox>(config, "velranexComboBoxDepartments"), "__13 Bouches-du-Rhône");
                Assert.Equal(3, config.GetWindZoneName());
                Assert.Equal(2, config.GetSnowZoneName());

                // In Ain the canton decides: Bourg-en-Bresse is in region 1, Bâgé-le-Châtel in region 2.
                var department = Find<ComboBox>(config, "velranexComboBoxDepartments");
                var canton = Find<ComboBox>(config, "velranexComboBoxCanton");
                SelectText(department, "__01 Ain");
                // Ain has several cantons, so selecting the department alone yields no zone (-1)
                // until a canton is chosen.
                Assert.Equal(-1, config.GetWindZoneName());
                SelectText(canton, "__Bourg-en-Bresse (tous cantons)");
                Assert.Equal(1, config.GetWindZoneName());
                SelectText(canton, "__Bâgé-le-Châtel");
                Assert.Equal(2, config.GetWindZoneName());

                // With Frei checked, the region combo decides: index 3 gives zone 4 here.
                Find<RadioButton>(config, "velranexRadioButtonFrei").Checked = true;
                Find<ComboBox>(config, "velranexComboBoxRegion").SelectedIndex = 3;
                Assert.Equal(4, config.GetWindZoneName());

                // Germany's standard method: the zone button chosen.
                config.SetSettings("COUNTRY:1$");
                Assert.Equal(1, config.GetCountry());
                // Before any zone button is chosen, country 1 reports zone 1.
                Assert.Equal(1, config.GetWindZoneName());
                Find<RadioButton>(config, "velranexRadioButtonWindZone3").Checked = true;
                Assert.Equal(3, config.GetWindZoneName());
                // No snow zone (-1) is derived in country 1.
                Assert.Equal(-1, config.GetSnowZoneName());
            }
        }

        [Fact]
        public void SettingsKeepTheKeysTheControlDoesNotHoldAndWriteItsOwn()
        {
            // Used without a form, unlike the other test; only the settings string is exercised.
            using (var config = new DLG_WindModuleConfig(DisplayType.Inertie_Roof))
            {
                config.SetSettings("COUNTRY:1$MODE:MANUAL$HEIGHT:20.$WIDTH:12.$TERRAINCATEGORY:4$CANTONID:10016$");
                string settings = config.GetWindLoadSettings();

                // The roof display keeps France; the values the control holds come back (the canton with its
                // department, Ain), the others as set.
                Assert.StartsWith("COUNTRY:0$MODE:MANUAL$HEIGHT:20$WIDTH:12$", settings);
                // HEIGHT:20. and WIDTH:12. come back without the dot, COUNTRY:1 becomes 0,
                // TERRAINCATEGORY and CANTONID pass through, and DEPARTMENTID:1 is appended from
                // canton 10016.
                Assert.EndsWith("$TERRAINCATEGORY:4$CANTONID:10016$DEPARTMENTID:1$", settings);
            }
        }
    }
}
