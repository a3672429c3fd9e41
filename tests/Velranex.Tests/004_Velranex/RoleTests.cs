/*
 * Checks the role editor end to end. Menu entries unchecked in a new role must survive a switch to
 * another kind and back. On the next start of the main window, the denied ribbon items must be
 * disabled and each saved role must still show its own denials. Each test runs the window twice,
 * once to edit and once to read back. For the length of each test, the working directory points at
 * a new temporary folder, so no test starts with rights stored by another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HPermissionManagement.Base;
using HPermissionManagement.EditPermission;
using Xunit;
using static Velranex.Tests.VelranexPart.StartTests;

namespace Velranex.Tests.VelranexPart
{
    public class RoleTests : IDisposable
    {
        /// <summary>
        /// Both values are taken per test, since xUnit makes a new instance of the class for each
        /// test; the folder name gets a new GUID every time.
        /// </summary>
        private readonly string m_OldDirectory = Environment.CurrentDirectory;
        private readonly string m_Directory = Path.Combine(Path.GetTempPath(), "roles" + Guid.NewGuid().ToString("N"));

        public RoleTests()
        {
            // The kernel keeps the user rights in the working directory.
            Directory.CreateDirectory(m_Directory);
            Environment.CurrentDirectory = m_Directory;
        }

        public void Dispose()
        {
            // Restores the directory and removes the folder with all the kernel wrote there;
            // storing an empty HPermission keeps a denial out of the default repository for later
            // tests.
            Environment.CurrentDirectory = m_OldDirectory;
            Directory.Delete(m_Directory, true);
            HPermissionRepository.Default.Store(new HPermission());
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Flattens the tree depth first, each node before its children.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        private static TreeNode MenuEntry(string key)
        {
            // Works only while the panel holds exactly one control, the role editor, whose
            // menuItemPermissionsTreeView tags each node with an HMenuItemPermissionViewModel;
            // Single fails when the key is missing or listed twice.
            Control editor = Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Cast<Control>().Single();
            TreeView menus = (TreeView)editor.Controls.Find("menuItemPermissionsTreeView", true).Single();
            return Nodes(menus.Nodes).Single(n => ((HMenuItemPermissionViewModel)n.Tag).MenuItemPermission.Key == key);
        }

        [Fact]
        public void ARibbonButtonDeniedInTheRoleEditorIsDisabledAtTheNextStart()
        {
            Control shown = null;
            bool deniedShownAgain = true, enabledNextTime = true;
            RunMainWindow(window =>
            {
                MainWindowCommands.Command(window, "_RB_Btn_PermanentData_Role").RaiseClick();
                MainWindowCommands.Command(window, "MI_New").RaiseClick();
                shown = Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Cast<Control>().Single();
                // Unchecking an entry is the denial; no Save is clicked in this test.
                MenuEntry("MI_CheckPermanentData").Checked = false;
                // Another kind chosen: the editor's input is kept; the role chosen again shows it.
                HN_EditedObject role = Dlg_WF_Main.Manager.CurrentEditedObject;
                MainWindowCommands.Command(window, "_RB_Btn_PermanentData_Job").RaiseClick();
                MainWindowCommands.Command(window, "_RB_Btn_PermanentData_Role").RaiseClick();
                // Search finds the role in the current list, and choosing its first tree entry
                // shows it in the editor again.
                window.TreeViewGroup.SelectedNode = Dlg_WF_Main.Manager.CurrentList.Search(role.Code).TreeNodeList[0];
                deniedShownAgain = MenuEntry("MI_CheckPermanentData").Checked;
            });
            // A second run of the window shows whether the denial was applied at start.
            RunMainWindow(window => enabledNextTime = FindItem(window, "MI_CheckPermanentData").Enabled);

            Assert.IsType<Dlg_WU_Role>(shown);
            Assert.False(deniedShownAgain);
            Assert.False(enabledNextTime);
        }

        [Fact]
        public void TwoRolesSavedEachShowTheirOwnDenialsAtTheNextStart()
        {
            string first = null, second = null;
            bool[] firstShown = null, secondShown = null;
            string[] keys = { "MI_CheckPermanentData", "MI_Statistics", "MI_MailJournal" };
            RunMainWindow(window =>
            {
                MainWindowCommands.Click(window, "_RB_Btn_PermanentData_Role");
                MainWindowCommands.Click(window, "MI_New");
                first = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                MenuEntry(keys[0]).Checked = false;
                MenuEntry(keys[1]).Checked = false;
                MainWindowCommands.Click(window, "MI_New");
                second = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                MenuEntry(keys[2]).Checked = false;
                // Choosing another kind is the only step after the second role's change, and the
                // second run expects both roles' changes kept, this last one too.
                MainWindowCommands.Click(window, "_RB_Btn_PermanentData_Job");
            });
            RunMainWindow(window =>
            {
                MainWindowCommands.Click(window, "_RB_Btn_PermanentData_Role");
                window.TreeViewGroup.SelectedNode = Dlg_WF_Main.Manager.CurrentList.Search(first).TreeNodeList[0];
                firstShown = keys.Select(k => MenuEntry(k).Checked).ToArray();
                window.TreeViewGroup.SelectedNode = Dlg_WF_Main.Manager.CurrentList.Search(second).TreeNodeList[0];
                secondShown = keys.Select(k => MenuEntry(k).Checked).ToArray();
            });

            // Checked means allowed: the first role denies the first two keys, the second only the
            // third.
            Assert.Equal(new[] { false, false, true }, firstShown);
            Assert.Equal(new[] { true, true, false }, secondShown);
        }
    }
}
