/*
 * Shows a window in which the user confirms or picks new autosave, warnings and stock folders,
 * each shown next to its current folder. The constructor lets the user edit only the folders the
 * caller reports as invalid, then fills the new paths either from DefaultFolder or from the
 * current paths. The user can browse for folders, and OK creates any new folder that is missing.
 * Closing is refused unless OK succeeded, so the caller only gets the chosen paths together with a
 * true DialogResult.
 */
using System;
using System.Windows;
using Kernel.dotnet;
using System.ComponentModel;

namespace Presentation.WPF
{
    /// <summary>
    /// Interaction logic for Dlg_WPF_BackupFolders.xaml
    /// </summary>
    public partial class Dlg_WPF_BackupFolders : Window
    {
        /// <summary>
        /// Registered without metadata, so the path properties start as null and
        /// OverrideDefaultValues starts as false until something sets them.
        /// </summary>
        public static readonly DependencyProperty AutoSaveOldPathProperty = DependencyProperty.Register("AutoSaveOldPath", typeof(string), typeof(Dlg_WPF_BackupFolders));
        public static readonly DependencyProperty AutoSaveNewPathProperty = DependencyProperty.Register("AutoSaveNewPath", typeof(string), typeof(Dlg_WPF_BackupFolders));
        public static readonly DependencyProperty WarningsOldPathProperty = DependencyProperty.Register("WarningsOldPath", typeof(string), typeof(Dlg_WPF_BackupFolders));
        public static readonly DependencyProperty WarningsNewPathProperty = DependencyProperty.Register("WarningsNewPath", typeof(string), typeof(Dlg_WPF_BackupFolders));
        public static readonly DependencyProperty StockOldPathProperty = DependencyProperty.Register("StockOldPath", typeof(string), typeof(Dlg_WPF_BackupFolders));
        public static readonly DependencyProperty StockNewPathProperty = DependencyProperty.Register("StockNewPath", typeof(string), typeof(Dlg_WPF_BackupFolders));
        public static readonly DependencyProperty OverrideDefaultValuesProperty = DependencyProperty.Register("OverrideDefaultValues", typeof(bool), typeof(Dlg_WPF_BackupFolders));



        /// <summary>
        /// The wrappers only forward to GetValue/SetValue. WPF bindings set the dependency property
        /// directly, so logic added here would not run for bound changes.
        /// </summary>
        public string AutoSaveOldPath
        {
            get { return (string)GetValue(AutoSaveOldPathProperty); }
            set { SetValue(AutoSaveOldPathProperty, value); }
        }

        public string AutoSaveNewPath
        {
            get { return (string)GetValue(AutoSaveNewPathProperty); }
            set { SetValue(AutoSaveNewPathProperty, value); }
        }
        public string WarningsOldPath
        {
            get { return (string)GetValue(WarningsOldPathProperty); }
            set { SetValue(WarningsOldPathProperty, value); }
        }

        public string WarningsNewPath
        {
            get { return (string)GetValue(WarningsNewPathProperty); }
            set { SetValue(WarningsNewPathProperty, value); }
        }
        public string StockOldPath
        {
            get { return (string)GetValue(StockOldPathProperty); }
            set { SetValue(StockOldPathProperty, value); }
        }

        public string StockNewPath
        {
            get { return (string)GetValue(StockNewPathProperty); }
            set { SetValue(StockNewPathProperty, value); }
        }




        public bool OverrideDefaultValues
        {
            get { return (bool)GetValue(OverrideDefaultValuesProperty); }
            set { SetValue(OverrideDefaultValuesProperty, value); }
        }

        /// <summary>
        /// A plain field, not a dependency property, so setting it raises no change notification.
        /// applyOverrideDefaultValues reads it, so it must be set before Loaded or before the
        /// checkbox toggles to have any effect.
        /// </summary>
        public string DefaultFolder;


        public Dlg_WPF_BackupFolders(bool isAutoSaveDirectoryValid, bool isWarningsDirectoryValid, bool isStockDirectoryValid)
        {
            InitializeComponent();
            TranslateControls();

            // A folder reported as valid gets its new-path text box and browse button disabled, so
            // only invalid folders can be edited. The disabled new path is still overwritten by
            // applyOverrideDefaultValues.
            tbAutoSaveNew.IsEnabled = !isAutoSaveDirectoryValid;
            btnAutoSaveSearch.IsEnabled = !isAutoSaveDirectoryValid;

            tbWarningsNew.IsEnabled = !isWarningsDirectoryValid;
            btnWarningsSearch.IsEnabled = !isWarningsDirectoryValid;

            tbStockNew.IsEnabled = !isStockDirectoryValid;
            btnStockSearch.IsEnabled = !isStockDirectoryValid;

            // Runs before DataContext is set and before any caller can assign DefaultFolder, so
            // it is applied again on Loaded, once the caller has had the chance to set DefaultFolder.
            applyOverrideDefaultValues();
            Loaded += (s, args) => applyOverrideDefaultValues();

            // Making the window its own DataContext lets bindings with no explicit source resolve
            // against the path properties above.
            DataContext = this;
        }

        void TranslateControls()
        {
            // Strings are looked up in the AUTOS_ERR group by numeric key, with a fallback text.
            // Keys 10 and 11 serve all three current/new label pairs.
            HN_Localization tr = new HN_Localization("AUTOS_ERR");
            this.Title = tr.Translate(6, "__Please adapt the following settings");
            this.btnOK.Content = tr.Translate(23, "__OK");

            lAutoSaveOld.Content = tr.Translate(10, "__Current folder:");
            lAutoSaveNew.Content = tr.Translate(11, "__New folder:");
            lWarningsOld.Content = tr.Translate(10, "__Current folder:");
            lWarningsNew.Content = tr.Translate(11, "__New folder:");
            lStockOld.Content = tr.Translate(10, "__Current folder:");
            lStockNew.Content = tr.Translate(11, "__New folder:");
            gbAutoSaveDirectory.Header = tr.Translate(7, "__Input backup folder");
            gbWarningsDirectory.Header = tr.Translate(14, "__Input folder for warnings");
            gbStockDirectory.Header = tr.Translate(15, "__Input folder for stock ");
            cbOverrideDefaultValues.Content = tr.Translate(22, "__Override default values");
            // The tooltip comes from the separate TOOLTIP group, and one translated string is
            // shared by the three browse buttons.
            string cTransTooltip = HN_Localization.Translate("TOOLTIP", 8, "__Select file/folder");
            this.btnAutoSaveSearch.ToolTip = cTransTooltip;
            this.btnWarningsSearch.ToolTip = cTransTooltip;
            this.btnStockSearch.ToolTip = cTransTooltip;
        }

        /// <summary>
        /// When unchecked, all three new paths become DefaultFolder; when checked, each new path
        /// copies its current path. Either branch overwrites whatever the user typed or browsed.
        /// </summary>
        void applyOverrideDefaultValues()
        {
            if (OverrideDefaultValues == false)
            {
                AutoSaveNewPath = DefaultFolder;
                WarningsNewPath = DefaultFolder;
                StockNewPath = DefaultFolder;
            }
            else
            {
                AutoSaveNewPath = AutoSaveOldPath;
                WarningsNewPath = WarningsOldPath;
                StockNewPath = StockOldPath;
            }
        }


        /// <summary>
        /// The browser opens at the given path. It returns null when closed with anything other
        /// than OK, and the search handlers then keep the existing path.
        /// </summary>
        string getFolder(string selectedFolder)
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.SelectedPath = selectedFolder;

            System.Windows.Forms.DialogResult result = dlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                return dlg.SelectedPath;
            }
            return null;
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            // Despite its name, this flag turns true when any folder could not be created, and
            // DialogResult is set only while it stays false.
            bool ok = false;
            // An existing folder is accepted as is, and a missing one is created. A null path,
            // such as an unset DefaultFolder, makes CreateDirectory throw and lands in the catch
            // like any other failure.
            if (!System.IO.Directory.Exists(AutoSaveNewPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(AutoSaveNewPath);
                }
                catch (Exception)
                {
                    ok = true;
                    System.Windows.MessageBox.Show(HN_Localization.Translate("AUTOS_ERR", 12, "The directory doesn't exist!"));
                    tbAutoSaveNew.Focus();
                }
            }

            if (!System.IO.Directory.Exists(WarningsNewPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(WarningsNewPath);
                }
                catch (Exception)
                {
                    ok = true;
                    System.Windows.MessageBox.Show(HN_Localization.Translate("AUTOS_ERR", 12, "The directory doesn't exist!"));
                    tbWarningsNew.Focus();
                }
            }

            // The three checks run independently, so one failure neither stops the others nor
            // removes folders already created. Each failure shows its own message, and the focus
            // ends on the last failing text box.
            if (!System.IO.Directory.Exists(StockNewPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(StockNewPath);
                }
                catch (Exception)
                {
                    ok = true;
                    System.Windows.MessageBox.Show(HN_Localization.Translate("AUTOS_ERR", 12, "The directory doesn't exist!"));
                    tbStockNew.Focus();
                }
            }
            // Setting DialogResult to true closes the window, and evFormClosing then sees true and
            // lets it close.
            if (!ok)
                this.DialogResult = true;
        }

        /// <summary>
        /// Toggling the checkbox reapplies the fill. For example, switching it off after browsing
        /// replaces all three new paths with DefaultFolder.
        /// </summary>
        private void OnOverrideDefaultValuesChanged(object sender, RoutedEventArgs e)
        {
            applyOverrideDefaultValues();
        }

        private void OnSearchAutoSave(object sender, RoutedEventArgs e)
        {
            // Cancelling the browser leaves the new path unchanged.
            string selectedFolder = getFolder(AutoSaveNewPath);
            if (selectedFolder != null)
                AutoSaveNewPath = selectedFolder;
        }

        private void OnSearchWarnings(object sender, RoutedEventArgs e)
        {
            string selectedFolder = getFolder(WarningsNewPath);
            if (selectedFolder != null)
                WarningsNewPath = selectedFolder;
        }
        private void OnSearchStock(object sender, RoutedEventArgs e)
        {
            string selectedFolder = getFolder(StockNewPath);
            if (selectedFolder != null)
                StockNewPath = selectedFolder;
        }

        /// <summary>
        /// Cancels any close that lacks DialogResult true, such as the title-bar button, and tells
        /// the user that OK is required.
        /// </summary>
        void evFormClosing(object sender, CancelEventArgs e)
        {
            if ((DialogResult == null) || (DialogResult == false))
            {
                System.Windows.MessageBox.Show(HN_Localization.Translate("AUTOS_ERR", 13, "__You have to take over the backup folder with OK!"));
                e.Cancel = true;
            }
        }

    }
}
