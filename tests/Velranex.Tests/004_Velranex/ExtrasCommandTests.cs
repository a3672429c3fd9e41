using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Velranex.Tests.VelranexPart.MainWindowCommands;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The main window's commands that open the program's settings dialogs.</summary>
    public class ExtrasCommandTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void TheGeneralOptionsKeepTheOrderNumbersPrefixAndDigits()
        {
            string prefix = null;
            decimal digits = 0;
            StartTests.RunMainWindow(window =>
            {
                using (StartTests.WhenShown<Dlg_WF_OptionGeneral>(options =>
                {
                    Descendants(options).Single(c => c.GetType() == typeof(TextBox)).Text = "ANG-";
                    Descendants(options).OfType<NumericUpDown>().Last().Value = 6;
                    ((Button)options.AcceptButton).PerformClick();
                }))
                {
                    StartTests.FindItem(window, "MI_GeneralOptions").RaiseClick();
                }
            }, window =>
            {
                using (StartTests.WhenShown<Dlg_WF_OptionGeneral>(options =>
                {
                    prefix = Descendants(options).Single(c => c.GetType() == typeof(TextBox)).Text;
                    digits = Descendants(options).OfType<NumericUpDown>().Last().Value;
                    ((Button)options.CancelButton).PerformClick();
                }))
                {
                    StartTests.FindItem(window, "MI_GeneralOptions").RaiseClick();
                }
            });

            Assert.Equal("ANG-", prefix);
            Assert.Equal(6, digits);
        }

        [Fact]
        public void TheStaticsSettingsListTheCountriesAndKeepTheValuesOfTheOneChosen()
        {
            int countries = 0;
            string country = null, windLoad = null;
            StartTests.RunMainWindow(window =>
            {
                using (StartTests.WhenShown<Dlg_WF_StaticsGlobalConfig>(settings =>
                {
                    ComboBox box = Find<ComboBox>(settings, "cbCurrentCountry");
                    countries = box.Items.Count;
                    box.SelectedIndex = box.Items.Cast<object>().ToList().FindIndex(c => c.ToString() == "Czech");
                    Find<TextBox>(settings, "txtStaticConfWindLoad").Text = "0.8";
                    Find<Button>(settings, "BT_Ok").PerformClick();
                }))
                {
                    StartTests.FindItem(window, "_RB_Btn_PermanentData_StaticConstruction").RaiseClick();
                }
            }, window =>
            {
                using (StartTests.WhenShown<Dlg_WF_StaticsGlobalConfig>(settings =>
                {
                    country = Find<ComboBox>(settings, "cbCurrentCountry").Text;
                    windLoad = Find<TextBox>(settings, "txtStaticConfWindLoad").Text;
                    Find<Button>(settings, "BT_Cancel").PerformClick();
                }))
                {
                    StartTests.FindItem(window, "_RB_Btn_PermanentData_StaticConstruction").RaiseClick();
                }
            });

            Assert.Equal(17, countries);
            Assert.Equal("Czech", country);
            Assert.Equal("0.8", windLoad);
        }
    }
}
