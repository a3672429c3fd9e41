using System;
using System.IO;
using RenviRen.App;
using RenviRen.Common;

namespace Velranex.Tests.RenviRenApp
{
    /// <summary>
    /// RenviRen as its Program starts it: the preferences beside the program, Initialize, the main
    /// window shown.
    /// </summary>
    internal sealed class ShownRenviRen : IDisposable
    {
        public RenviRenApplication App { get; }
        public MainForm Form { get; }

        public ShownRenviRen(RenviRenApplication app = null)
        {
            App = app ?? new RenviRenApplication();
            string dir = Path.GetDirectoryName(typeof(RenviRenApplication).Assembly.Location);
            App.FrameworkPreferences = new FrameworkPreferences(Path.Combine(dir, "FrameworkPreferences.xml"));
            App.Initialize();
            Form = new MainForm(App);
            Form.Show();
        }

        /// <summary>
        /// Places a block of the parametric blocks' library through the block manager.
        /// </summary>
        public void PlaceBlock(string id = "PB001")
        {
            App.BlockManager.PlaceBuildingBlock(id);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
