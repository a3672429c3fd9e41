/*
 * Drives the main window through its unlock, edit and lock commands on a new piece article, and
 * after each command records whether the article holds lock data. The test expects no message and
 * an alternating unlocked, locked, unlocked, locked sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Velranex.Tests.VelranexPart.MainWindowCommands;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The main window's commands on the current object: edit, lock and unlock.</summary>
    public class EditToolsCommandTests
    {
        [Fact]
        public unsafe void UnlockReleasesTheNewArticleEditAndLockTakeItAgain()
        {
            List<bool> locked = new List<bool>();
            List<string> messages = StartTests.RunMainWindow(window =>
            {
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                Click(window, "MI_New");
                Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("TXT_Description", true).Single().Text = "Hinge";
                HN_EditedObject article = Dlg_WF_Main.Manager.CurrentEditedObject;
                // Each lock state is read right after its own click, so the four commands line up
                // one for one with the expected false, true, false, true.
                foreach (string command in new[] { "MI_MenuEditUnlock", "MI_MenuEditEdit_RB", "MI_MenuEditUnlock_RB", "MI_MenuEditLock" })
                {
                    Click(window, command);
                    locked.Add(article.GetLockData() != null);
                }
            });

            Assert.Empty(messages);
            Assert.Equal(new[] { false, true, false, true }, locked);
        }
    }
}
