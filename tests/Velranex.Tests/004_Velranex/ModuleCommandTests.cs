/*
 * Runs the Modules commands on a new construction, mainly the statics wizard and its wind and snow
 * loads. The wizard is not handled by type: WhenWindowShown polls the open forms for a visible one
 * whose title starts with the given text. AtStaticsParameters creates a 2000 by 1500 construction
 * and moves the wizard to its parameters step. SaveWindLoads then opens the wind loads from that
 * step, lets the test act, and saves. The tests expect the geometry and the wind load choices to
 * be there when the wizard or the dialog is opened again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Presentation.StaticConstruction.Dialog;
using Xunit;
using static Velranex.Tests.VelranexPart.MainWindowCommands;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The main window's Modules commands on the construction chosen in the tree.</summary>
    public class ModuleCommandTests
    {
        /// <summary>Runs the action once on the first window shown whose title starts so.</summary>
        private static Timer WhenWindowShown(string title, Action<Form> action)
        {
            // A Windows Forms timer, so the poll runs on the UI thread whenever the message loop
            // is running.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text.StartsWith(title));
                if (form != null)
                {
                    // Stops before calling the action, so the action runs only once even if it
                    // pumps messages and further ticks come in.
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
            // Returned for the caller's using block, which disposes the timer whether or not a
            // window was found.
            return timer;
        }

        private static void Type(Form window, string name, string text)
        {
            // Sets the text of the single control with that name anywhere in the window.
            window.Controls.Find(name, true).Single().Text = text;
        }

        [Fact]
        public void TheStaticsWizardOpensOnTheNewConstructionAndKeepsTheSizesOfItsGeometry()
        {
            string code = null, title = null, length = null;
            bool parametersShown = false;
            StartTests.RunMainWindow(window =>
            {
                StartTests.FindItem(window, "_RB_Btn_PermanentData_Construction").RaiseClick();
                StartTests.FindItem(window, "MI_New").RaiseClick();
                // The wizard's title is expected to be "__Static Construction " followed by this
                // code.
                code = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                using (WhenWindowShown("__Static Construction", wizard =>
                {
                    title = wizard.Text;
                    Type(wizard, "tbLength", "2000");
                    Type(wizard, "tbHeight", "1500");
                    ((ButtonX)wizard.Controls.Find("btnNext", true).Single()).PerformClick();
                    // The parameters step counts as shown when a visible
                    // StaticCalculationParametersForm sits inside the wizard after Next.
                    parametersShown = Descendants(wizard).OfType<StaticCalculationParametersForm>().Any(f => f.Visible);
                    wizard.Close();
                }))
                {
                    StartTests.FindItem(window, "MI_StaticConstruction").RaiseClick();
                }
            }, window =>
            {
                using (WhenWindowShown("__Static Construction", wizard =>
                {
                    // The second pass expects the length typed in the first pass, "2000", in the
                    // reopened wizard.
                    length = wizard.Controls.Find("tbLength", true).Single().Text;
                    wizard.Close();
                }))
                {
                    StartTests.FindItem(window, "MI_StaticConstruction").RaiseClick();
                }
            });

            Assert.Equal("__Static Construction " + code, title);
            Assert.True(parametersShown);
            Assert.Equal("2000", length);
        }

        /// <summary>The statics wizard of a new construction, 2000 by 1500, at its parameters step.</summary>
        private static void AtStaticsParameters(Action<Form> steps)
        {
            StartTests.RunMainWindow(window =>
            {
                StartTests.FindItem(window, "_RB_Btn_PermanentData_Construction").RaiseClick();
                StartTests.FindItem(window, "MI_New").RaiseClick();
                using (WhenWindowShown("__Static Construction", wizard =>
                {
                    Type(wizard, "tbLength", "2000");
                    Type(wizard, "tbHeight", "1500");
                    ((ButtonX)wizard.Controls.Find("btnNext", true).Single()).PerformClick();
                    steps(wizard);
                    wizard.Close();
                }))
                {
                    StartTests.FindItem(window, "MI_StaticConstruction").RaiseClick();
                }
            });
        }

        /// <summary>Opens the wind and snow loads of the parameters step, does the action there and saves them.</summary>
        private static void SaveWindLoads(Form wizard, Action<WindLoadForm> action)
        {
            using (StartTests.WhenShown<WindLoadForm>(dialog =>
            {
                action(dialog);
                ((Button)dialog.Controls.Find("btnSave", true).Single()).PerformClick();
            }))
            {
                // The parameters form is expected to hold exactly one direct Button, and that
                // button opens the wind loads.
                Descendants(wizard).OfType<StaticCalculationParametersForm>().Single().Controls.OfType<Button>().Single().PerformClick();
            }
        }

        [Fact]
        public void TheWindLoadsShowTheCountryOfTheConstructionAndSaveTheDepartmentAndCantonChosen()
        {
            string country = null;
            object department = null, canton = null;
            WindLoadForm saved = null;
            AtStaticsParameters(wizard => SaveWindLoads(wizard, dialog =>
            {
                country = dialog.Controls.Find("velranexComboBoxCountries", true).Single().Text;
                ComboBox departments = (ComboBox)dialog.Controls.Find("velranexComboBoxDepartments", true).Single();
                // Takes the second department and the last canton. The ComboItem tags read below
                // are what the saved settings are expected to contain.
                departments.SelectedIndex = 1;
                ComboBox cantons = (ComboBox)dialog.Controls.Find("velranexComboBoxCanton", true).Single();
                cantons.SelectedIndex = cantons.Items.Count - 1;
                department = ((DevComponents.Editors.ComboItem)departments.SelectedItem).Tag;
                canton = ((DevComponents.Editors.ComboItem)cantons.SelectedItem).Tag;
                // The dialog is kept so its Settings can be read after the save has closed it.
                saved = dialog;
            }));

            Assert.Equal("__France", country);
            // Each choice is expected in Settings as "$DEPARTMENTID:" or "$CANTONID:", then the
            // tag, then "$".
            Assert.Contains("$DEPARTMENTID:" + department + "$", saved.Settings);
            Assert.Contains("$CANTONID:" + canton + "$", saved.Settings);
        }

        [Fact]
        public void TheWindLoadsOpenAgainWithTheAltitudeSaved()
        {
            string altitude = null;
            AtStaticsParameters(wizard =>
            {
                // Both saves run in the same wizard. The first stores an altitude of 250, and the
                // second reopens the dialog and reads it back.
                SaveWindLoads(wizard, dialog => dialog.Controls.Find("VelranexNumericTextBoxAltitude", true).Single().Text = "250");
                SaveWindLoads(wizard, dialog => altitude = dialog.Controls.Find("VelranexNumericTextBoxAltitude", true).Single().Text);
            });

            Assert.Equal("250", altitude);
        }
    }
}
