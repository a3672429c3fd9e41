using System;
using System.IO;
using RenviRen.App;

namespace Velranex.Tests.RenviRenApp
{
    /// <summary>
    /// The documentation's page header takes the logo from the Content folder beside the running
    /// program, here the test runner: it is put there while the test runs.
    /// </summary>
    internal sealed class LogoBesideRunner : IDisposable
    {
        private readonly string _icons = Path.Combine(System.Windows.Forms.Application.StartupPath, "Content", "RenviRenIcons");
        private readonly string _logo;
        private readonly bool _madeIcons;

        public LogoBesideRunner()
        {
            _madeIcons = !Directory.Exists(_icons);
            Directory.CreateDirectory(_icons);
            _logo = Path.Combine(_icons, "zalderex_logo.png");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RenviRenApplication).Assembly.Location), "Content", "RenviRenIcons", "zalderex_logo.png"), _logo, true);
        }

        public void Dispose()
        {
            File.Delete(_logo);
            if (_madeIcons)
                Directory.Delete(Path.GetDirectoryName(_icons), true);
        }
    }
}
