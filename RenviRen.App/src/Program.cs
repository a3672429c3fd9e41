using System;
using System.IO;
using System.Windows.Forms;
using RenviRen.Common;

namespace RenviRen.App
{
    internal static class Program
    {
        /// <summary>
        /// Starts RenviRen: reads the framework preferences beside the program, initializes the
        /// application (graphics, library of the Content folder, structure, phases) and runs its
        /// main window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var application = new RenviRenApplication
            {
                FrameworkPreferences = new FrameworkPreferences(Path.Combine(Application.StartupPath, "FrameworkPreferences.xml"))
            };
            application.Initialize();
            Application.Run(new MainForm(application));
        }
    }
}
