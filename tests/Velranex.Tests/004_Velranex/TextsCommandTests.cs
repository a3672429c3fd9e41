/*
 * Drives the main window through its ribbon buttons and menu items to create texts of the
 * permanent data, then reopens and checks them. Each test passes one or two callbacks to
 * StartTests.RunMainWindow and reads what they captured only after the call returns. When there
 * are two callbacks, the second reopens what the first created. A WhenShown hook is set up before
 * the click that opens its dialog and disposed after that click, so it handles only the dialogs
 * that click opens. The list RunMainWindow returns is expected to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using HPermissionManagement.Base;
using Presentation.Winforms.ReportGenerator;
using Xunit;
using static Velranex.Tests.VelranexPart.MainWindowCommands;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The texts of the permanent data: New > OCM ASCII text and WYSIWYG report, each edited again.</summary>
    public class TextsCommandTests
    {
        /// <summary>
        /// The report editor holds a WPF control, whose assembly Mono cannot load all the types of:
        /// the serializer, which scans the loaded assemblies, skips it (see ReportGeneratorTests).
        /// </summary>
        public TextsCommandTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test; it is
            // given the simple name of the assembly that holds MainForm.
            global::Welnevan.Serialization.SerializationProfile.SkipAssemblies(typeof(MainForm).Assembly.GetName().Name);
        }

        /// <summary>Another kind shown and the texts again, the text with the code chosen and edited.</summary>
        private static void EditAgain(Dlg_WF_Main window, string code)
        {
            Click(window, "_RB_Btn_PermanentData_Job");
            Click(window, "_RB_Btn_PermanentData_Texts");
            // Depth-first search: the stack starts with the top-level nodes, and while the node on
            // top does not carry the wanted code it is popped and its children are pushed. With
            // top-level nodes [A, B], B is on top and searched first. If no node matches, the
            // stack empties and Peek throws; a node that is not an HN_TreeNode makes the cast
            // throw.
            Stack<TreeNode> open = new Stack<TreeNode>(window.TreeViewGroup.Nodes.Cast<TreeNode>());
            while (((HN_TreeNode)open.Peek()).ItemData.Code != code)
            {
                foreach (TreeNode node in open.Pop().Nodes)
                {
                    open.Push(node);
                }
            }
            // The edit menu item works on the selected node, so the found node is selected before
            // the click.
            window.TreeViewGroup.SelectedNode = open.Peek();
            Click(window, "MI_MenuEditEdit_RB");
        }

        /// <summary>
        /// The starting location of a new report: the job. It takes the selector as a Form: a test class
        /// method naming a type of 041 would load 041 when the tests are found, and 017's serializer, which
        /// reads the types of every loaded assembly, fails on its WPF types.
        /// </summary>
        private static void StartAtTheJob(Form selector)
        {
            // Single throws unless the selector holds exactly one ListBox, and the next line
            // throws unless exactly one item's text is "Job".
            ListBox locations = selector.Controls.OfType<ListBox>().Single();
            locations.SelectedItem = locations.Items.Cast<object>().Single(l => l.ToString() == "Job");
            ((Button)selector.AcceptButton).PerformClick();
        }

        [Fact]
        public void ANewWYSIWYGReportOpensInTheReportEditorWhichShowsWhatWasSavedTheNextTime()
        {
            // The callbacks store their results in these locals, and the asserts run only after
            // RunMainWindow has returned.
            string code = null, title = null, shownAgain = null;
            List<string> messages = StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_Texts");
                // The selector hook picks the job location, then the editor hook types the text,
                // saves through rbTools and closes. Both hooks must be live before the click below
                // opens the dialogs.
                using (StartTests.WhenShown<StartingLocationSelector>(StartAtTheJob))
                using (StartTests.WhenShown<MainForm>(editor =>
                {
                    // The editor's caption is recorded, and the test expects it to equal the new
                    // text's code.
                    title = editor.Text;
                    editor.TextControl.Text = "Offer for the villa";
                    ((RibbonBar)editor.Controls.Find("rbTools", true).Single()).Items.Cast<BaseItem>().Single(i => i.Name == "_saveDocument").RaiseClick();
                    editor.Close();
                }))
                {
                    Click(window, "MI_NewPermanentData_WYSIWYG_REPORT");
                }
                // Read after the dialogs have closed: the current edited object of the manager is
                // then the new report, whose code the second callback looks up.
                code = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
            }, window =>
            {
                using (StartTests.WhenShown<MainForm>(editor =>
                {
                    shownAgain = editor.TextControl.Text;
                    editor.Close();
                }))
                {
                    EditAgain(window, code);
                }
            });

            Assert.Empty(messages);
            Assert.Equal(code, title);
            // Trailing newlines are trimmed, so line ends the editor adds on reload do not fail
            // the comparison.
            Assert.Equal("Offer for the villa", shownAgain.TrimEnd('\n'));
        }

        [Fact]
        public void AFontChosenInTheReportEditorsFontBoxIsAppliedToTheSelection()
        {
            string chosen = null, applied = null;
            StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_Texts");
                using (StartTests.WhenShown<StartingLocationSelector>(StartAtTheJob))
                using (StartTests.WhenShown<MainForm>(editor =>
                {
                    editor.TextControl.Text = "Offer for the villa";
                    // Everything is selected so that the font change applies to the whole text and
                    // Selection.FontName reports it.
                    editor.TextControl.SelectAll();
                    ComboBoxItem fonts = ((RibbonBar)editor.Controls.Find("_fontRibbonBar", true).Single()).Items.OfType<ComboBoxItem>().Single(i => i.Name == "_fontNameComboBox");
                    // Takes the first listed font that differs from the current one. If the list
                    // holds only the current font this is null, which the later NotNull catches.
                    chosen = fonts.Items.Cast<string>().FirstOrDefault(font => font != editor.TextControl.Selection.FontName);
                    // The choice is set on the inner ComboBoxEx, and the selection's font is read
                    // back straight after.
                    fonts.ComboBoxEx.SelectedItem = chosen;
                    applied = editor.TextControl.Selection.FontName;
                    ((RibbonBar)editor.Controls.Find("rbTools", true).Single()).Items.Cast<BaseItem>().Single(i => i.Name == "_saveDocument").RaiseClick();
                    editor.Close();
                }))
                {
                    Click(window, "MI_NewPermanentData_WYSIWYG_REPORT");
                }
            });

            Assert.NotNull(chosen);
            Assert.Equal(chosen, applied);
        }

        [Fact]
        public void ANewWYSIWYGReportCancelledAtItsStartingLocationLeavesNoText()
        {
            string[] before = null, after = null, shownAgain = null;
            List<string> messages = StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_Texts");
                // The codes of all entries in the tree, compared as ordered arrays, before and
                // after the cancelled creation.
                before = PermanentDataCommandsTests.Entries(window.TreeViewGroup.Nodes).Select(n => n.ItemData.Code).ToArray();
                // Closing the selector without accepting cancels the new report.
                using (StartTests.WhenShown<StartingLocationSelector>(selector => selector.Close()))
                {
                    Click(window, "MI_NewPermanentData_WYSIWYG_REPORT");
                }
                after = PermanentDataCommandsTests.Entries(window.TreeViewGroup.Nodes).Select(n => n.ItemData.Code).ToArray();
            }, window =>
            {
                Click(window, "_RB_Btn_PermanentData_Job");
                Click(window, "_RB_Btn_PermanentData_Texts");
                // Switching to the job kind and back shows the texts' tree anew, so a text that
                // was saved anyway would show up here.
                shownAgain = PermanentDataCommandsTests.Entries(window.TreeViewGroup.Nodes).Select(n => n.ItemData.Code).ToArray();
            });

            Assert.Empty(messages);
            Assert.Equal(before, after);
            // The list must match both in the same session and when it is shown again.
            Assert.Equal(before, shownAgain);
        }

        [Fact]
        public void ANewASCIITextKeepsTheTextTypedInTheTextEditor()
        {
            string code = null, shownAgain = null;
            List<string> messages = StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_Texts");
                using (StartTests.WhenShown<Dlg_WF_RtfEditor>(editor =>
                {
                    // The rich text box is found by name anywhere inside the editor, and the OK
                    // button commits the typed text.
                    editor.Controls.Find("rtbText", true).Single().Text = "Terms of delivery";
                    ((Button)editor.AcceptButton).PerformClick();
                }))
                {
                    Click(window, "MI_NewPermanentData_OCM_ASCII_TEXT");
                }
                code = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
            }, window =>
            {
                using (StartTests.WhenShown<Dlg_WF_RtfEditor>(editor =>
                {
                    // The text read back on reopening; Cancel then closes the editor without
                    // saving.
                    shownAgain = editor.Controls.Find("rtbText", true).Single().Text;
                    ((Button)editor.CancelButton).PerformClick();
                }))
                {
                    EditAgain(window, code);
                }
            });

            Assert.Empty(messages);
            Assert.Equal("Terms of delivery", shownAgain.TrimEnd('\n'));
        }

        [Fact]
        public void ARestrictedGroupOfTheTextsTakesOnlyItsOwnTextsOutOfTheirList()
        {
            // Starting at -1 makes a count that was never written fail both asserts.
            int keptBesideTheRestrictedBin = -1, keptInTheRestrictedGroup = -1;
            StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_Texts");
                // The editor is accepted with no text, which is enough to create a text entry.
                using (StartTests.WhenShown<Dlg_WF_RtfEditor>(editor => ((Button)editor.AcceptButton).PerformClick()))
                {
                    Click(window, "MI_NewPermanentData_OCM_ASCII_TEXT");
                }
                HN_EditedObject text = Dlg_WF_Main.Manager.CurrentEditedObject;
                // The parent of the selected node, which the test takes to be the group that holds
                // the new text.
                string group = ((HN_TreeNode)window.TreeViewGroup.SelectedNode.Parent).ItemData.Code;
                // A separate list that holds only the new text, so the counts below reflect that
                // one text alone.
                HN_FormLanguageTextList texts = new HN_FormLanguageTextList(Dlg_WF_Main.Manager);
                texts.AddItem(text);
                try
                {
                    // Two rounds over the same list: first the recycle-bin code is restricted,
                    // then the text's own group. The second round starts from whatever the first
                    // one left.
                    foreach (string restricted in new[] { "K/TextRecycleBin", group })
                    {
                        HPermission permission = new HPermission();
                        // A permission with one data type entry for "Texts", whose access names
                        // the restricted code under PT_ALLOW_GROUP; the other arguments are passed
                        // as they stand.
                        permission.DataTypePermissions.Add(new HDataTypePermission(31, false, false, "Texts", new HDataTypePermissionAccess(restricted, restricted, DATATYPE_PERM_TYPE.PT_ALLOW_GROUP)));
                        HPermissionRepository.Default.Store(permission);
                        // Applied after each store, and the count is read straight after.
                        texts.BlockAccessToGroups();
                        if (restricted == group)
                            keptInTheRestrictedGroup = texts.Count;
                        else
                            keptBesideTheRestrictedBin = texts.Count;
                    }
                }
                finally
                {
                    // Stores a fresh permission without data type entries, also when the callback
                    // throws, so this test's restriction is not what the repository holds
                    // afterwards.
                    HPermissionRepository.Default.Store(new HPermission());
                }
            });

            // The bin restriction keeps the text (1), while restricting its own group removes it
            // (0).
            Assert.Equal(1, keptBesideTheRestrictedBin);
            Assert.Equal(0, keptInTheRestrictedGroup);
        }
    }
}
