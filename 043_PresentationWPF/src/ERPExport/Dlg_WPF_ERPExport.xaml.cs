/*
 * A WPF dialog that edits an export configuration, working on one configuration object while
 * keeping a second one as the saved state. The constructor stores both objects before
 * TranslateControls runs, because that method reads the module flags of the working object to
 * build the export type list. It then sets the window as its own DataContext, so bindings read the
 * lookup dictionaries and the working configuration. Changes reach the second object only through
 * CopyFrom, on OK or when the user answers Yes to the prompt shown on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Kernel.dotnet;
using Microsoft.Win32;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;

namespace Presentation.WPF.ERPExport
{
    public partial class Dlg_WPF_ERPExport : Window, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// These three texts are filled by TranslateControls and used later by the file dialog and
        /// the closing prompt.
        /// </summary>
        string _openFileDialogTitle;
        string _openFileDialogFilter;
        string _saveDiscardChanges;
        bool _showHealineTextbox;

        public H_ERPExportConfigPtr ERPExportConfigPtr { get { return _ERPExportConfigPtr; } }
        /// <summary>
        /// The working object is the one edited, while the original is only written by CopyFrom; a
        /// difference between them is what counts as unsaved changes.
        /// </summary>
        H_ERPExportConfigPtr _ERPExportConfigPtr;
        H_ERPExportConfigPtr _ERPExportConfigPtrOriginal;

        public Dictionary<int, string> ERPExportTypes { get { return _ERPExportTypes; } }
        Dictionary<int, string> _ERPExportTypes;

        public Dictionary<int, string> ERPExportConstructionViewTypes { get { return _ERPExportConstructionViewTypes; } }
        Dictionary<int, string> _ERPExportConstructionViewTypes;

        #endregion

        #region Properties

        /// <summary>
        /// The setter raises no PropertyChanged, so bindings don't see later changes.
        /// </summary>
        public bool ShowHeadline { get { return _showHealineTextbox; } set { _showHealineTextbox = value; } }

        #endregion

        #region Constructor

        public Dlg_WPF_ERPExport(H_ERPExportConfigPtr erpExportConfigPtr,
                                 H_ERPExportConfigPtr erpExportConfigPtrOriginal)
        {
            // Both objects must be stored before TranslateControls, which reads
            // _ERPExportConfigPtr; if it were null there, no export types would be listed.
            _ERPExportConfigPtr = erpExportConfigPtr;
            _ERPExportConfigPtrOriginal = erpExportConfigPtrOriginal;

            InitializeComponent();
            TranslateControls();
            // DataContext is set after TranslateControls so the dictionaries already exist when
            // bindings first read them.
            DataContext = this;

            _showHealineTextbox = false; 
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property when none is passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string name = null)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lets the user pick or type a target file and splits the result into the file name and
        /// folder text boxes.
        /// </summary>
        private void erpFilePathButton_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Title = _openFileDialogTitle;
            openFileDialog.Filter = _openFileDialogFilter;
            openFileDialog.InitialDirectory = erpFilePathTxt.Text;
            openFileDialog.FileName = erpFileNameTxt.Text;
            openFileDialog.DefaultExt = "xml";
            // If the folder in the text box is missing, the dialog starts in the process's current
            // directory instead.
            if (!Directory.Exists(openFileDialog.InitialDirectory))
            {
                openFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
            }
            // A name that doesn't exist yet may be entered, so the dialog can choose a new output
            // file.
            openFileDialog.CheckFileExists = false;
            if (true == openFileDialog.ShowDialog())
            {
                erpFileNameTxt.Text = openFileDialog.SafeFileName;
                // The folder is the full path up to the last backslash, for example
                // "C:\Exports\out.xml" gives "C:\Exports", while SafeFileName gives "out.xml".
                erpFilePathTxt.Text = openFileDialog.FileName.Substring(0, openFileDialog.FileName.LastIndexOf('\\'));
            }
        }

        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            // After copying, the two objects compare equal, so the Closing handler started by
            // Close lets the window shut without a prompt.
            if (!_ERPExportConfigPtr.IsEqual(_ERPExportConfigPtrOriginal))
            {
                _ERPExportConfigPtrOriginal.CopyFrom(_ERPExportConfigPtr);
            }
            Close();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Window closing event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Clipboard.Clear();

            // TryClose returns true to keep the window open, which is written straight to
            // e.Cancel.
            e.Cancel = TryClose();
        }

        /// <summary>
        /// TryClose.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        private bool TryClose()
        {
            // With no differences the window closes without asking. Otherwise Yes saves the edits
            // into the original and closes, No closes and leaves the original as it was, and
            // Cancel or dismissing the box keeps the window open.
            if (!_ERPExportConfigPtr.IsEqual(_ERPExportConfigPtrOriginal))
            {
                MessageBoxResult result = MessageBox.Show(_saveDiscardChanges, Title, MessageBoxButton.YesNoCancel,
                                                          MessageBoxImage.Exclamation);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        _ERPExportConfigPtrOriginal.CopyFrom(_ERPExportConfigPtr);
                        return false;
                    case MessageBoxResult.No:
                        return false;
                    default:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// TranslateControls.
        /// </summary>
        private void TranslateControls()
        {
            // Texts come from three localization sections: loc01 holds the dialog texts, loc02 the
            // button captions and loc03 the tooltips.
            HN_Localization loc01 = new HN_Localization("ERP_EXPORT");
            HN_Localization loc02 = new HN_Localization("BUTT_TXT");
            HN_Localization loc03 = new HN_Localization("TOOLTIP");

            Title = loc01.Translate(1, "__ERP export configuration");

            erpTypeLbl.Content = loc01.Translate(2, "__ERP type:");
            erpFileNameLbl.Content = loc01.Translate(3, "__ERP file:");
            erpFilePathLbl.Content = loc01.Translate(4, "__File path:");
            headlineLbl.Content = loc01.Translate(5, "__Headline:");

            constructionGbx.Header = loc01.Translate(6, "__Construction");
            trimsCkbx.Content = loc01.Translate(7, "__Trims");

            detailsOfInfillsGbx.Header = loc01.Translate(8, "__Details of infills");
            infillDescriptionRbtn.Content = loc01.Translate(9, "__Infill description");
            descriptionForOfferRbtn.Content = loc01.Translate(10, "__Description for offer");

            additionalArticlesGbx.Header = loc01.Translate(11, "__Additional articles");
            articleNumberCkbx.Content = loc01.Translate(12, "__Article number");
            descriptionAddArtCkbx.Content = loc01.Translate(13, "__Description");
            quantityCkbx.Content = loc01.Translate(14, "__Quantity");
            surfaceTreatmentCkbx.Content = loc01.Translate(15, "__Surface treatment");
            technicalDimensionsCkbx.Content = loc01.Translate(16, "__Technical dimensions");

            constructionViewGbx.Header = loc01.Translate(17, "__Construction view");
            withViewLbl.Content = loc01.Translate(18, "__With view:");
            dimensionsCkbx.Content = loc01.Translate(19, "__Dimensions");
            withoutColorCkbx.Content = loc01.Translate(20, "__Without color");

            glassPanelGbx.Header = loc01.Translate(21, "__Glass panel");
            idOfGlassPanelTableCkbx.Content = loc01.Translate(22, "__Id of glass/panel table");
            descriptionGlassPanelCkbx.Content = loc01.Translate(23, "__Description");
            compositionCkbx.Content = loc01.Translate(24, "__Composition");
            thicknessCkbx.Content = loc01.Translate(25, "__Thickness");
            surfaceCkbx.Content = loc01.Translate(26, "__Surface");
            jobItemCkbx.Content = loc01.Translate(27, "__Job item");
            glassPanelDetailsSeparateCkbx.Content = loc01.Translate(28, "__Glass/panel details separate from infills");

            _openFileDialogTitle = loc01.Translate(29, "__Save as");
            // The filter is description|pattern pairs, giving three choices: xml, xlsx and all
            // files; entry 30 is shared by the first two descriptions.
            _openFileDialogFilter = $"{loc01.Translate(30, "__ERP files")} (*.xml)|*.xml|{loc01.Translate(30, "__ERP files")} (*.xlsx)|*.xlsx|{loc01.Translate(31, "__All files")} (*.*)|*.*||";
            _saveDiscardChanges = loc01.Translate(32, "__Do you want to save changes?");

            _ERPExportTypes = new Dictionary<int, string>();

            // The type list depends on licensed modules: ERP PPS adds keys 1 and 3, extended ERP
            // adds key 2, and with neither module or a null configuration the list stays empty.
            if (_ERPExportConfigPtr != null)
            {
                if (_ERPExportConfigPtr.HasModuleErpPps)
                {
                    _ERPExportTypes.Add(1, loc01.Translate(33, "__PROMET"));
                    _ERPExportTypes.Add(3, loc01.Translate(34, "__ERP Plus"));
                }

                if (_ERPExportConfigPtr.HasModuleExtendedErp)
                {
                    _ERPExportTypes.Add(2, loc01.Translate(35, "__ERP detailed"));
                }
            }

            // The dictionary is rebuilt from entries sorted by their translated text, so insertion
            // order follows the display text in the current language rather than the key order.
            _ERPExportTypes = _ERPExportTypes.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);

            _ERPExportConstructionViewTypes = new Dictionary<int, string>();
            // Keys 0 to 2 are the stored construction view codes, and the display texts are sorted
            // in the same way as the export types.
            _ERPExportConstructionViewTypes.Add(0, loc01.Translate(36, "__From inside"));
            _ERPExportConstructionViewTypes.Add(1, loc01.Translate(37, "__From outside"));
            _ERPExportConstructionViewTypes.Add(2, loc01.Translate(38, "__Stored"));
            _ERPExportConstructionViewTypes = _ERPExportConstructionViewTypes.OrderBy(x => x.Value)
                                                                             .ToDictionary(x => x.Key, x => x.Value);

            erpFilePathButton.ToolTip = loc03.Translate(8, "__Select file/folder");
            okBtn.Content = loc02.Translate(1, "__OK");
            cancelBtn.Content = loc02.Translate(2, "__Cancel");
        }

        #endregion

        private void erpTypeCbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
