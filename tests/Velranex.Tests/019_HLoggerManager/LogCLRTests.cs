/*
 * Checks that the LogCLR singleton reads its settings from Logs/logInformation.txt under the
 * current directory and filters messages by category and severity. The test writes that file into
 * a fresh temp folder and makes that folder the current directory. It calls DeleteInstance before
 * GetInstance so the singleton rereads the settings instead of reusing an instance from another
 * test. The finally block drops the instance again and restores the directory.
 */
using System;
using System.IO;
using HLoggerManager;
using Xunit;

namespace Velranex.Tests.HLogger
{
    public class LogCLRTests
    {
        [Fact]
        public void WritesOnlyMessagesAtOrAboveTheConfiguredSeverity()
        {
            string dir = Path.Combine(Path.GetTempPath(), "logclr" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Logs"));
            // Enables only the License category, writing to a file named lic with a HIGH
            // threshold; every other category stays undefined.
            File.WriteAllLines(Path.Combine(dir, "Logs", "logInformation.txt"), new[]
            {
                "# test settings", "ForCategory License", "UseFile 1", "SeverityLevel HIGH", "FileName lic"
            });
            string old = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = dir;
                LogCLR.DeleteInstance();
                LogCLR log = LogCLR.GetInstance();
                Assert.True(log.IsCategoryEnabled(eCategory.License));
                Assert.False(log.IsCategoryEnabled(eCategory.OpenGL));
                log.Write(eCategory.License, eSeverity.LOW, "dropped {0}", 1);
                log.Write(eCategory.License, eSeverity.CRITICAL, "kept {0}\nline", 2);
                log.Write(eCategory.OpenGL, eSeverity.CRITICAL, "no definition");
                string text = File.ReadAllText(Path.Combine(dir, "Logs", "lic.log"));
                // The LOW message is dropped and the CRITICAL one kept, with its argument
                // formatted, its embedded newline removed, a leading space and a closing newline.
                // The OpenGL write adds nothing to this file.
                Assert.Equal(" kept 2line\n", text);
            }
            finally
            {
                LogCLR.DeleteInstance();
                Environment.CurrentDirectory = old;
            }
        }
    }
}
