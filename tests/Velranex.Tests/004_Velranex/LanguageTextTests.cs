/*
 * Runs the main window against a language text file made for each test, in a fresh temporary
 * folder that becomes the current directory. xUnit builds a new instance for every test, so the
 * constructor writes the folder and file and Dispose restores the directory and deletes the
 * folder. The window title is expected to stay "VELRANEX" until the texts are refreshed, and then
 * to take the user's language text.
 */
using System;
using System.IO;
using Xunit;

namespace Velranex.Tests.VelranexPart
{
    public class LanguageTextTests : IDisposable
    {
        /// <summary>
        /// Environment.CurrentDirectory is process-wide, so the old value is kept here to restore
        /// it.
        /// </summary>
        private readonly string m_OldDirectory = Environment.CurrentDirectory;
        private readonly string m_Directory = Path.Combine(Path.GetTempPath(), "texts" + Guid.NewGuid().ToString("N"));

        public LanguageTextTests()
        {
            // The kernel's language texts (context, language number, id, text); 0 is the user's language.
            Directory.CreateDirectory(m_Directory);
            // Only the language 0 line should reach the title. The language 2 line is there to
            // show that other languages are not picked.
            File.WriteAllLines(Path.Combine(m_Directory, "TranslateTxt.txt"), new[] { "WF_MAIN\t0\t0\tVELRANEX Planung", "WF_MAIN\t2\t0\tVELRANEX Conception" });
            Environment.CurrentDirectory = m_Directory;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_OldDirectory;
            Directory.Delete(m_Directory, true);
        }

        [Fact]
        public void TheMainWindowShowsItsTextInTheUsersLanguageOnceTheTextsAreRefreshed()
        {
            string before = null, after = null;
            StartTests.RunMainWindow(window =>
            {
                before = window.Text;
                Dlg_WF_Main.Manager.RefreshTranslatedText();
                after = window.Text;
            });

            Assert.Equal("VELRANEX", before);
            Assert.Equal("VELRANEX Planung", after);
        }
    }
}
