using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The part of the start after the licence check: the manager and the main window, joined.</summary>
    public static partial class Program
    {
        static partial void RunMainWindow()
        {
            Application.Run(CreateMainWindow());
        }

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
