using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The start of VELRANEX: what the host did before the main window opened (the program's
    /// interfaces and singletons), the licence check, then the main window.
    /// </summary>
    public static partial class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Initialize();
            // The licence check: without a valid licence the program ends here.
            if (Module1.OpenWFCheckForLicense())
            {
                return;
            }
            RunMainWindow();
        }

        /// <summary>The interfaces and singletons the program's parts read.</summary>
        public static void Initialize()
        {
            Module1.InitTranslationInterface();
            Module1.InitManageLanguageItemList();
            Module1.InitGlobalTool();
            Module1.InitFramework3DInterface();
            Module1.InitWYSIWYGReportGeneratorInterface();
        }

        /// <summary>
        /// What runs once the licence check passed: the main window (Program.MainWindow.cs, built
        /// with the main window).
        /// </summary>
        static partial void RunMainWindow();
    }
}
