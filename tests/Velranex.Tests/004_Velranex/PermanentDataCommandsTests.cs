/*
 * Drives the main window through its permanent data commands and checks what the tree, the editor
 * panel and the message boxes show afterwards. Each test hands RunMainWindow one or more steps
 * that click ribbon commands by name, choose tree entries or send keys to the tree. The steps
 * store what they read into locals, and the assertions run only once the window has closed. The
 * helpers walk the tree of HN_TreeNode entries and find them by code, so most checks compare the
 * codes shown below a group. The edited object, the current list and the tree mode are read
 * through the static Dlg_WF_Main.Manager, which stays readable after the window is gone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;
using static Velranex.Tests.VelranexPart.StartTests;
using static Velranex.Tests.VelranexPart.MainWindowCommands;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>
    /// The main window's commands on the permanent data: the permanent data buttons, New, the job
    /// and list modes, copy, cut and paste, and the recycle bin, each clicked in the window.
    /// </summary>
    public class PermanentDataCommandsTests
    {
        /// <summary>
        /// Walks the tree depth first, yielding each entry before the entries it holds, so a group
        /// always comes before its contents. The foreach casts every node, so a node that is not an
        /// HN_TreeNode ends the walk with an exception.
        /// </summary>
        internal static IEnumerable<HN_TreeNode> Entries(TreeNodeCollection nodes)
        {
            foreach (HN_TreeNode node in nodes)
            {
                yield return node;
                foreach (HN_TreeNode below in Entries(node.Nodes))
                {
                    yield return below;
                }
            }
        }

        /// <summary>The entry of the group with the code.</summary>
        private static HN_TreeNode Group(Dlg_WF_Main window, string code)
        {
            // Single fails the test when no group entry, or more than one, carries the code, so
            // every group looked up here must be shown exactly once in the whole tree.
            return Entries(window.TreeViewGroup.Nodes).Single(n => n.ItemData is HN_Group && n.ItemData.Code == code);
        }

        /// <summary>The codes of what the entry holds.</summary>
        private static string[] Below(HN_TreeNode node)
        {
            // Only the entries directly below, in the order the tree shows them, so an assertion
            // comparing the result with an array also checks that order.
            return node.Nodes.Cast<HN_TreeNode>().Select(n => n.ItemData.Code).ToArray();
        }

        /// <summary>
        /// Choosing an entry by setting SelectedNode makes the tree raise its selection events, so
        /// the window shows the entry as it would for a user's pick.
        /// </summary>
        private static void Select(Dlg_WF_Main window, HN_TreeNode node)
        {
            window.TreeViewGroup.SelectedNode = node;
        }

        /// <summary>New among the piece articles, and the description the editor asks for typed in.</summary>
        private static HN_EditedObject NewPieceArticle(Dlg_WF_Main window)
        {
            // Needs exactly one TXT_Description field in the editor panel, so a kind whose New
            // opens that editor must be shown first. It returns the manager's current edited
            // object, which is the article New made.
            Click(window, "MI_New");
            Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("TXT_Description", true).Single().Text = "Hinge";
            return Dlg_WF_Main.Manager.CurrentEditedObject;
        }

        /// <summary>
        /// Calls the protected Control.OnKeyDown on the tree through reflection; the call
        /// dispatches to the tree's own override and raises KeyDown, so the window's shortcut
        /// handling runs without a real key press.
        /// </summary>
        private static void Keys(Dlg_WF_Main window, System.Windows.Forms.Keys keys)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window.TreeViewGroup, new object[] { new KeyEventArgs(keys) });
        }

        [Fact]
        public void APermanentDataButtonShowsItsKindInTheTreeAndItsTabWithTheListOfItsGroups()
        {
            string tab = null;
            string[] listed = null, kindBelow = null, otherBelow = null;
            List<string> messages = RunMainWindow(window =>
            {
                // Piece articles are shown first and orders after them, so otherBelow can show
                // what changing the kind does to the kind shown before.
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                Click(window, "_RB_Btn_PermanentData_Order");
                System.Windows.Forms.TabControl tabs = (System.Windows.Forms.TabControl)window.Controls.Find("pdTabControl", true).Single();
                tab = tabs.SelectedTab.Text;
                DataGridView list = (DataGridView)tabs.SelectedTab.Controls.Find("DGV_List", true).Single();
                // The first cell of each row holds the HN_EditedObject itself, not its text, so
                // the cast reads the code of the listed group.
                listed = list.Rows.Cast<DataGridViewRow>().Select(r => ((HN_EditedObject)r.Cells[0].Value).Code).ToArray();
                kindBelow = Below((HN_TreeNode)window.TreeViewGroup.SelectedNode);
                otherBelow = Below(window.FindRootNode(VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE));
            });

            Assert.Empty(messages);
            Assert.Equal("Orders", tab);
            Assert.Equal(new[] { "K/Order", "K/OrderRecycleBin", "SYS/Order" }, listed);
            // The tree below the chosen root must list the same groups as the tab's list, in the
            // same order.
            Assert.Equal(listed, kindBelow);
            // The kind shown before is folded away.
            Assert.Empty(otherBelow);
        }

        [Fact]
        public void NewJobTwiceGivesTwoJobsInTheTreeTheLastOneOpenForEditing()
        {
            HN_TreeNode first = null, second = null;
            string[] below = null;
            bool edited = false;
            List<string> messages = RunMainWindow(window =>
            {
                // After each MI_NewJob the tree's chosen entry is taken as the job just made.
                Click(window, "MI_NewJob");
                first = (HN_TreeNode)window.TreeViewGroup.SelectedNode;
                Click(window, "MI_NewJob");
                second = (HN_TreeNode)window.TreeViewGroup.SelectedNode;
                below = Below(Group(window, "SYS/Job"));
                // Both parts are needed: the manager must edit the second job's own object, and
                // that object must be Opened.
                edited = Dlg_WF_Main.Manager.CurrentEditedObject == second.ItemData && second.ItemData.Opened;
            });

            Assert.Empty(messages);
            Assert.IsType<HN_Job>(first.ItemData);
            Assert.IsType<HN_Job>(second.ItemData);
            // Two jobs made in a row must get different codes and both appear under SYS/Job.
            Assert.NotEqual(first.ItemData.Code, second.ItemData.Code);
            Assert.Contains(first.ItemData.Code, below);
            Assert.Contains(second.ItemData.Code, below);
            Assert.True(edited);
        }

        [Fact]
        public void NewAmongThePieceArticlesOpensTheNewArticleInThePieceArticleEditor()
        {
            object edited = null;
            Control editor = null;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                edited = NewPieceArticle(window);
                // Single also checks that the panel holds one control only, the editor New chose
                // for a piece article.
                editor = Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Cast<Control>().Single();
            });

            Assert.Empty(messages);
            Assert.IsType<HN_PieceArticle>(edited);
            Assert.IsType<Dlg_WU_PieceArticleTabsCtrl>(editor);
        }

        [Fact]
        public void TwoNewPieceArticlesEachKeepTheirOwnNumberAndDescription()
        {
            string[] first = null, second = null;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                HN_EditedObject hinge = NewPieceArticle(window);
                Click(window, "MI_Save");
                // The helper types Hinge into the second article first; the next line replaces it
                // with Handle, and the saved article must keep only the later text.
                HN_EditedObject handle = NewPieceArticle(window);
                Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("TXT_Description", true).Single().Text = "Handle";
                Click(window, "MI_Save");
                // The panel is kept and searched again after each Select, so the fields read are
                // those of the editor the selection shows, not those left over from the last New.
                Control editor = Dlg_WF_Main.Manager.PanelEditListContainer;
                Select(window, Entries(window.TreeViewGroup.Nodes).Single(n => n.ItemData == hinge));
                // Each array holds the code, the shown article number and the shown description;
                // the assertions expect the article number field to show the code.
                first = new[] { hinge.Code, editor.Controls.Find("TXT_ArticleNumber", true).Single().Text, editor.Controls.Find("TXT_Description", true).Single().Text };
                Select(window, Entries(window.TreeViewGroup.Nodes).Single(n => n.ItemData == handle));
                second = new[] { handle.Code, editor.Controls.Find("TXT_ArticleNumber", true).Single().Text, editor.Controls.Find("TXT_Description", true).Single().Text };
                // A new article saved without its description is refused.
                Click(window, "MI_New");
                // With no description typed, Save shows exactly one message box, which RunSteps
                // records and closes; the assertion on messages demands that one and no other.
                Click(window, "MI_Save");
            });

            Assert.Equal(new[] { first[0], first[0], "Hinge" }, first);
            Assert.Equal(new[] { second[0], second[0], "Handle" }, second);
            Assert.Equal(new[] { "__The article needs a number and a description." }, messages);
        }

        [Fact]
        public void TheJobModeShowsTheJobAloneAndTheListButtonBringsThePermanentDataBack()
        {
            int jobModeEntries = -1;
            bool checkBoxes = false, hidden = false;
            HN_EditedObject job = null, selected = null;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "MI_NewJob");
                job = Dlg_WF_Main.Manager.CurrentEditedObject;
                // MI_EditJob switches to job mode with the job just made; the tree then holds that
                // single entry and shows check boxes.
                Click(window, "MI_EditJob");
                jobModeEntries = Entries(window.TreeViewGroup.Nodes).Count();
                checkBoxes = window.TreeViewGroup.CheckBoxes;
                ((Button)window.Controls.Find("BT_ListView", true).Single()).PerformClick();
                // BT_ListView is expected to bring the permanent data back with the job still
                // chosen; TreeViewMode is read after the window has closed, through the static
                // manager.
                selected = ((HN_TreeNode)window.TreeViewGroup.SelectedNode).ItemData;
                ((CheckBox)window.Controls.Find("BT_HideTree", true).Single()).Checked = true;
                // Checking BT_HideTree collapses the split container's tree panel.
                hidden = window.SplitContainerGeneral.Panel1Collapsed;
            });

            Assert.Empty(messages);
            Assert.Equal(1, jobModeEntries);
            Assert.True(checkBoxes);
            Assert.Equal(E_TREE_VIEW_MODE.TVM_CLIENT, Dlg_WF_Main.Manager.TreeViewMode);
            Assert.Equal(job.Code, selected.Code);
            Assert.True(hidden);
        }

        [Fact]
        public void ACopiedPieceArticlePastedIntoAGroupIsShownThereToo()
        {
            HN_EditedObject article = null;
            string[] inGroup = null;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                Click(window, "MI_NewGroup");
                // The new group becomes the edited object, so its code is read here, before New
                // replaces it.
                string group = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                article = NewPieceArticle(window);
                // Copy acts on the chosen entry, which after New is the new article, as the cut
                // test also relies on.
                Click(window, "MI_MenuEditCopy_RB");
                Select(window, Group(window, group));
                Click(window, "MI_MenuEditInsert");
                inGroup = Below(Group(window, group));
            });

            Assert.Empty(messages);
            Assert.Contains(article.Code, inGroup);
            // The article is expected to have two tree entries: the one it had and the one the
            // paste added in the group.
            Assert.Equal(2, article.TreeNodeList.Count);
        }

        [Fact]
        public void SortShowsTheEntriesOfTheGroupChosenInTheOrderOfTheirCodes()
        {
            // Three materials, pasted into a group last one first: whatever the number of digits
            // of their codes, the group does not show them in the order of the codes before Sort.
            List<string> made = new List<string>();
            string[] before = null, after = null;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_Material");
                // Insert at index 0 keeps made newest first: with codes made in the order A, B, C
                // it holds C, B, A.
                for (int i = 0; i < 3; i++)
                {
                    Click(window, "MI_New");
                    made.Insert(0, Dlg_WF_Main.Manager.CurrentEditedObject.Code);
                }
                Click(window, "MI_NewGroup");
                string group = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                // Pasting one at a time in made's order leaves the group's entries in that order,
                // which before checks.
                foreach (string code in made)
                {
                    Select(window, Entries(window.TreeViewGroup.Nodes).First(n => n.ItemData.Code == code));
                    Click(window, "MI_MenuEditCopy_RB");
                    Select(window, Group(window, group));
                    Click(window, "MI_MenuEditInsert");
                }
                before = Below(Group(window, group));
                ((Button)window.Controls.Find("BTN_SortGroup", true).Single()).PerformClick();
                // The expected order is an ordinal comparison of the codes, so "10" comes before
                // "9" because the character '1' is below '9'.
                after = Below(Group(window, group));
            });

            Assert.Empty(messages);
            Assert.Equal(made, before);
            Assert.Equal(made.OrderBy(code => code, System.StringComparer.Ordinal), after);
        }

        [Fact]
        public void CtrlXAndCtrlVInTheTreeMoveAPieceArticleToAnotherGroup()
        {
            HN_EditedObject article = null;
            string[] left = null, reached = null;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                Click(window, "MI_NewGroup");
                string group = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                article = NewPieceArticle(window);
                // The article's group before the cut is the parent of the chosen entry, which New
                // left on the article.
                string from = ((HN_TreeNode)window.TreeViewGroup.SelectedNode.Parent).ItemData.Code;
                // Cut and paste go to the tree as key presses, not as menu clicks.
                Keys(window, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X);
                Select(window, Group(window, group));
                Keys(window, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V);
                left = Below(Group(window, from));
                reached = Below(Group(window, group));
            });

            Assert.Empty(messages);
            Assert.DoesNotContain(article.Code, left);
            Assert.Contains(article.Code, reached);
        }

        [Fact]
        public void AnArticleSentToTheRecycleBinLeavesItsGroupComesBackWithRestoreAllAndGoesWithEmpty()
        {
            string code = null;
            string[] sent = null, inBin = null, restored = null, binRestored = null;
            bool gone = false;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                code = NewPieceArticle(window).Code;
                // New left the article chosen, so it is the entry sent to the bin.
                Click(window, "MI_MenuEditSendToRecycleBin");
                sent = Below(Group(window, "SYS/PieceArticle"));
                inBin = Below(Group(window, "K/PieceArticleRecycleBin"));
                // Restore all acts on the chosen bin group.
                Select(window, Group(window, "K/PieceArticleRecycleBin"));
                Click(window, "MI_MenuEditRestoreAllFromBin");
                restored = Below(Group(window, "SYS/PieceArticle"));
                binRestored = Below(Group(window, "K/PieceArticleRecycleBin"));
                // Single here also checks that restoring left the article shown exactly once.
                Select(window, Entries(window.TreeViewGroup.Nodes).Single(n => n.ItemData.Code == code));
                Click(window, "MI_MenuEditSendToRecycleBin");
                // Empty shows its question; RunSteps records and closes the box, and the test
                // expects the article gone afterwards.
                Click(window, "MI_MenuEditEmptyRecycleBin");
                gone = !Entries(window.TreeViewGroup.Nodes).Any(n => n.ItemData.Code == code);
            });

            // Empty asks first; the answer (not No) lets it go on.
            Assert.Equal(new[] { "__Are you sure to remove these links from the recycle bin?" }, messages);
            Assert.DoesNotContain(code, sent);
            Assert.Contains(code, inBin);
            Assert.Contains(code, restored);
            Assert.DoesNotContain(code, binRestored);
            Assert.True(gone);
        }
    
        [Fact]
        public void RestoreLinkPutsAnArticleOfTheBinBackAndDeleteFromTheBinDeletesTheOther()
        {
            string kept = null, deleted = null;
            string[] inGroup = null;
            bool gone = false;
            List<string> messages = RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                kept = NewPieceArticle(window).Code;
                deleted = NewPieceArticle(window).Code;
                // The article named deleted was made last and is still chosen, so it goes to the
                // bin first; kept is chosen and sent after it.
                Click(window, "MI_MenuEditSendToRecycleBin");
                Select(window, Entries(window.TreeViewGroup.Nodes).Single(n => n.ItemData.Code == kept));
                Click(window, "MI_MenuEditSendToRecycleBin");
                // kept is now shown only in the bin, which Single checks, and Restore link is
                // expected to put it back in its group.
                Select(window, Entries(window.TreeViewGroup.Nodes).Single(n => n.ItemData.Code == kept));
                Click(window, "MI_MenuEditRestoreLink");
                Select(window, Entries(window.TreeViewGroup.Nodes).Single(n => n.ItemData.Code == deleted));
                // Deleting from the bin asks the question, and the test expects that one message
                // in all.
                Click(window, "MI_MenuEditDeleteFromRecycleBin");
                inGroup = Below(Group(window, "SYS/PieceArticle"));
                gone = !Entries(window.TreeViewGroup.Nodes).Any(n => n.ItemData.Code == deleted);
            });

            Assert.Contains(kept, inGroup);
            Assert.True(gone);
            Assert.Equal(new[] { "__Are you sure to remove these links from the recycle bin?" }, messages);
        }
    }
}
