using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The start of VELRANEX: what the host did before the main window opened (the program's
    /// interfaces and singletons), the licence check, then the main window.
    /// </summary>
    public static class Program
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
            Application.Run(CreateMainWindow());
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

        /// <summary>The manager and the main window, joined; what runs once the licence check passed.</summary>
        public static Dlg_WF_Main CreateMainWindow()
        {
            HN_Manager manager = new HN_Manager();
            Dlg_WF_Main.Manager = manager;
            Dlg_WF_Main form = new Dlg_WF_Main();
            manager.DlgMain = form;
            return form;
        }
    }
}
