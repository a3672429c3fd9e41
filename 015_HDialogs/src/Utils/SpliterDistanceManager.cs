using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace HDialogs.Utils
{
    /// <summary>
    /// Keeps a split container's splitter where the user left it, per dialog name, in the
    /// program's settings key. AutoSaveOnMove stores each move; RestoreSettingsOnLayoutShow puts
    /// the stored distance back the first time the container is laid out visible. The optional
    /// action runs after a restore (for example a zoom to fit the new pane sizes).
    /// </summary>
    public class SpliterDistanceManager
    {
        private const string SettingsKey = @"Software\Evnoro\Velranex\Settings\";
        private readonly SplitContainer _splitContainer;
        private readonly string _name;
        private readonly Action _afterRestore;
        private bool _autoSaveOnMove;
        private bool _restoreSettingsOnLayoutShow;
        private bool _restored;

        public SpliterDistanceManager(SplitContainer splitContainer, string name)
            : this(splitContainer, name, null)
        {
        }

        public SpliterDistanceManager(SplitContainer splitContainer, string name, Action afterRestore)
        {
            _splitContainer = splitContainer;
            _name = name;
            _afterRestore = afterRestore;
        }

        public bool AutoSaveOnMove
        {
            get { return _autoSaveOnMove; }
            set
            {
                if (value && !_autoSaveOnMove)
                    _splitContainer.SplitterMoved += (s, e) => SaveWindowSettings();
                _autoSaveOnMove = value;
            }
        }

        public bool RestoreSettingsOnLayoutShow
        {
            get { return _restoreSettingsOnLayoutShow; }
            set
            {
                if (value && !_restoreSettingsOnLayoutShow)
                    _splitContainer.Layout += SplitContainer_Layout;
                _restoreSettingsOnLayoutShow = value;
            }
        }

        private void SplitContainer_Layout(object sender, LayoutEventArgs e)
        {
            if (_restored || !_restoreSettingsOnLayoutShow || !_splitContainer.Visible)
                return;
            _restored = true;
            RestoreWindowSettings();
        }

        public void SaveWindowSettings()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(SettingsKey + _name))
                key.SetValue("SplitterDistance", _splitContainer.SplitterDistance, RegistryValueKind.DWord);
        }

        public void RestoreWindowSettings()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(SettingsKey + _name))
            {
                var distance = key?.GetValue("SplitterDistance") as int?;
                if (distance.HasValue && distance.Value > 0 && distance.Value < _splitContainer.Width)
                    _splitContainer.SplitterDistance = distance.Value;
            }
            _afterRestore?.Invoke();
        }
    }
}
