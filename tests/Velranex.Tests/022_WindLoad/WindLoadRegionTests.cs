/*
 * Checks that DLG_WindModuleConfig writes the chosen department and its canton into its settings
 * string and restores them from it. Settings are KEY:value pairs, each ended by $. The control is
 * shown on a form before use. The second block feeds the first block's string back in and expects
 * the same department selected and the identical string produced.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.Editors;
using WindLoad;
using Xunit;

namespace Velranex.Tests.WindLoadPart
{
    public class WindLoadRegionTests
    {
        /// <summary>
        /// Searches nested controls by name; Single fails unless exactly one match exists.
        /// </summary>
        private static ComboBox Departments(Control config)
        {
            return (ComboBox)config.Controls.Find("velranexComboBoxDepartments", true).Single();
        }

        [Fact]
        public void TheSettingsHoldTheDepartmentAndCantonChosenAndShowThemAgain()
        {
            string settings;
            using (var form = new Form())
            using (var config = new DLG_WindModuleConfig(DisplayType.Inertie_Amadeus))
            {
                form.Controls.Add(config);
                form.Show();
                // Starts from country 0 so the department and canton combos are in use.
                config.SetSettings("COUNTRY:0$");
                ComboBox departments = Departments(config);
                departments.SelectedItem = departments.Items.Cast<ComboItem>().Single(i => i.Text == "__13 Bouches-du-Rhône");
                // Read while the form is still open, since both are disposed at the end of the
                // using block.
                settings = config.GetWindLoadSettings();
            }
            // The department and its one canton.
            Assert.EndsWith("$CANTONID:13001$DEPARTMENTID:13$", settings);

            using (var form = new Form())
            using (var config = new DLG_WindModuleConfig(DisplayType.Inertie_Amadeus))
            {
                form.Controls.Add(config);
                form.Show();
                config.SetSettings(settings);
                Assert.Equal("__13 Bouches-du-Rhône", ((ComboItem)Departments(config).SelectedItem).Text);
                Assert.Equal(settings, config.GetWindLoadSettings());
            }
        }
    }
}
