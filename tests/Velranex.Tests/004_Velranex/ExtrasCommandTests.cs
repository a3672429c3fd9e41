/*
 * Each test opens one of the main window's settings or data dialogs through its command, fills it
 * in by control name, and checks what a second opening shows or what the command wrote. StartTests
 * supplies the frame: RunMainWindow runs the given window actions and returns a list that tests
 * compare with expected message texts, and WhenShown answers a dialog of the given type while its
 * using block clicks the command. Find is shared with ExcelHeaderDefinitionTests through a static
 * import.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Velranex.Tests.VelranexPart.MainWindowCommands;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The main window's commands that open the program's settings dialogs.</summary>
    public class ExtrasCommandTests
    {
        internal static T Find<T>(Form form, string name) where T : Control
        {
            // The search includes nested controls. Single throws unless exactly one control has
            // the name.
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
                    // The match is on the exact type, so controls derived from TextBox do not
                    // count. The prefix is the one plain TextBox and the digits the last
                    // NumericUpDown.
                    Descendants(options).Single(c => c.GetType() == typeof(TextBox)).Text = "ANG-";
                    Descendants(options).OfType<NumericUpDown>().Last().Value = 6;
                    ((Button)options.AcceptButton).PerformClick();
                }))
                {
                    StartTests.FindItem(window, "MI_GeneralOptions").RaiseClick();
                }
            }, window =>
            {
                // The second action opens the dialog again, reads back what the first one stored,
                // and leaves with Cancel.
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
                    // The index is found by the items' text. FindIndex gives -1 when Czech is
                    // missing, and -1 clears the selection.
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

        [Fact]
        public void TheInvalidBeamPreviewTakesTheInvalidBeamColourOnResetAndOnOpening()
        {
            System.Drawing.Color[] reset = new System.Drawing.Color[2], opened = new System.Drawing.Color[2];
            StartTests.RunMainWindow(window =>
            {
                using (StartTests.WhenShown<Dlg_WF_StaticsGlobalConfig>(settings =>
                {
                    // The reset button is on the colour tab, which is selected first.
                    Find<TabControl>(settings, "tabContConfig").SelectedTab = Find<TabPage>(settings, "tbColorSettings");
                    Find<Button>(settings, "btbResetColor").PerformClick();
                    reset[0] = Find<Button>(settings, "lblBeamColorInvalid").BackColor;
                    reset[1] = Find<EvnoroComponents.VelranexTransPictureBox>(settings, "pbBeam8").OldColor;
                    Find<Button>(settings, "BT_Ok").PerformClick();
                }))
                {
                    StartTests.FindItem(window, "_RB_Btn_PermanentData_StaticConstruction").RaiseClick();
                }
            }, window =>
            {
                using (StartTests.WhenShown<Dlg_WF_StaticsGlobalConfig>(settings =>
                {
                    opened[0] = Find<Button>(settings, "lblBeamColorInvalid").BackColor;
                    opened[1] = Find<EvnoroComponents.VelranexTransPictureBox>(settings, "pbBeam8").OldColor;
                    Find<Button>(settings, "BT_Cancel").PerformClick();
                }))
                {
                    StartTests.FindItem(window, "_RB_Btn_PermanentData_StaticConstruction").RaiseClick();
                }
            });

            // ToArgb compares only the colour values; Color equality would also compare how each
            // colour was made, for example by name.
            Assert.Equal(reset[0].ToArgb(), reset[1].ToArgb());
            Assert.Equal(opened[0].ToArgb(), opened[1].ToArgb());
        }

        [Fact]
        public void ExportAsciiWritesTheStoredPieceArticlesOfTheKindChosenToTheFileChosen()
        {
            // GetTempFileName creates an empty file, which the export then writes to.
            string file = System.IO.Path.GetTempFileName();
            string code = null;
            StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                Click(window, "MI_New");
                // The code the new article received; the exported line has to start with it.
                code = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("TXT_Description", true).Single().Text = "Hinge";
                Click(window, "MI_Save");
                using (StartTests.WhenShown<Dlg_WF_ExportAscii>(export =>
                {
                    ComboBox kinds = Find<ComboBox>(export, "CB_PermanentDataType");
                    // IndexOf gives -1 when the text is missing, leaving no kind chosen.
                    kinds.SelectedIndex = kinds.Items.IndexOf("Piece articles");
                    Find<TextBox>(export, "TBX_FolderFileName").Text = file;
                    Find<Button>(export, "BT_Apply").PerformClick();
                }))
                {
                    Click(window, "MI_ExportASCII");
                }
            });

            // The kernel's data is shared by the tests of the process: other tests' articles may stand beside it.
            Assert.Contains(code + "\tHinge", System.IO.File.ReadAllLines(file));
            System.IO.File.Delete(file);
        }

        [Fact]
        public void AttendPermanentDataGivesAHeldMaterialTheCodeTheFileNamesAndListsOnlyTheCodeNotHeld()
        {
            // A new GUID gives each run a file name of its own.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".txt");
            string code = null, renamed = null;
            string[][] errors = null;
            string[] shown = null;
            List<string> messages = StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_Material");
                Click(window, "MI_New");
                code = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                // Replace changes the code only if it contains NEW.
                renamed = code.Replace("NEW", "ALU");
                // Each line is a held code, a semicolon, then the new code. NOT/HELD is a code
                // with no entry.
                System.IO.File.WriteAllLines(file, new[] { code + ";" + renamed, "NOT/HELD;X" });
                using (StartTests.WhenShown<Dlg_WF_AttentPermanentDataFromFile>(dialog =>
                {
                    // Answer is given the click on the load button together with the path of the
                    // file written above.
                    RenviRenApp.UserDialogs.Answer(() => Find<Button>(dialog, "btn_LoadFile").PerformClick(), file);
                    // The grid's empty new-row line is skipped, and each error is read as its code
                    // and its message.
                    errors = Find<DataGridView>(dialog, "dataGridView_Errors").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => new[] { (string)r.Cells[0].Value, (string)r.Cells[1].Value }).ToArray();
                    dialog.Close();
                }))
                {
                    Click(window, "MI_AttendPermanentData");
                }
                // Read after the dialog has closed, from the tree's entries, to see which codes
                // the tree now shows.
                shown = PermanentDataCommandsTests.Entries(window.TreeViewGroup.Nodes).Select(n => n.ItemData.Code).ToArray();
            });
            System.IO.File.Delete(file);

            Assert.Empty(messages);
            Assert.Equal(new[] { new[] { "NOT/HELD", "__Input does not exist" } }, errors);
            // The held material now shows its new code and no longer its old one.
            Assert.Contains(renamed, shown);
            Assert.DoesNotContain(code, shown);
        }

        [Fact]
        public void CheckPermanentDataListsThePrefixesOfTheCodesHeldAndRunsItsCheck()
        {
            string[] prefixes = null;
            string chosen = null;
            int problems = -1;
            List<string> messages = StartTests.RunMainWindow(window =>
            {
                using (StartTests.WhenShown<Dlg_WF_CheckArticleIntegrity>(check =>
                {
                    ComboBox supplier = Find<ComboBox>(check, "cob_SupChoose");
                    prefixes = supplier.Items.Cast<object>().Select(p => p.ToString()).ToArray();
                    chosen = supplier.Text;
                    // The option and the check box are set before btnStart, so the check runs with
                    // them.
                    Find<RadioButton>(check, "rb_SupOn").Checked = true;
                    Find<CheckBox>(check, "chb_SupIfEmpty").Checked = true;
                    Find<Button>(check, "btnStart").PerformClick();
                    problems = Find<DataGridView>(check, "dataGridViewResult").Rows.Count;
                    check.Close();
                }))
                {
                    // The command opens the dialog once its click is handled.
                    Click(window, "MI_CheckPermanentData");
                    Application.DoEvents();
                }
            });

            Assert.Empty(messages);
            // The main groups of the permanent data are "DRAVATRO/<name>", the user's groups "K/<name>".
            Assert.Contains("DRAVATRO", prefixes);
            Assert.Contains("K", prefixes);
            // The box starts on its first prefix.
            Assert.Equal(prefixes[0], chosen);
            // The kernel's article container holds no articles: the check finds no problem.
            Assert.Equal(0, problems);
        }

        [Fact]
        public void ThePrinterSetupKeepsTheMarginAndTheFrameChosen()
        {
            decimal margin = 0;
            bool frame = false;
            StartTests.RunMainWindow(window =>
            {
                using (StartTests.WhenShown<Presentation.Winforms.CadModule.Dlg_WF_PrintSetup>(setup =>
                {
                    Find<NumericUpDown>(setup, "nLeftMargin").Value = 1;
                    Find<CheckBox>(setup, "cbFrame").Checked = true;
                    Find<Button>(setup, "bOk").PerformClick();
                }))
                {
                    Click(window, "MI_PrinterSetup");
                }
            }, window =>
            {
                using (StartTests.WhenShown<Presentation.Winforms.CadModule.Dlg_WF_PrintSetup>(setup =>
                {
                    margin = Find<NumericUpDown>(setup, "nLeftMargin").Value;
                    frame = Find<CheckBox>(setup, "cbFrame").Checked;
                    Find<Button>(setup, "bCancel").PerformClick();
                }))
                {
                    Click(window, "MI_PrinterSetup");
                }
            });

            Assert.Equal(1, margin);
            Assert.True(frame);
        }

        [Fact]
        public void ACalculationVariableCreatedOnceIsRefusedTheSecondTime()
        {
            bool secondStillOpen = false;
            List<string> messages = StartTests.RunMainWindow(window =>
            {
                using (StartTests.WhenShown<Dlg_WF_CalcVarDef>(create =>
                {
                    Find<TextBox>(create, "tbCode").Text = "4105";
                    Find<TextBox>(create, "tbDescription").Text = "Assembly";
                    Find<Button>(create, "BT_Ok").PerformClick();
                }))
                {
                    Click(window, "MI_CalcVarCreate");
                }
            }, window =>
            {
                using (StartTests.WhenShown<Dlg_WF_CalcVarDef>(create =>
                {
                    Find<TextBox>(create, "tbCode").Text = "4105";
                    // Only the code is filled in the second time, with the value that was stored
                    // before.
                    Find<Button>(create, "BT_Ok").PerformClick();
                    // The dialog closes, checks the code and, refused, stays open.
                    Application.DoEvents();
                    secondStillOpen = create.Visible;
                    Find<Button>(create, "BT_Cancel").PerformClick();
                }))
                {
                    Click(window, "MI_CalcVarCreate");
                }
            });

            // Exactly one message box appeared in the whole run: the refusal.
            Assert.Equal(new[] { "Calculation variable already exists in user calculation variables." }, messages);
            Assert.True(secondStillOpen);
        }
    }
}
