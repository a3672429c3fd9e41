/*
 * Code-behind for a WPF window that lists machines of PMC and saw type in a ranked grid. For the
 * selected machine it edits the file-generation settings, the job numbering styles and the list of
 * length articles the machine may not use. The constructor loads every list from an
 * HN_MachineManagementManager, builds the grid columns in code, takes a snapshot of the machine
 * order and an id-to-name map, and warns about duplicate names or ids. Selecting a row drives most
 * of the rest: it resolves the machine type, picks the file-format list, shows or hides many
 * controls for PMC, saw and Alucam variants, syncs the shared article flags and redraws the
 * article picture. Context-menu commands add, delete, copy and paste machines through the
 * clipboard, and in job or user-configuration mode a left-drag reorders rows. On close, a change
 * of order or count, or any item's HasChanges, prompts a save, which renumbers rankings from 1 and
 * writes through the manager.
 */
using Kernel.dotnet;
using Kernel.dotnet.Machine;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using BrushConverter = System.Windows.Media.BrushConverter;
using WF = System.Windows.Forms;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using Clipboard = System.Windows.Clipboard;
using CollectionViewSource = System.Windows.Data.CollectionViewSource;
using ComboBox = System.Windows.Controls.ComboBox;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using Grid = System.Windows.Controls.Grid;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using RadioButton = System.Windows.Controls.RadioButton;
using TextBox = System.Windows.Controls.TextBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Popup = System.Windows.Controls.Primitives.Popup;
using BoolToVisibleConverter = Presentation.WPF.ERPExport.BoolToVisibleConverter;



namespace Presentation.WPF.Machine
{
    /// <summary>
    /// Interaction logic for Dlg_MachineManagement.xaml
    /// </summary>
    public partial class Dlg_MachineManagement : Window, INotifyPropertyChanged
    {
        #region private attributs
        /// <summary>
        /// Default pixel size of the article drawing. The constructor copies both values into
        /// AllArticlesDrawingGrpWidth and AllArticlesDrawingGrpHeight, and those are passed to the
        /// manager each time the drawing is rendered.
        /// </summary>
        public const int _standardImageWidth = 120;
        public const int _standardImageHeight = 120;

        // file format ids of the Alucam output
        private const int PmcAlucamFileType = 7;
        /// <summary>
        /// Both ids are compared with the file-type combo's SelectedValue and written into a
        /// machine's FileType when Run in Alucam is checked. The browse handlers switch to the
        /// AluCam text boxes and the xml default only on a PmcAlucamFileType match, and the saw
        /// layout hides its DXF and label controls only on SawAlucamFileType.
        /// </summary>
        private const int SawAlucamFileType = 106;

        // barcode length
        private Dictionary<int, string> _barCodeLength;

        // the object that has been clicked for deletion
        private object _allMachinesDgrdRightMouseButtonDownOnRow;
        /// <summary>
        /// Supplies every list the dialog shows and performs all writes. MachinesList is bound
        /// directly to the machines grid and is reordered in place by drag and drop, so the grid
        /// and DoSave always see the same order.
        /// </summary>
        private HN_MachineManagementManager _manager;
        /// <summary>
        /// Holds MachinesList as it was at construction, and is refilled by DoSave.
        /// AllMachinesDgrdItemsSourceHasChanges compares it with the live list position by position
        /// to detect reordering, additions and deletions.
        /// </summary>
        public List<HN_MachineRankingItem> _allMachinesDgrdItemsSourceInitial;
        /// <summary>
        /// Maps MachineId to machine name. It is filled once per id at construction, and when ids
        /// repeat the first name wins. Paste adds to it and delete removes from it.
        /// ValidateMachineNames groups its values to find names used by more than one id.
        /// </summary>
        private Dictionary<string, string> _allMachineNames;

        /// <summary>
        /// The selected machine item
        /// </summary>
        private HN_MachineRankingItem _selectedMachineRankingItem;

        // machine file type
        List<HN_MachineFileFormat> _machineFilePmcTypeList;
        List<HN_MachineFileFormat> _machineFileSawTypeList;
        /// <summary>
        /// The sorted PMC or saw format list currently offered by the file-type combo.
        /// IntializeControlSourceInFileGenerationSettings swaps it according to the selected
        /// machine's type.
        /// </summary>
        List<HN_MachineFileFormat> _machineFileTypeSource;

        //ETK
        List<HN_MachineFileFormat> _machineFileEtkTypeList;

        //For filter search all Length Articles
        private Dictionary<int, string> _allFilterPrefixList;

        // Context menu visibility based on "IsCalledFromUserConfiguration"
        private Visibility _addIsVisible;
        /// <summary>
        /// The Add entry is shown only in user-configuration mode, while New PMC, New Saw, Copy and
        /// Paste are shown only outside it. The constructor sets all five from that one flag.
        /// </summary>
        private Visibility _addNewSawIsVisible;
        private Visibility _addNewPmcIsVisible;
        private Visibility _copyIsVisible;
        private Visibility _pasteIsVisible;

        //Copy/Paste options menu
        private bool _canCopy;
        /// <summary>
        /// Bound to the context-menu entries. They are recomputed on every right mouse button down
        /// in the machines grid, from the row under the pointer.
        /// </summary>
        private bool _canPaste;
        private bool _canDelete;

        // filtering options
        private bool _allFilterPrefixCmbEnabled;

        // is this a read only dialog
        private bool _isReadOnly;
        /// <summary>
        /// SelectMachinesDataGridRow, the delete handler and the context menu's Closed handler set
        /// this to true. The selection handler sets it to false when the grid selection becomes
        /// empty.
        /// </summary>
        private bool _isMachineSelected;

        // dxf, file, label template extension and filters
        private String _psDefExt;
        /// <summary>
        /// Browse-dialog settings. For a PMC machine _psDefExt becomes pbz and _sFilter a
        /// three-entry filter, and both are cleared for a saw. _psDefExtAluCam becomes xml once a
        /// PMC machine has been laid out and is never cleared.
        /// </summary>
        private String _psDefExtAluCam;
        private String _sFilter;

        //All Articles image
        private BitmapImage _allArticlesBitmap;

        // has saved changes
        private bool _hasSavedChanges;

        // All Articles Drawing Group Size
        private int _allArticlesDrawingGrpWidth;
        private int _allArticlesDrawingGrpHeight;

        // Machine name for deleted element
        private string _machineNameForDeletedObjects;

        // Show Alucam Option
        private Visibility _showAlucamOption;

        // Index of the dragged item inn the _allMachinesDgrd.ItemsSource
        private int _draggedItemIndex;
        #endregion private attributs

        #region public properties

        /// <summary>
        /// Like every property below, the setter raises PropertyChanged only when a different
        /// reference or value is assigned. Adding to or removing from this dictionary in place
        /// raises nothing.
        /// </summary>
        public Dictionary<string, string> AllMachineNames
        {
            get { return _allMachineNames; }
            set
            {
                if (_allMachineNames != value)
                {
                    _allMachineNames = value;
                    OnPropertyChanged("AllMachineNames");
                }
            }
        }

        /// <summary>
        /// The machines-grid selection handler assigns this after the file-generation controls have
        /// been prepared. It is cleared when the grid selection is empty.
        /// </summary>
        public HN_MachineRankingItem SelectedMachineRankingItem
        {
            get { return _selectedMachineRankingItem; }
            set
            {
                if (_selectedMachineRankingItem != value)
                {
                    _selectedMachineRankingItem = value;
                    OnPropertyChanged("SelectedMachineRankingItem");
                }
            }
        }

        /// <summary>
        /// While this is false, SetCollectionViewFilter matches the search text against article
        /// descriptions instead of fabricator prefix plus article id. The column-header handler
        /// turns it off when the articles are sorted by description. That handler reads the backing
        /// field directly.
        /// </summary>
        public bool AllFilterPrefixCmbEnabled
        {
            get { return _allFilterPrefixCmbEnabled; }
            set
            {
                if (_allFilterPrefixCmbEnabled != value)
                {
                    _allFilterPrefixCmbEnabled = value;
                    OnPropertyChanged("AllFilterPrefixCmbEnabled");
                }
            }
        }

        /// <summary>
        /// True when the dialog is opened from a job or from the user configuration. It also feeds
        /// the multibinding that decides whether the per-article Not allowed checkboxes are
        /// enabled.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        public bool IsMachineSelected
        {
            get { return _isMachineSelected; }
            set
            {
                if (_isMachineSelected != value)
                {
                    _isMachineSelected = value;
                    OnPropertyChanged("IsMachineSelected");
                }
            }
        }


        /// <summary>
        /// Drawing of the selected length article for the selected machine. It is rebuilt when
        /// either grid's selection changes and after an article edit, and it is null when either
        /// grid has no selection.
        /// </summary>
        public BitmapImage AllArticlesBitmap
        {
            get { return _allArticlesBitmap; }
            set
            {
                if (_allArticlesBitmap != value)
                {
                    _allArticlesBitmap = value;
                    OnPropertyChanged("AllArticlesBitmap");
                }
            }
        }

        /// <summary>
        /// A copy of the manager's fabricator-prefix dictionary used as the prefix combo's items.
        /// Its Value strings are matched against the registry prefix. When filtering, the combo's
        /// SelectedValue is parsed as a ushort fabricator type.
        /// </summary>
        public Dictionary<int, string> AllFilterPrefixList
        {
            get { return _allFilterPrefixList; }
            set
            {
                if (_allFilterPrefixList != value)
                {
                    _allFilterPrefixList = value;
                    OnPropertyChanged("AllFilterPrefixList");
                }
            }
        }

        /// <summary>
        /// Width and height, both starting at 120, passed by value to the manager when the article
        /// drawing is rendered.
        /// </summary>
        public int AllArticlesDrawingGrpWidth
        {
            get { return _allArticlesDrawingGrpWidth; }
            set
            {
                if (_allArticlesDrawingGrpWidth != value)
                {
                    _allArticlesDrawingGrpWidth = value;
                    OnPropertyChanged("AllArticlesDrawingGrpWidth");
                }
            }
        }

        public int AllArticlesDrawingGrpHeight
        {
            get { return _allArticlesDrawingGrpHeight; }
            set
            {
                if (_allArticlesDrawingGrpHeight != value)
                {
                    _allArticlesDrawingGrpHeight = value;
                    OnPropertyChanged("AllArticlesDrawingGrpHeight");
                }
            }
        }

        public Visibility AddIsVisible
        {
            get { return _addIsVisible; }
            set
            {
                if (_addIsVisible != value)
                {
                    _addIsVisible = value;
                    OnPropertyChanged("AddIsVisible");
                }
            }
        }
        public Visibility AddNewSawIsVisible
        {
            get { return _addNewSawIsVisible; }
            set
            {
                if (_addNewSawIsVisible != value)
                {
                    _addNewSawIsVisible = value;
                    OnPropertyChanged("AddNewSawIsVisible");
                }
            }
        }

        public Visibility AddNewPmcIsVisible
        {
            get { return _addNewPmcIsVisible; }
            set
            {
                if (_addNewPmcIsVisible != value)
                {
                    _addNewPmcIsVisible = value;
                    OnPropertyChanged("AddNewPmcIsVisible");
                }
            }
        }

        public Visibility CopyIsVisible
        {
            get { return _copyIsVisible; }
            set
            {
                if (_copyIsVisible != value)
                {
                    _copyIsVisible = value;
                    OnPropertyChanged("CopyIsVisible");
                }
            }
        }

        public Visibility PasteIsVisible
        {
            get { return _pasteIsVisible; }
            set
            {
                if (_pasteIsVisible != value)
                {
                    _pasteIsVisible = value;
                    OnPropertyChanged("PasteIsVisible");
                }
            }
        }

        /// <summary>
        /// True only when the right-clicked machine has MachineType 0 or shares its type with at
        /// least one other machine. As a result, the last machine of a nonzero type can never be
        /// deleted from the menu.
        /// </summary>
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (_canDelete != value)
                {
                    _canDelete = value;
                    OnPropertyChanged("CanDelete");
                }
            }
        }

        public bool CanCopy
        {
            get { return _canCopy; }
            set
            {
                if (_canCopy != value)
                {
                    _canCopy = value;
                    OnPropertyChanged("CanCopy");
                }
            }
        }

        /// <summary>
        /// Left unchanged in user-configuration mode, where the Paste entry is hidden anyway.
        /// Otherwise it is true only while the clipboard holds a machine item in the format that
        /// CopyToClipboard writes.
        /// </summary>
        public bool CanPaste
        {
            get { return _canPaste; }
            set
            {
                if (_canPaste != value)
                {
                    _canPaste = value;
                    OnPropertyChanged("CanPaste");
                }
            }
        }

        public List<HN_MachineFileFormat> MachineFileTypeSource
        {
            get { return _machineFileTypeSource; }
            set
            {
                if (_machineFileTypeSource != value)
                {
                    _machineFileTypeSource = value;
                    OnPropertyChanged("MachineFileTypeSource");
                }
            }
        }

        /// <summary>
        /// Exposes the sorted ETK label-format list. It is reassigned with the same list whenever a
        /// saw is prepared, and left as it is for PMC machines.
        /// </summary>
        public List<HN_MachineFileFormat> EtkTypeSource
        {
            get { return _machineFileEtkTypeList; }
            set
            {
                if (_machineFileEtkTypeList != value)
                {
                    _machineFileEtkTypeList = value;
                    OnPropertyChanged("EtkTypeSource");
                }
            }
        }

        /// <summary>
        /// Set once at the end of the constructor from the manager's DoShowAlucamOption. It has no
        /// setter and raises no change notification.
        /// </summary>
        public Visibility ShowAlucamOption { get { return _showAlucamOption; } }
        #endregion public properties

        #region dependency properties
        /// <summary>
        /// Dependency property holding the machine whose row was pressed to start a drag. The
        /// button-up handler reads it as the item to move, and ResetDragDrop sets it back to null.
        /// </summary>
        public static readonly DependencyProperty DraggedItemProperty = DependencyProperty.Register("DraggedItem", typeof(HN_MachineRankingItem), typeof(Dlg_MachineManagement));

        // Dragged item
        public HN_MachineRankingItem DraggedItem
        {
            get { return (HN_MachineRankingItem)GetValue(DraggedItemProperty); }
            set { SetValue(DraggedItemProperty, value); }
        }
        #endregion dependency properties

        #region Initialize dialog
        /// <summary>
        /// Localisation context shared by all captions, headers and messages of this dialog. Each
        /// Translate call pairs a numeric key with a text.
        /// </summary>
        HN_Localization _loc = new HN_Localization("WU_MACHINE");
        /// <summary>
        /// The order of steps matters here. IsReadOnly and the drawing size are set before
        /// InitializeComponent, and named controls are touched only after it. TranslateControls
        /// runs before CheckDuplicatesAndSetInitials because it builds the deleted-machine marker
        /// that the duplicate check skips. The snapshot list and name map are created just before
        /// they are filled, and DataContext is attached after most values are in place.
        /// </summary>
        public Dlg_MachineManagement(HN_MachineManagementManager manager)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            
            _manager = manager;
            // Must exist before TranslateControls, which adds the 13-, 14- and 15-digit entries to
            // it.
            _barCodeLength = new Dictionary<int, string>();


            // Job and user-configuration callers get a read-only dialog. The same two flags also
            // add the In use column, show the import button and allow row dragging.
            IsReadOnly = _manager.IsCalledFromJob || _manager.IsCalledFromUserConfiguration;

            AllArticlesDrawingGrpWidth = _standardImageWidth;
            AllArticlesDrawingGrpHeight = _standardImageHeight;
            _machineNameForDeletedObjects = "";

            InitializeComponent();

            TranslateControls();
            InitializeGrids();

            // With an empty machine list the job style radio buttons are left untouched. Otherwise
            // they start from the first machine in the list, before any row is selected.
            if (_manager.MachinesList.Count > 0)
            {
                // Get job item style information
                InitializeJobItemStyle(_manager.MachinesList.First());
                InitializeJobNumberStyle(_manager.MachinesList.First());
            }

            // All machines dgrd
            _allMachinesDgrd.ItemsSource = _manager.MachinesList;
            // Both collections must exist before CheckDuplicatesAndSetInitials, which adds every
            // machine to the snapshot and every new id to the name map.
            _allMachinesDgrdItemsSourceInitial = new List<HN_MachineRankingItem>();
            _allMachineNames = new Dictionary<string, string>();

            CheckDuplicatesAndSetInitials();

            // machines types
            _machineFilePmcTypeList = _manager.MachineFilePmcTypeList;
            // Each format list is sorted by display name, so the combos list the formats
            // alphabetically. ToList makes new lists, which replace the references taken from the
            // manager.
            _machineFilePmcTypeList = _machineFilePmcTypeList.OrderBy(x => x.FileFormatName).ToList();

            _machineFileSawTypeList = _manager.MachineFileSawTypeList;
            _machineFileSawTypeList = _machineFileSawTypeList.OrderBy(x => x.FileFormatName).ToList();

            _machineFileEtkTypeList = _manager.MachineFileEtkTypeList;
            _machineFileEtkTypeList = _machineFileEtkTypeList.OrderBy(x => x.FileFormatName).ToList();

            // The browse defaults start empty and are filled in when a PMC machine is laid out, or
            // passed through the manager for saws.
            _psDefExt = "";
            _psDefExtAluCam = "";
            _sFilter = "";

            // all argicles dgrd
            _allArticlesDgrd.ItemsSource = _manager.AllArticles;
            // Any existing sort is cleared here. IntializeControlsInFileGenerationSettings later
            // adds a descending ArticleNotAllowed sort if the view has none, so disallowed
            // articles are listed first.
            ICollectionView view = CollectionViewSource.GetDefaultView(_allArticlesDgrd.ItemsSource);
            view.SortDescriptions.Clear();

            // The prefix combo gets its items here, before SetComboboxFromRegistryFabricatorPrefix
            // reads them a few lines further down.
            AllFilterPrefixList = new Dictionary<int, string>(_manager.SearchArticlesFilterPrefixList);
            _allFilterPrefixCmb.ItemsSource = AllFilterPrefixList;

            // Context menu visibility based on "IsCalledFromUserConfiguration"
            AddIsVisible = _manager.IsCalledFromUserConfiguration ? Visibility.Visible : Visibility.Collapsed;
            AddNewSawIsVisible = _manager.IsCalledFromUserConfiguration ? Visibility.Collapsed : Visibility.Visible;
            AddNewPmcIsVisible = _manager.IsCalledFromUserConfiguration ? Visibility.Collapsed : Visibility.Visible;
            CopyIsVisible = _manager.IsCalledFromUserConfiguration ? Visibility.Collapsed : Visibility.Visible;
            PasteIsVisible = _manager.IsCalledFromUserConfiguration ? Visibility.Collapsed : Visibility.Visible;
            // When opened from a job, the whole machines context menu stays hidden. The
            // right-click handler applies the same rule again on every right press.
            _allMachinesCtxm.Visibility = _manager.IsCalledFromJob ? Visibility.Hidden : Visibility.Visible;

            // Machine description processing
            _editDescriptionBtn.Visibility = HN_UserConfiguration.GetInstance().HasSpecialRights() ? Visibility.Visible : Visibility.Hidden;

            // Import permanent data
            _importFromPermanentDataBtn.Visibility = _manager.IsCalledFromJob || _manager.IsCalledFromUserConfiguration ? Visibility.Visible : Visibility.Hidden;

            // This is written to the field, so no PropertyChanged is raised. DataContext is
            // assigned a few lines later, and the bindings read the current values then.
            _allFilterPrefixCmbEnabled = true;
            _hasSavedChanges = false;
            // Preselects the combo entry whose text equals the fabricator prefix stored in the
            // registry, or the first entry if none matches.
            SetComboboxFromRegistryFabricatorPrefix(_allFilterPrefixCmb);

            DataContext = this;

            Icon = HN_Utils.GetBrandIconAsImageSource();
            Closing += Dlg_MachineConfiguration_Closing;

            // Hidden rather than Collapsed, so when the option is off the Alucam controls still
            // take up their space in the layout.
            if (manager.DoShowAlucamOption)
                _showAlucamOption = Visibility.Visible;
            else
                _showAlucamOption = Visibility.Hidden;
        }

        /// <summary>
        /// Besides setting the captions, this fills _barCodeLength and builds
        /// _machineNameForDeletedObjects. It must therefore run after InitializeComponent and
        /// before the duplicate-name checks.
        /// </summary>
        private void TranslateControls()
        {
            //General settings
            _generalGrp.Header = _loc.Translate(1, "__General settings");
            _pmcCanSawChk.Content = _loc.Translate(4, "__PMC can saw");
            _descriptionLbl.Content = _loc.Translate(5, "__Description:");
            _machineNameLbl.Content = _loc.Translate(6, "__Machine name:");
            _manufacturerLbl.Content = _loc.Translate(7, "__Machine manufacturer:");
            _minimumLengthLbl.Content = _loc.Translate(8, "__Minimum length:");
            _doAllArticlesChk.Content = _loc.Translate(9, "__Can do all articles");

            // file generation settings
            _fileGenerationSettingsGrp.Header = _loc.Translate(10, "_File generation setting");
            _lblDxfPath.Content = _loc.Translate(14, "__DXF file:");
            _chkWithDfx.Content = _loc.Translate(15, "__Export DXF");
            _chkWithTreatments.Content = _loc.Translate(16, "__With treatments");
            _chkWithSide7.Content = _loc.Translate(125, "__With side 7");
            _chkSeparateFiles.Content = _loc.Translate(17, "__Separate files");
            _chkWithActions.Content = _loc.Translate(18, "__With actions");
            _chkEtkBarCForAllPieces.Content = _loc.Translate(117, "__ETK Barcode for all pieces"); 

            // article specifications
            _articleSpecificationsGrp.Header = _loc.Translate(22, "__Article specifications");
            _searchAllArticlesLbl.Content = _loc.Translate(23, "__Find:");

            // all articles dgrd
            _allArticlesGrp.Header = _loc.Translate(25, "__Length articles");

            // These three captions are provisional. IntializeControlsInFileGenerationSettings
            // replaces them with keys 11 to 13 for a PMC machine or 19 to 21 for a saw.
            _lblType.Content = _loc.Translate(36, "__Type:");
            _lblFile.Content = _loc.Translate(37, "__File:");
            _lblFilePath.Content = _loc.Translate(38, "__File Path:");

            _lblEtkType.Content= _loc.Translate(118, "__ETK Type:");
            _lblLabelFile.Content = _loc.Translate(119, "__Label File:");
            _lblLabelFilePath.Content = _loc.Translate(120, "__Label File Path:");

            // window title
            Title = _loc.Translate(50, "__Machine selection and file generation settings");
            _allMachineGrp.Header = _loc.Translate(51, "__Available Machines");

            // save and cancel button
            _saveBtn.Content = _loc.Translate(52, "__Save");
            _cancelBtn.Content = _loc.Translate(53, "__Close");

            // History & Description edit buttons
            _historyBtn.ToolTip = _loc.Translate(26, "__Information");
            _editDescriptionBtn.ToolTip = _loc.Translate(27, "__Edit");

            // Import permanent data
            _importFromPermanentDataBtn.ToolTip = _loc.Translate(112, "__Import configuration from machine permanent data");

            // context menu items
            _allMachinesCtxmAddNewPmc.Header = _loc.Translate(76, "__New Pmc");
            _allMachinesCtxmAddNewSaw.Header = _loc.Translate(77, "__New Saw");
            _allMachinesCtxmDelete.Header = _loc.Translate(78, "__Delete");
            _allMachinesCtxmCopy.Header = _loc.Translate(79, "__Copy");
            _allMachinesCtxmPaste.Header = _loc.Translate(80, "__Paste");

            // job item number style
            _rbJobItemNumber.Content = _loc.Translate(83, "_Job item number");
            _rbJobItemPosition.Content = _loc.Translate(84, "_Job item position");
            _rbJobItemNumberPosition.Content = _loc.Translate(85, "_Job item number + job item position");
            _gbJobItemNumberStyle.Header = _loc.Translate(93, "_Job Item number style:");

            // job number style
            _rbJobNumberID.Content = _loc.Translate(115, "_Job Id");
            _rbJobNumberOptiNumber.Content = _loc.Translate(116, "_Optimization Number");
            _gbJobNumberStyle.Header = _loc.Translate(114, "_Job number style:");

            // job additional options
            _gbAdditionalOptions.Header = _loc.Translate(94, "_Additional Options:");

            // barcode length
            _lblBarCodeLength.Content = _loc.Translate(86, "__Bar code length:");
            // Keyed by digit count. Dictionary.Add throws on a repeated key, so this method can
            // run only once per dialog instance.
            _barCodeLength.Add(13, _loc.Translate(87, "_13-digits"));
            _barCodeLength.Add(14, _loc.Translate(88, "_14-digits"));
            _barCodeLength.Add(15, _loc.Translate(89, "_15-digits"));
            // Export single bars
            _chkExportSigleBars.Content = _loc.Translate(90, "__Export single bars");

            // other
            _allMachinesCtxmAdd.Header = _loc.Translate(91, "__Add");

            // Wraps the translated word as "- word -". Machines whose name equals this marker are
            // ignored by both duplicate-name checks.
            _machineNameForDeletedObjects = string.Format("- {0} -", _loc.Translate(97, "__DELETED"));

            // Alucam
            __lblCodeMachine.Content = _loc.Translate(127, "__Alucam Code Machine :");
            __lblRunInAlucamTxt.Content = _loc.Translate(128, "__Run in Alucam:");

        }

        /// <summary>
        /// Casts the stored byte to the item-style enum and checks the matching radio button. A
        /// value outside the three known styles falls back to the item-number button.
        /// </summary>
        private void InitializeJobItemStyle(HN_MachineRankingItem machineRankingItem)
        {
            switch ((JOB_OUTPUT_STYLE_CONFIGURATION)machineRankingItem.JobItemStyleConfiguration)
            {
                case JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_NUMBER:
                    _rbJobItemNumber.IsChecked = true;
                    break;
                case JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_POSITION:
                    _rbJobItemPosition.IsChecked = true;
                    break;
                case JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_NUMBER_POSITION:
                    _rbJobItemNumberPosition.IsChecked = true;
                    break;
                default:
                    _rbJobItemNumber.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Only two job number styles exist. Any stored value other than ID_JOB or OPTI_NUMBER
        /// checks the job id button.
        /// </summary>
        private void InitializeJobNumberStyle(HN_MachineRankingItem machineRankingItem)
        {
            switch ((JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION)machineRankingItem.JobNumberStyleConfiguration)
            {
                case JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION.ID_JOB:
                    _rbJobNumberID.IsChecked = true;
                    break;
                case JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION.OPTI_NUMBER:
                    _rbJobNumberOptiNumber.IsChecked = true;
                    break;
                default:
                    _rbJobNumberID.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Adds the columns in a fixed order. The machines grid gets the change dot, In use (job
        /// and user-configuration mode only), id, name, type and the all-articles flag. The
        /// articles grid gets Not allowed, code and description. Headers come from _loc, so
        /// TranslateControls and this method share the same localisation context.
        /// </summary>
        private void InitializeGrids()
        {
            // Cell template for the first machines column: a 10 by 10 orange dot, made visible
            // through BoolToVisibleConverter when the row's HasChanges is true. Sorting on this
            // column uses HasChanges.
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(Ellipse));
            factory.SetBinding(Ellipse.VisibilityProperty, new Binding("HasChanges") { Converter = new BoolToVisibleConverter() });
            factory.SetValue(Ellipse.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factory.SetValue(Ellipse.VerticalAlignmentProperty, VerticalAlignment.Center);
            factory.SetValue(Ellipse.FillProperty, Brushes.Orange);
            factory.SetValue(Ellipse.WidthProperty, 10.0);
            factory.SetValue(Ellipse.HeightProperty, 10.0);

            FrameworkElementFactory stackPanel = new FrameworkElementFactory(typeof(StackPanel));
            stackPanel.SetValue(StackPanel.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            stackPanel.SetValue(StackPanel.VerticalAlignmentProperty, VerticalAlignment.Center);
            stackPanel.AppendChild(factory);

            // All machines
            _allMachinesDgrd.Columns.Add(new DataGridTemplateColumn()
            {
                Header = _loc.Translate(75, ""),
                CellTemplate = new DataTemplate() { VisualTree = stackPanel },
                SortMemberPath = "HasChanges",
                Width = 20
            });

            // The In use checkbox writes to the item on every toggle because of the
            // PropertyChanged trigger. Its Click handler can undo an uncheck. Its PreviewMouseUp
            // runs the drag-drop button-up handler, so a press that started a drag on this cell
            // still ends the drag.
            if (_manager.IsCalledFromJob || _manager.IsCalledFromUserConfiguration)
            {
                FrameworkElementFactory checkBoxMachineIsInUseColumn = new FrameworkElementFactory(typeof(CheckBox));
                checkBoxMachineIsInUseColumn.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                checkBoxMachineIsInUseColumn.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
                checkBoxMachineIsInUseColumn.SetBinding(CheckBox.IsCheckedProperty, new Binding("MachineIsInUse") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                checkBoxMachineIsInUseColumn.AddHandler(ToggleButton.ClickEvent, new RoutedEventHandler(_allMachinesDgrdInUse_Click));
                checkBoxMachineIsInUseColumn.AddHandler(PreviewMouseUpEvent, new MouseButtonEventHandler(_allMachinesDgrd_OnMouseLeftButtonUp));

                _allMachinesDgrd.Columns.Add(new DataGridTemplateColumn()
                {
                    Header = _loc.Translate(62, "_In use"),
                    CellTemplate = new DataTemplate() { VisualTree = checkBoxMachineIsInUseColumn },
                    SortMemberPath = "MachineIsInUse"
                });
            }

            // Star widths of 3 for id, name and type share the width left over by the fixed
            // columns equally among the three.
            _allMachinesDgrd.Columns.Add(new DataGridTextColumn() 
            { 
                Header = _loc.Translate(46, "__Machine Id"), 
                Binding = new Binding("MachineId"),
                IsReadOnly = true,
                Width = new DataGridLength(3, DataGridLengthUnitType.Star)
            });

            _allMachinesDgrd.Columns.Add(new DataGridTextColumn() 
            { 
                Header = _loc.Translate(59, "__Machine name"), 
                Binding = new Binding("MachineName"),
                IsReadOnly = true,
                Width = new DataGridLength(3, DataGridLengthUnitType.Star)
            });

            _allMachinesDgrd.Columns.Add(new DataGridTextColumn() 
            { 
                Header = _loc.Translate(60, "__Machine type"), 
                Binding = new Binding("MachineTypes"),
                IsReadOnly = true,
                Width = new DataGridLength(3, DataGridLengthUnitType.Star)
            });

            FrameworkElementFactory factoryDoAllArticles = new FrameworkElementFactory(typeof(TextBlock));
            factoryDoAllArticles.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factoryDoAllArticles.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
            // Shows DoAllArticles as text through YesNoBoolConverter. Sorting on this column still
            // uses the bool through SortMemberPath.
            factoryDoAllArticles.SetBinding(TextBlock.TextProperty, new Binding("DoAllArticles") { Converter = new YesNoBoolConverter() });
            _allMachinesDgrd.Columns.Add(new DataGridTemplateColumn()
            {
                Header = _loc.Translate(61, "__Can do all articles"),
                CellTemplate = new DataTemplate() { VisualTree = factoryDoAllArticles },
                SortMemberPath = "DoAllArticles"
            });

            //-----------------------------------------------------------
            // All articles grid
            var converter = new BooleanInvertedOrConverter();

            // Enables each Not allowed checkbox from two inputs, this dialog's IsReadOnly and the
            // Can do all articles checkbox, combined by BooleanInvertedOrConverter. Both sources
            // are named explicitly because the cell's own DataContext is the article.
            var multiBinding = new MultiBinding();
            multiBinding.Converter = converter;
            multiBinding.Bindings.Add(new Binding("IsReadOnly") { Source = this });
            multiBinding.Bindings.Add(new Binding("IsChecked") { Source = _doAllArticlesChk });
            multiBinding.NotifyOnSourceUpdated = true;

            FrameworkElementFactory factoryArticleNotAllowed = new FrameworkElementFactory(typeof(CheckBox));
            factoryArticleNotAllowed.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factoryArticleNotAllowed.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            factoryArticleNotAllowed.SetBinding(CheckBox.IsCheckedProperty, new Binding("ArticleNotAllowed") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            factoryArticleNotAllowed.SetBinding(CheckBox.IsEnabledProperty, multiBinding);
            // SortDirection only marks the column header. The actual descending sort is added to
            // the collection view when a machine is laid out.
            _allArticlesDgrd.Columns.Add(new DataGridTemplateColumn()
            {
                Header = _loc.Translate(70, "__Not allowed"),
                CellTemplate = new DataTemplate() { VisualTree = factoryArticleNotAllowed },
                SortMemberPath = "ArticleNotAllowed",
                SortDirection = ListSortDirection.Descending
            });

            _allArticlesDgrd.Columns.Add(new DataGridTextColumn() 
            { 
                Header = _loc.Translate(31, "__Col Code"), 
                Binding = new Binding("ArticleId"),
                IsReadOnly = true,
                Width = new DataGridLength(1, DataGridLengthUnitType.Star)
            });

            _allArticlesDgrd.Columns.Add(new DataGridTextColumn() 
            { 
                Header = _loc.Translate(32, "__Col Description"), 
                Binding = new Binding("ArticleDescription"),
                IsReadOnly = true,
                Width = new DataGridLength(3, DataGridLengthUnitType.Star)
            });

        }
        #endregion Initialize dialog

        #region methods
        /// <summary>
        /// Reads the machine from the grid's SelectedItem, not from the clicked row. A conflict is
        /// another machine already in use with the same MachineType, or, for a non-PMC machine, an
        /// in-use PMC that can saw. With no conflict, a click that unchecks the box is undone, so
        /// the machine stays in use. With a conflict, the box keeps the state the click gave it.
        /// The event is marked handled in both cases.
        /// </summary>
        private void _allMachinesDgrdInUse_Click(object sender, RoutedEventArgs e)
        {
            HN_MachineRankingItem machineRankingItem = _allMachinesDgrd.SelectedItem as HN_MachineRankingItem;
            bool hasItemWithSameType = false;

            foreach (HN_MachineRankingItem item in _manager.MachinesList)
            {
                if (machineRankingItem != item)
                {
                    //Item with same type => no rights to set InUse
                    //item is Pmc or machineRankingItem is Pmc
                    //=> There can be only one pmc saw or two pmc
                    //the item that is saw a pmc can be selected more
                    // then one time (saw in pmc)
                    if (machineRankingItem.MachineType == item.MachineType && item.MachineIsInUse)
                    {
                        hasItemWithSameType = true;
                        break;
                    }

                    //Item is Pmc but machineRankingItem is not Pmc
                    //the machineRankingItem can not be selected
                    //while there is already a Pmc in list with InUse=true
                    if (!machineRankingItem.MachineTypeIsPmc && item.MachineTypeIsPmc && item.PmcCanSaw && item.MachineIsInUse)
                    {
                        // Example: PMC P1 has PmcCanSaw set and is in use, and saw S1 is clicked.
                        // The type test fails, this test matches, and the loop stops with the
                        // conflict flag set.
                        hasItemWithSameType = true;
                        break;
                    }
                }
            }

            // reset isChecked value
            if(!hasItemWithSameType)
            {
                var checkBox = ((CheckBox)e.OriginalSource);

                if (checkBox.IsChecked.HasValue)
                {
                    // Only an uncheck is reverted here. A click that checked the box is left as it
                    // is.
                    if (!checkBox.IsChecked.Value)
                    {
                        checkBox.IsChecked = true;
                    }
                }
            }

            e.Handled = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised by the property setters with the property's name as a string, so each name must
        /// match its property exactly for bindings to refresh.
        /// </summary>
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }


        private void _chkWithDfx_Checked(object sender, RoutedEventArgs e)
        {
            if (_txtDxfPath.Visibility.Equals(true))
                _txtDxfPath.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            else if (_txtDxfPathAluCam.Visibility.Equals(true))
                _txtDxfPathAluCam.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        private void _chkWithDfx_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_txtDxfPath.Visibility.Equals(true))
                _txtDxfPath.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            else if (_txtDxfPathAluCam.Visibility.Equals(true))
                _txtDxfPathAluCam.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
        
        private void _chkWithSide7_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_txtDxfPath.Visibility.Equals(true))
                _txtDxfPath.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            else if (_txtDxfPathAluCam.Visibility.Equals(true))
                _txtDxfPathAluCam.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// Each job-style radio handler writes the choice both to the manager, as an enum, and to
        /// the selected machine, as a byte. With no grid selection only the manager is updated.
        /// </summary>
        private void _rbJobItemNumber_Checked(object sender, RoutedEventArgs e)
        {
            _manager.JobItemStyleConfiguration = JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_NUMBER;

            if (_allMachinesDgrd.SelectedItem is HN_MachineRankingItem machineItem)
                machineItem.JobItemStyleConfiguration = (byte)JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_NUMBER;
        }

        private void _rbJobItemPosition_Checked(object sender, RoutedEventArgs e)
        {
            _manager.JobItemStyleConfiguration = JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_POSITION;

            if (_allMachinesDgrd.SelectedItem is HN_MachineRankingItem machineItem)
                machineItem.JobItemStyleConfiguration = (byte)JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_POSITION;
        }


        private void _rbJobItemNumberPosition_Checked(object sender, RoutedEventArgs e)
        {
            _manager.JobItemStyleConfiguration = JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_NUMBER_POSITION;

            if (_allMachinesDgrd.SelectedItem is HN_MachineRankingItem machineItem)
                machineItem.JobItemStyleConfiguration = (byte)JOB_OUTPUT_STYLE_CONFIGURATION.ITEM_NUMBER_POSITION;
        }

        /// <summary>
        /// Checking this button selects the optimisation-number style. Its counterpart
        /// _rbJobId_Checked selects the job id style.
        /// </summary>
        private void _rbJobNumber_Checked(object sender, RoutedEventArgs e)
        {
            _manager.JobNumberStyleConfiguration = JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION.OPTI_NUMBER;

            if (_allMachinesDgrd.SelectedItem is HN_MachineRankingItem machineItem)
                machineItem.JobNumberStyleConfiguration = (byte)JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION.OPTI_NUMBER;
        }

        private void _rbJobId_Checked(object sender, RoutedEventArgs e)
        {
            _manager.JobNumberStyleConfiguration = JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION.ID_JOB;

            if (_allMachinesDgrd.SelectedItem is HN_MachineRankingItem machineItem)
                machineItem.JobNumberStyleConfiguration = (byte)JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION.ID_JOB;
        }

        /// <summary>
        /// The clipboard is cleared even if TryClose then cancels the close. Any machine copied in
        /// this session is lost as soon as closing starts. A true result from TryClose sets Cancel
        /// and keeps the window open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Bug 6912 clear clipboard on exit
            Clipboard.Clear();
            e.Cancel = TryClose();
        }

        /// <summary>
        /// Renumbers Ranking from 1 in list order, so three machines in display order get 1, 2 and
        /// 3. It then rebuilds the snapshot in the same order, so
        /// AllMachinesDgrdItemsSourceHasChanges reports nothing until the list changes again. The
        /// flag is set before the manager writes. It makes TryClose return DialogResult true even
        /// if later changes are discarded.
        /// </summary>
        private void DoSave()
        {
            _allMachinesDgrdItemsSourceInitial.Clear();

            // Rankings come only from position, so a drag-reordered list is ranked as shown when
            // saved.
            int clkRank = 0;
            foreach (HN_MachineRankingItem item in _manager.MachinesList)
            {
                clkRank++;
                item.Ranking = clkRank;
                _allMachinesDgrdItemsSourceInitial.Add(item);
            }
            // Tells that trial has saved changes (if "_hasSavedChanges=true", the "Do you want to save changes?" window is not showed)
            _hasSavedChanges = true;

            _manager.WritePropertyToVELRANEXObject();
        }

        /// <summary>
        /// Collects two kinds of errors into one message. Machines in MachinesList whose trimmed
        /// name is empty are listed by field name. Names shared by more than one id in
        /// AllMachineNames are listed too, except blank names and the deleted marker. If anything
        /// was found, a single error box is shown and the method returns false. Example: ids A and
        /// B both named Saw 1 add the line Saw 1.
        /// </summary>
        private bool ValidateMachineNames()
        {
            {
                string detail = "";
                string details = "";
                string duplicatedMachines = "";

                // Validate empty MachineNames
                foreach (HN_MachineRankingItem item in _manager.MachinesList)
                {
                    // The name is trimmed, so a name made only of spaces counts as empty.
                    if (item.MachineName.Trim().Length == 0)
                    {
                        details += "\n --> \"" + _loc.Translate(59, "__Machine name") + "\"";
                    }
                }
                if (details.Length > 0)
                    detail = _loc.Translate(96, "__The following field(s) can not be emtpy!") + "\n" + details;

                // Bug 16901: Disallow duplicate names
                IEnumerable<IGrouping<string, string>> duplicates = AllMachineNames
                    .ToLookup(x => x.Value, x => x.Key)
                    .Where(x => x.Count() > 1);
                // Each lookup group holds the ids that share one name. The default comparer is
                // exact, so names differing in case or surrounding spaces count as different.
                foreach (var dup in duplicates)
                {
                    // Blank names were already reported as empty fields above, and the deleted
                    // marker may repeat freely.
                    if (dup.Key == "" || dup.Key.CompareTo(_machineNameForDeletedObjects) == 0)
                        continue;

                    duplicatedMachines += "\n" + dup.Key;
                }
                if (duplicatedMachines.Length > 0)
                {
                    if (detail.Length > 0)
                        detail += "\n\n\n";

                    detail += _loc.Translate(100, "__Machines with the same name is not allowed!\nPlease change the following names in some machines:") + "\n" + duplicatedMachines;
                }

                if (detail.Length > 0)
                {
                    MessageBox.Show(detail, _loc.Translate(95, "__Validation error"),
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Saving leaves the dialog open. It only validates, renumbers and writes, and does nothing
        /// if validation fails.
        /// </summary>
        private void SaveClick(object sender, RoutedEventArgs e)
        {
            if (ValidateMachineNames())
            {
                DoSave();
            }
        }

        /// <summary>
        /// Returns true when the counts differ, or when at any index the snapshot and the live list
        /// disagree on MachineId or Ranking. Null entries in the live list are skipped. Example:
        /// dragging machine B above A puts different MachineIds at indexes 0 and 1, so the check at
        /// index 0 already returns true. Edits inside a machine are not seen here; TryClose checks
        /// HasChanges for those.
        /// </summary>
        private bool AllMachinesDgrdItemsSourceHasChanges()
        {
            // different number of items => has changes
            if (_manager.MachinesList.Count != _allMachinesDgrdItemsSourceInitial.Count)
            {
                return true;
            }

            // check if every machine item is the same as initially => no changes have been made
            for (int i = 0; i < _manager.MachinesList.Count; i++)
            {
                var item = _manager.MachinesList.ElementAt(i);
                if (item != null)
                {
                    if (_allMachinesDgrdItemsSourceInitial.ElementAt(i).MachineId != item.MachineId ||
                        _allMachinesDgrdItemsSourceInitial.ElementAt(i).Ranking != item.Ranking)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether closing must be cancelled. With pending changes it asks Yes, No or
        /// Cancel. Yes validates and saves, but a validation error keeps the window open so the
        /// names can be corrected. No discards the changes. Cancel, or dismissing the box, keeps
        /// the window open. Without pending changes it closes directly. DialogResult is true
        /// whenever a save has happened in this session.
        /// </summary>
        public bool TryClose()
        {
            // watch if one of the machines has changes
            bool hasChanges = AllMachinesDgrdItemsSourceHasChanges();

            if (!hasChanges)
            {
                // check if any machine element has changes
                foreach (HN_MachineRankingItem item in _manager.MachinesList)
                {
                    if (item.HasChanges)
                    {
                        hasChanges = true;
                        break;
                    }
                }
            }

            if (hasChanges)
            {
                MessageBoxResult result = MessageBox.Show(_loc.Translate(81, "__Do you want to save changes?"), Title,
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);

                switch (result)
                {
                    // DialogResult is set only after a successful validation and save. The false
                    // return lets the close proceed.
                    case MessageBoxResult.Yes:
                        if (ValidateMachineNames())
                        {
                            DoSave();
                            DialogResult = true;
                            return false;
                        }
                        else
                        {
                            // validation error corrections
                            return true;
                        }

                    // The latest edits are discarded, but an earlier save in this session still
                    // reports true to the caller.
                    case MessageBoxResult.No:
                        // DialogResult has to be true if there were any previous saves made
                        if (_hasSavedChanges)
                            DialogResult = true;
                        else
                            DialogResult = false;
                        return false;

                    // Any answer other than Yes or No, including closing the message box, cancels
                    // the close.
                    default:
                        return true;
                }
            }
            if (_hasSavedChanges)
                DialogResult = true;
            else
                DialogResult = false;
            return false;
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
        }

        private void Dlg_MachineConfiguration_Closing(object sender, CancelEventArgs e)
        {
            bool hasItemWithPmcCanSaw = false;
            bool hasMachineTypeIsPmc = false;
            foreach (HN_MachineRankingItem item in _manager.MachinesList)
            {
                if (item.MachineTypeIsPmc)
                {
                    hasMachineTypeIsPmc = true;
                    if (item.PmcCanSaw)
                    {
                        hasItemWithPmcCanSaw = true;
                    }
                }
                else
                {
                    hasItemWithPmcCanSaw = true;
                }

                if(hasItemWithPmcCanSaw && hasMachineTypeIsPmc)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// AllArticles is one list shared by all machines, so the per-article ArticleNotAllowed
        /// flags are rewritten from the selected machine's NotAllowedArticles each time the layout
        /// runs. With no selected machine, or an empty list, every flag is cleared. Membership is
        /// tested with the list's Contains, so it depends on how HN_MachineLengthArticle defines
        /// equality.
        /// </summary>
        private void SetArticlesNotAllowed()
        {
            var item = _allMachinesDgrd.SelectedItem as HN_MachineRankingItem;

            if (item != null && item.NotAllowedArticles.Count > 0)
            {
                foreach (HN_MachineLengthArticle article in _manager.AllArticles)
                {
                    if (item.NotAllowedArticles.Contains(article))
                    {
                        article.ArticleNotAllowed = true;
                    }
                    else
                    {
                        article.ArticleNotAllowed = false;
                    }
                }
            }
            else
            {
                foreach (HN_MachineLengthArticle article in _manager.AllArticles)
                {
                    article.ArticleNotAllowed = false;
                }
            }
        }

        /// <summary>
        /// Sets the visibility and enabled state of the file-generation controls for the given
        /// machine, then resyncs the article flags, sort and filter. The format id is read from the
        /// combo, so the combo must already hold the machine's FileType, as the selection handler
        /// ensures. A machine that is neither PMC nor saw only gets the job number group shown
        /// before the article work. A null machine only clears the article flags.
        /// </summary>
        private void IntializeControlsInFileGenerationSettings(HN_MachineRankingItem machineRankingItem)
        {
            if (machineRankingItem != null)
            {
                //gbJobNumberStyle
                _gbJobNumberStyle.Visibility = Visibility.Visible;
                _rbJobNumberID.Visibility = Visibility.Visible;
                _rbJobNumberOptiNumber.Visibility = Visibility.Visible;

                // SelectedValue holds a boxed int. The as int? cast turns null, or any other type,
                // into 0, which matches neither Alucam id.
                int fileFormatId = (_cmbMachineFileType.SelectedValue as int?) ?? 0;

                if (machineRankingItem.IsMachinePmc())
                {
                    _lblType.Content = _loc.Translate(11, "__Type:");
                    _lblFile.Content = _loc.Translate(12, "__File:");
                    _lblFilePath.Content = _loc.Translate(13, "__File Path:");

                    // For PMC machines the DXF controls, including the AluCam DXF box, follow the
                    // manager's DisableDxf. The saw branch below always enables the label, box,
                    // button and checkbox, and leaves the AluCam box as it is.
                    if(_manager.DisableDxf()) {
                        _lblDxfPath.IsEnabled = false;
                        _txtDxfPath.IsEnabled = false;
                        _txtDxfPathAluCam.IsEnabled = false;
                        _btnDxfPath.IsEnabled = false;
                        _chkWithDfx.IsEnabled = false;
                    } else {
                        _lblDxfPath.IsEnabled = true;
                        _txtDxfPath.IsEnabled = true;
                        _txtDxfPathAluCam.IsEnabled = true;
                        _btnDxfPath.IsEnabled = true;
                        _chkWithDfx.IsEnabled = true;
                    }

                    _chkWithTreatments.Visibility = Visibility.Hidden;
                    _chkWithActions.Visibility = Visibility.Hidden;
                    _txtFile.Visibility = Visibility.Visible;
                    _txtPath.Visibility = Visibility.Visible;
                    _txtFileAluCam.Visibility = Visibility.Hidden;
                    _txtPathAluCam.Visibility = Visibility.Hidden;

                    // When no format is selected, neither branch below runs, so the DXF box and
                    // label controls keep the visibility left by the previous machine.
                    if (_cmbMachineFileType.SelectedValue != null)
                    {
                        // For a PMC Alucam format, the regular file, path and DXF boxes are
                        // swapped for their AluCam counterparts, treatments and actions become
                        // visible, and every label (ETK) control collapses.
                        if (fileFormatId == PmcAlucamFileType)
                        {
                            _chkWithTreatments.Visibility = Visibility.Visible;
                            _chkWithActions.Visibility = Visibility.Visible;
                            _txtFile.Visibility = Visibility.Hidden;
                            _txtPath.Visibility = Visibility.Hidden;
                            _txtDxfPath.Visibility = Visibility.Hidden;
                            _txtFileAluCam.Visibility = Visibility.Visible;
                            _txtPathAluCam.Visibility = Visibility.Visible;
                            _txtDxfPathAluCam.Visibility = Visibility.Visible;

                            //ETK
                            _lblLabelFile.Visibility = Visibility.Collapsed;
                            _lblLabelFilePath.Visibility = Visibility.Collapsed;
                            _lblEtkType.Visibility = Visibility.Collapsed;
                            _txtLabelFile.Visibility = Visibility.Collapsed;
                            _txtLabelPath.Visibility = Visibility.Collapsed;
                            _cmbEtkFileType.Visibility = Visibility.Collapsed;
                            _btnLabelPath.Visibility = Visibility.Collapsed;
                            _chkEtkBarCForAllPieces.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            _chkWithTreatments.Visibility = Visibility.Hidden;
                            _chkWithActions.Visibility = Visibility.Hidden;
                            _lblDxfPath.Visibility = Visibility.Visible;
                            _txtDxfPath.Visibility = Visibility.Visible;
                            _txtDxfPathAluCam.Visibility = Visibility.Hidden;

                            //ETK
                            _lblLabelFile.Visibility = Visibility.Collapsed;
                            _lblLabelFilePath.Visibility = Visibility.Collapsed;
                            _lblEtkType.Visibility = Visibility.Collapsed;
                            _txtLabelFile.Visibility = Visibility.Collapsed;
                            _txtLabelPath.Visibility = Visibility.Collapsed;
                            _cmbEtkFileType.Visibility = Visibility.Collapsed;
                            _btnLabelPath.Visibility = Visibility.Collapsed;
                            _chkEtkBarCForAllPieces.Visibility = Visibility.Collapsed;
                        }
                    }

                    _btnDxfPath.Visibility = Visibility.Visible;
                    _chkSeparateFiles.Visibility = Visibility.Visible;
                    _pmcCanSawChk.Visibility = Visibility.Visible;
                    _chkExportSigleBars.Visibility = Visibility.Visible;
                    _chkWithSide7.Visibility = Visibility.Visible;

                    // filename filter
                    _psDefExt = "pbz";
                    _psDefExtAluCam = "xml";
                    _sFilter = string.Format("{0} (*.pbz)|*.pbz|{1} (*.xml)|*.xml|{2} (*.*)|*.*",
                        _loc.Translate(35, "_PMC files"), _loc.Translate(33, "__XML files"), _loc.Translate(34, "__All files"));


                    // Run in Alucam overrides the choices above. The DXF path controls are hidden,
                    // Separate files is forced off and locked, and the file type combo and DXF
                    // checkbox are disabled until the layout runs again with the radio off.
                    if ((bool) _RunAlucam_RB.IsChecked )
                    {
                        _txtDxfPathAluCam.Visibility = Visibility.Hidden;
                        _lblDxfPath.Visibility = Visibility.Hidden;
                        _btnDxfPath.Visibility = Visibility.Hidden;
                        _chkSeparateFiles.IsChecked = false;
                        _chkSeparateFiles.IsEnabled = false;
                        _cmbMachineFileType.IsEnabled = false;
                        _chkWithDfx.IsEnabled = false;
                    }
                }
                else if (machineRankingItem.IsMachineSaw())
                {
                    // A saw always shows the label file, label path, ETK type and barcode-for-all
                    // controls, and hides the PMC-only checkboxes. The browse defaults are cleared
                    // so that InitSawFileFilter gets empty values and the manager decides.
                    _lblType.Content = _loc.Translate(19, "__Type:");
                    _lblFile.Content = _loc.Translate(20, "__File:");
                    _lblFilePath.Content = _loc.Translate(21, "__File Path:");

                    _lblDxfPath.IsEnabled = true;
                    _txtDxfPath.IsEnabled = true;
                    _btnDxfPath.IsEnabled = true;
                    _chkWithDfx.IsEnabled = true;

                    _chkWithTreatments.Visibility = Visibility.Hidden;
                    _chkSeparateFiles.Visibility = Visibility.Hidden;
                    _chkWithActions.Visibility = Visibility.Hidden;
                    _pmcCanSawChk.Visibility = Visibility.Hidden;
                    _chkExportSigleBars.Visibility = Visibility.Hidden;
                    _chkWithSide7.Visibility = Visibility.Hidden;
                    _txtFile.Visibility = Visibility.Visible;
                    _txtPath.Visibility = Visibility.Visible;
                    _txtDxfPath.Visibility = Visibility.Visible;
                    _txtFileAluCam.Visibility = Visibility.Hidden;
                    _txtPathAluCam.Visibility = Visibility.Hidden;
                    _txtDxfPathAluCam.Visibility = Visibility.Hidden;

                    // filename filter
                    _psDefExt = "";
                    _sFilter = "";

                    //ETK
                    _lblLabelFile.Visibility = Visibility.Visible;
                    _lblLabelFilePath.Visibility = Visibility.Visible;
                    _lblEtkType.Visibility = Visibility.Visible;
                    _txtLabelFile.Visibility = Visibility.Visible;
                    _txtLabelPath.Visibility = Visibility.Visible;
                    _cmbEtkFileType.Visibility = Visibility.Visible;
                    _btnLabelPath.Visibility = Visibility.Visible;
                    _chkEtkBarCForAllPieces.Visibility = Visibility.Visible;



                    _lblDxfPath.Visibility = Visibility.Visible;

                    // Only Run in Alucam together with the saw Alucam format hides the DXF and
                    // label controls and locks the format combo. Every other saw case re-enables
                    // the combo, so unchecking the radio unlocks it.
                    if ((bool) _RunAlucam_RB.IsChecked && fileFormatId == SawAlucamFileType )
                    {
                        _txtDxfPath.Visibility = Visibility.Hidden;
                        _lblEtkType.Visibility = Visibility.Hidden;
                        _cmbEtkFileType.Visibility = Visibility.Hidden;
                        _lblLabelFile.Visibility = Visibility.Hidden;
                        _txtLabelFile.Visibility = Visibility.Hidden;
                        _lblLabelFilePath.Visibility = Visibility.Hidden;
                        _lblDxfPath.Visibility = Visibility.Hidden;
                        _btnDxfPath.Visibility = Visibility.Hidden;
                        _btnLabelPath.Visibility = Visibility.Hidden;
                        _chkSeparateFiles.IsChecked = false;
                        _chkSeparateFiles.IsEnabled = false;
                        _cmbMachineFileType.IsEnabled = false;
                    }
                    else
                    {
                        _cmbMachineFileType.IsEnabled = true;
                    }

                }
                SetArticlesNotAllowed();

                // sort descriptions
                ICollectionView view = CollectionViewSource.GetDefaultView(_allArticlesDgrd.ItemsSource);
                // The default sort is added only while the view has none. Once a sort is in place,
                // including one chosen by clicking a column header, it is kept across machine
                // selections.
                if (view.SortDescriptions.Count == 0)
                {
                    view.SortDescriptions.Add(new SortDescription("ArticleNotAllowed", ListSortDirection.Descending));
                }

                // The filter is reapplied because its result depends on whether the machine is a
                // PMC, which adds the IsForPmcEnabled condition.
                SetCollectionViewFilter(_allFilterPrefixCmb, _allFilterSearchTxt, _allArticlesDgrd.ItemsSource);
                view.Refresh();
            }
            else
            {
                SetArticlesNotAllowed();
            }
        }

        /// <summary>
        /// PMC machines get the PMC formats. Saws get the saw formats and the ETK list. Any other
        /// machine leaves both sources as they were. The selection handler calls this before
        /// setting the combo's SelectedValue, so the value exists in the list it selects from.
        /// </summary>
        private void IntializeControlSourceInFileGenerationSettings(object currentObject)
        {
            var selectedMachine = currentObject as HN_MachineRankingItem;
            if (selectedMachine != null)
            {
                if (selectedMachine.IsMachinePmc())
                {
                    MachineFileTypeSource = _machineFilePmcTypeList;
                }
                else if (selectedMachine.IsMachineSaw())
                {
                    MachineFileTypeSource = _machineFileSawTypeList;
                    EtkTypeSource = _machineFileEtkTypeList;
                }
            }
        }

        /// <summary>
        /// Switches the three job item style radio buttons on or off together.
        /// </summary>
        private void EnableDisableJobItemStyle(bool enabled)
        {
            _rbJobItemNumber.IsEnabled = enabled;
            _rbJobItemPosition.IsEnabled = enabled;
            _rbJobItemNumberPosition.IsEnabled = enabled;
        }
        #endregion methods


        #region 1. _allMachinesDgrd

        /// <summary>
        /// Central handler for a new machine selection. First it resolves machines whose type is
        /// unknown from their FileType, asking the user when the format is in both lists. Then it
        /// warns when type and format disagree. After that it prepares the file-type combo, the job
        /// styles, the control layout, validation and the current cell, in that order. With nothing
        /// selected it clears the selection properties. The article drawing is refreshed last in
        /// either case.
        /// </summary>
        private void _allMachinesDgrd_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (_allMachinesDgrd.SelectedItem != null)
            {
                HN_MachineRankingItem machineItem = _allMachinesDgrd.SelectedItem as HN_MachineRankingItem;

                // Check if that is type PMC or SAW data
                bool isFileTypePmc = (_machineFilePmcTypeList.Exists(format => format.FileFormatId.Equals(machineItem.FileType)));
                bool isFileTypeSaw = (_machineFileSawTypeList.Exists(format => format.FileFormatId.Equals(machineItem.FileType)));


                // If missing values on file format ask for machine type
                if (!machineItem.IsMachineSaw() && !machineItem.IsMachinePmc())
                {
                    // if the selected file type is pmc and saw then ask for machine type
                    if (isFileTypePmc && isFileTypeSaw)
                    {
                        // The user picks the type for this machine id. Cancelling leaves both
                        // flags false, so the machine stays untyped and the warning below follows.
                        Dlg_MachineForceUpdateType dlg = new Dlg_MachineForceUpdateType(machineItem.MachineId);
                        dlg.Owner = this;
                        // set the machine_type 
                        if (dlg.ShowDialog() == true)
                        {
                            machineItem.MachineType = dlg.MachineType;
                            isFileTypeSaw = machineItem.IsMachineSaw();
                            isFileTypePmc = machineItem.IsMachinePmc();
                        }
                        else
                        {
                            isFileTypeSaw = false;
                            isFileTypePmc = false;
                        }
                    }

                    // Initialise machine settings
                    if (isFileTypeSaw)
                        machineItem.SetMachineIsSaw();
                    else if (isFileTypePmc)
                        machineItem.SetMachineIsPmc();

                    //Bug 16833 set permanent data on new selected machine with pressing Yes tu set type
                    bool isValid = isFileTypeSaw | isFileTypePmc;

                    // A resolved type is written to the machine's permanent data, and the machine
                    // marked as changed, only in the standalone dialog. In every other case,
                    // including a resolved type when opened from a job or user configuration, the
                    // warning is shown instead.
                    if (isValid && !_manager.IsCalledFromUserConfiguration && !_manager.IsCalledFromJob)
                    {
                        machineItem.HasChanges = true;
                        machineItem.WritePropertyToVELRANEXObject(); 
                    } else {
                        string message = _loc.Translate(129, "__Machine permanent data is not correct. We advise you to delete this machine and to create a new one.");
                        MessageBox.Show(message, "Error",
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                  
                }

                // If defined as saw and file type pmc or other way around
                if (isFileTypePmc && isFileTypeSaw)
                {
                    //no need to check for machine is saw/is pmc
                    //because accessing the permanent data
                    //bug 16831: wrong MachineType and FileFormat in Permanent data
                }
                else if((isFileTypePmc && machineItem.IsMachineSaw()) || (isFileTypeSaw && machineItem.IsMachinePmc() || (!isFileTypePmc && !isFileTypeSaw)))
                {
                    // The warning appears when the format belongs only to the other type's list,
                    // for example a saw whose FileType is found only among PMC formats, or when
                    // the format is in neither list.
                    string message = _loc.Translate(129, "__Machine permanent data is not correct. We advise you to delete this machine and to create a new one.");
                    MessageBox.Show(message, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // The source is set first, then the value, so the machine's FileType is present in
                // the combo's list when it is selected.
                IntializeControlSourceInFileGenerationSettings(machineItem);
                _cmbMachineFileType.SelectedValue = machineItem.FileType;

                // Get job item style information
                InitializeJobItemStyle(machineItem);
                InitializeJobNumberStyle(machineItem);

                // Enable/Disable controls based on machine type
                IntializeControlsInFileGenerationSettings(machineItem);

                SelectedMachineRankingItem = machineItem;

                // Pushes the bound text boxes back to their sources for the machine now shown, so
                // any validation attached to those bindings runs again.
                UpdateFiledsSourceForValidation();

                SetCellFocus();
            }
            else
            {
                IsMachineSelected = false;
                SelectedMachineRankingItem = null;
            }
            DoAllArticlesGrd_SelectionChanged();
        }

        /// <summary>
        /// Forcing UpdateSource on each binding repeats the source update, and any validation
        /// attached to it, without the user having to edit the field.
        /// </summary>
        private void UpdateFiledsSourceForValidation()
        {
            // Validate Minimum length
            _machineNameTxt.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            UpdateFieldsSourceForFileTypeValidation();
        }

        private void UpdateFieldsSourceForFileTypeValidation()
        {
            _txtFile.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            _txtPath.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            _txtDxfPath.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            _txtFileAluCam.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            _txtPathAluCam.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            _txtDxfPathAluCam.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            _txtBarCodeLength.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            _txtFile.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            _txtLabelPath.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// Lets the manager adjust the file name for the chosen saw format, using the current
        /// default extension and filter, which the saw layout clears. The result is written back to
        /// the box and pushed to its bound source.
        /// </summary>
        private void InitSawFileFilter(int sawType)
        {
            string fileName = _txtFile.Text;
            _manager.GetSawFileFilter(sawType, _psDefExt, _sFilter, ref fileName);
            _txtFile.Text = fileName;
            _txtFile.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// Lays out the file controls again after the file type changes. For a PMC with the PMC
        /// Alucam id it shows the AluCam boxes, or hides the DXF path when Run in Alucam is on; any
        /// other case shows the regular boxes. Label controls are hidden first, and saws get them
        /// back unless Run in Alucam is on with the saw Alucam id. Unlike the layout method, this
        /// one uses Hidden, so hidden controls keep their space.
        /// </summary>
        private void DoCmbMachineFileType_SelectedIndexChanged()
        {
            // Nothing to do while the combo has no selection, or when no machine row is selected.
            if (_cmbMachineFileType.SelectedIndex != -1)
            {
                HN_MachineRankingItem machineRankingItem = _allMachinesDgrd.SelectedItem as HN_MachineRankingItem;

                if (machineRankingItem != null && _cmbMachineFileType.SelectedValue != null)
                {
                    int fileFormatId = (int)_cmbMachineFileType.SelectedValue;
                    HN_MachineFileFormat selectedItem = (HN_MachineFileFormat) _cmbMachineFileType.SelectedItem;

                    if (machineRankingItem.IsMachinePmc() && fileFormatId == PmcAlucamFileType)
                    {
                        _chkWithTreatments.Visibility = Visibility.Visible;
                        _chkWithActions.Visibility = Visibility.Visible;
                        _txtFile.Visibility = Visibility.Hidden;
                        _txtPath.Visibility = Visibility.Hidden;
                        _txtDxfPath.Visibility = Visibility.Hidden;
                        if ((bool) _RunAlucam_RB.IsChecked)
                        {
                            _txtDxfPathAluCam.Visibility = Visibility.Hidden;
                            _lblDxfPath.Visibility = Visibility.Hidden;
                            _btnDxfPath.Visibility = Visibility.Hidden;
                            _chkSeparateFiles.IsChecked = false;
                            _chkSeparateFiles.IsEnabled = false;
                            _cmbMachineFileType.IsEnabled = false;
                            _chkWithDfx.IsEnabled = false;
                        }
                        else
                        {
                            _txtFileAluCam.Visibility = Visibility.Visible;
                            _txtPathAluCam.Visibility = Visibility.Visible;
                            _txtDxfPathAluCam.Visibility = Visibility.Visible;
                            _lblDxfPath.Visibility = Visibility.Visible;
                            _btnDxfPath.Visibility = Visibility.Visible;
                            _chkSeparateFiles.IsEnabled = true;
                            _cmbMachineFileType.IsEnabled = true;
                            _chkWithDfx.IsEnabled = true;
                        }
                        //ETK
                        _lblLabelFile.Visibility = Visibility.Hidden;
                        _lblLabelFilePath.Visibility = Visibility.Hidden;
                        _lblEtkType.Visibility = Visibility.Hidden;
                        _txtLabelFile.Visibility = Visibility.Hidden;
                        _txtLabelPath.Visibility = Visibility.Hidden;
                        _cmbEtkFileType.Visibility = Visibility.Hidden;
                        _btnLabelPath.Visibility = Visibility.Hidden;
                        _chkEtkBarCForAllPieces.Visibility = Visibility.Hidden;

                    }
                    else
                    {
                        _chkWithTreatments.Visibility = Visibility.Hidden;
                        _chkWithActions.Visibility = Visibility.Hidden;
                        _txtFile.Visibility = Visibility.Visible;
                        _txtPath.Visibility = Visibility.Visible;
                        _txtDxfPath.Visibility = Visibility.Visible;
                        _txtFileAluCam.Visibility = Visibility.Hidden;
                        _txtPathAluCam.Visibility = Visibility.Hidden;
                        _txtDxfPathAluCam.Visibility = Visibility.Hidden;

                        //ETK
                        _lblLabelFile.Visibility = Visibility.Hidden;
                        _lblLabelFilePath.Visibility = Visibility.Hidden;
                        _lblEtkType.Visibility = Visibility.Hidden;
                        _txtLabelFile.Visibility = Visibility.Hidden;
                        _txtLabelPath.Visibility = Visibility.Hidden;
                        _cmbEtkFileType.Visibility = Visibility.Hidden;
                        _btnLabelPath.Visibility = Visibility.Hidden;
                        _chkEtkBarCForAllPieces.Visibility = Visibility.Hidden;
                    }

                    // The saw part runs after the PMC-or-other split above, which has already
                    // hidden every label control. The saw else-branch brings them back.
                    if (machineRankingItem.IsMachineSaw())
                    {
                        InitSawFileFilter(fileFormatId);

                        if ((bool)_RunAlucam_RB.IsChecked && fileFormatId == SawAlucamFileType)
                        {
                            _txtFileAluCam.Visibility = Visibility.Hidden;
                            _txtPathAluCam.Visibility = Visibility.Hidden;
                            _txtDxfPath.Visibility = Visibility.Hidden;
                            _lblEtkType.Visibility = Visibility.Hidden;
                            _cmbEtkFileType.Visibility = Visibility.Hidden;
                            _lblLabelFile.Visibility = Visibility.Hidden;
                            _txtLabelFile.Visibility = Visibility.Hidden;
                            _lblLabelFilePath.Visibility = Visibility.Hidden;
                            _lblDxfPath.Visibility = Visibility.Hidden;
                            _btnDxfPath.Visibility = Visibility.Hidden;
                            _btnLabelPath.Visibility = Visibility.Hidden;
                            _chkSeparateFiles.IsChecked = false;
                            _chkSeparateFiles.IsEnabled = false;
                            _cmbMachineFileType.IsEnabled = false;
                        }
                        else
                        {
                            _cmbMachineFileType.IsEnabled = true;
                            _txtDxfPath.Visibility = Visibility.Visible;
                            _lblLabelFile.Visibility = Visibility.Visible; 
                            _lblLabelFilePath.Visibility = Visibility.Visible;
                            _lblEtkType.Visibility = Visibility.Visible;
                            _txtLabelFile.Visibility = Visibility.Visible;
                            _txtLabelPath.Visibility = Visibility.Visible;
                            _cmbEtkFileType.Visibility = Visibility.Visible;
                            _btnLabelPath.Visibility = Visibility.Visible;
                            _chkEtkBarCForAllPieces.Visibility = Visibility.Visible;
                            _lblDxfPath.Visibility = Visibility.Visible;
                            _btnDxfPath.Visibility = Visibility.Visible;
                            _chkSeparateFiles.IsEnabled = true;
                        }
                        _chkWithSide7.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        _chkWithSide7.Visibility = Visibility.Visible;
                    }
                    UpdateFieldsSourceForFileTypeValidation();
                }
            }
        }
        /// <summary>
        /// Also called directly after new, pasted and Alucam-toggled machines, so the layout
        /// follows the file type even when the combo selection did not change.
        /// </summary>
        private void _cmbMachineFileType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DoCmbMachineFileType_SelectedIndexChanged();
        }

        /// <summary>
        /// Items are KeyValuePair&lt;int,string&gt;. The first item whose Value equals the registry
        /// prefix, compared case-sensitively, is selected; otherwise index 0 is used. Example: with
        /// items A and B, a registry prefix of B selects index 1 and a prefix of C selects index 0.
        /// </summary>
        private void SetComboboxFromRegistryFabricatorPrefix(ComboBox aComboBox)
        {
            string registryPrefix = _manager.GetDefaultFabricatorPrefixFromRegistry();
            int selectedIndex = -1;
            for (int i = 0; i < aComboBox.Items.Count; i++)
            {
                if (String.Compare(((KeyValuePair<int, string>)aComboBox.Items.GetItemAt(i)).Value, registryPrefix) == 0)
                {
                    selectedIndex = i;
                    break;
                }
            }
            if (selectedIndex >= 0)
            {
                aComboBox.SelectedIndex = selectedIndex;
            }
            else
            {
                aComboBox.SelectedIndex = 0;
            }
        }
        #endregion #region _allMachinesDgrd


        #region 2. _articleSpecificationsGrp

        #region _allArticlesGrd
        /// <summary>
        /// Runs before the CheckBox handles the release, so IsChecked still shows the state before
        /// the click; false means the article is about to be disallowed. The clicked article is
        /// added to or removed from the machine's NotAllowedArticles, and its own flag changes
        /// through the checkbox binding. Every other selected article then gets the same new state,
        /// both flag and list membership, so one click applies to the whole multi-selection.
        /// </summary>
        private void _allArticlesGrd_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DependencyObject originalSource = (DependencyObject)e.OriginalSource;

            if (originalSource == null)
                return;

            if (originalSource is CheckBox)
            {
                var singleObjChk = originalSource as CheckBox;
                var machine = _allMachinesDgrd.SelectedItem as HN_MachineRankingItem;

                // search for the DataGridRow
                while (originalSource != null && !(originalSource is DataGridRow))
                {
                    // Walks up the visual tree from the checkbox to its row, to find the article
                    // the checkbox belongs to.
                    originalSource = VisualTreeHelper.GetParent(originalSource);
                }

                if (originalSource == null)
                    return;

                DataGridRow singleObjContainer = originalSource as DataGridRow;
                var element = singleObjContainer.Item as HN_MachineLengthArticle;
                if (element != null && machine != null)
                {
                    if(singleObjChk.IsChecked == false)
                    {
                        // Both the flag and the list are tested, so an article already in the list
                        // is never added twice.
                        if(!element.ArticleNotAllowed && !machine.NotAllowedArticles.Contains(element))
                        {
                            machine.NotAllowedArticles.Add(element);
                        }
                    }
                    else
                    {
                        if (element.ArticleNotAllowed && machine.NotAllowedArticles.Contains(element))
                        {
                            machine.NotAllowedArticles.Remove(element);
                        }
                    }
                }

                if(machine != null)
                {
                    foreach (HN_MachineLengthArticle item in _allArticlesDgrd.SelectedItems)
                    {
                        // The clicked article is skipped, because its checkbox binding already
                        // updates its flag.
                        if(item != element)
                        {
                            if (singleObjChk.IsChecked == false)
                            {
                                if (!item.ArticleNotAllowed)
                                {
                                    item.ArticleNotAllowed = true;
                                    if (!machine.NotAllowedArticles.Contains(item))
                                    {
                                        machine.NotAllowedArticles.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                if (item.ArticleNotAllowed)
                                {
                                    item.ArticleNotAllowed = false;
                                    if (machine.NotAllowedArticles.Contains(item))
                                    {
                                        machine.NotAllowedArticles.Remove(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new drawing is requested only when both grids have a selection. The manager fills the
        /// image passed by ref at the current drawing size.
        /// </summary>
        private void DoAllArticlesGrd_SelectionChanged()
        {
            if (_allArticlesDgrd.SelectedItem != null && _allMachinesDgrd.SelectedItem != null)
            {
                var image = new BitmapImage();
                _manager.GetDrawingForSelectedLengthArticle(ref image, _allArticlesDgrd.SelectedItem, _allMachinesDgrd.SelectedItem, AllArticlesDrawingGrpWidth, AllArticlesDrawingGrpHeight);
                AllArticlesBitmap = image;
            }
            else
            {
                AllArticlesBitmap = null;
            }
        }

        private void _allArticlesGrd_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DoAllArticlesGrd_SelectionChanged();
        }

        /// <summary>
        /// Sorting by description makes the search box match descriptions. Sorting by any other
        /// column, including the code, goes back to matching prefix plus id. The filter is then
        /// reapplied with the new mode.
        /// </summary>
        private void _allArticlesGrd_ColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader clickedHeader = sender as DataGridColumnHeader;
            if (clickedHeader != null)
            {
                // disable "search prefix" if sorting is based on description and description is not empty
                if (clickedHeader.Column.SortMemberPath == "ArticleDescription")
                {
                    AllFilterPrefixCmbEnabled = false;
                }
                else
                {
                    AllFilterPrefixCmbEnabled = true;
                }
                // filter based on new settings
                SetCollectionViewFilter(_allFilterPrefixCmb, _allFilterSearchTxt, _allArticlesDgrd.ItemsSource);
            }
        }

        #endregion

        #endregion _articleSpecificationsGrp


        #region 3. _fileGenerationGrd2

        #region _importFromPermanentDataBtn
        /// <summary>
        /// Replaces the selected machine's settings with its permanent data through the manager.
        /// Then it redoes the control layout, the text-box validation and the job style radio
        /// buttons for that machine.
        /// </summary>
        private void importFromPermanentDataBtn_Click(object sender, RoutedEventArgs e)
        {
            if (_allMachinesDgrd.SelectedItem != null)
            {
                _manager.ImportMachineInformationFromPermanentData(_allMachinesDgrd.SelectedItem);
                IntializeControlsInFileGenerationSettings((HN_MachineRankingItem)_allMachinesDgrd.SelectedItem);

                UpdateFieldsSourceForFileTypeValidation();

                // Get job item style information
                InitializeJobItemStyle((HN_MachineRankingItem)_allMachinesDgrd.SelectedItem);
                InitializeJobNumberStyle((HN_MachineRankingItem)_allMachinesDgrd.SelectedItem);
            }
        }
        #endregion _importFromPermanentDataBtn

        #region Shared Browse button
        /// <summary>
        /// Sets FilterIndex to the 1-based entry whose pattern equals "*." plus DefaultExt. Filter
        /// strings alternate caption and pattern, so the patterns sit at odd split indexes.
        /// Example: "PMC (*.pbz)|*.pbz|XML (*.xml)|*.xml|All (*.*)|*.*" with DefaultExt xml matches
        /// index 3, giving 1 + (3 - 1) / 2 = 2. With no match, or an empty Filter, FilterIndex is
        /// left unchanged.
        /// </summary>
        public static void UseDefaultExtAsFilterIndex(FileDialog dialog)
        {
            string defExt = "*." + dialog.DefaultExt;
            string[] filterStrings = dialog.Filter.Split('|');

            for (int i = 1; i < filterStrings.Length; i += 2)
            {
                if (filterStrings[i] == defExt)
                {
                    dialog.FilterIndex = 1 + (i - 1) / 2;
                    return;
                }
            }
        }
        #endregion Shared Browse button

        #region _btnFilePath
        /// <summary>
        /// Only the PMC Alucam format switches the dialog to the AluCam file and path boxes and the
        /// xml default. Any other format uses the regular boxes and _psDefExt. The chosen full path
        /// is split at its last backslash into folder and SafeFileName.
        /// </summary>
        private void btnFilePath_Click(object sender, RoutedEventArgs e)
        {
            int fileFormatId = (_cmbMachineFileType.SelectedValue as int?) ?? 0;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;

            dlg.Title = _loc.Translate(2, "__File export name and directory");
            dlg.Filter = _sFilter;

            /***** AluCam *****/
            if (fileFormatId == PmcAlucamFileType)
            {
                dlg.InitialDirectory = _txtPathAluCam.Text;
                dlg.FileName = _txtFileAluCam.Text;
                dlg.DefaultExt = _psDefExtAluCam;
            }
            else
            {
                dlg.InitialDirectory = _txtPath.Text;
                dlg.FileName = _txtFile.Text;
                dlg.DefaultExt = _psDefExt;
            }

            UseDefaultExtAsFilterIndex(dlg);

            // A stored directory that does not exist falls back to the process's current
            // directory.
            if (!Directory.Exists(dlg.InitialDirectory))
            {
                dlg.InitialDirectory = Directory.GetCurrentDirectory();
            }
            // With CheckFileExists off, the user can type the name of an export file that does not
            // exist yet.
            dlg.CheckFileExists = false;

            if (dlg.ShowDialog() == true)
            {
                /***** AluCam *****/
                if (fileFormatId == PmcAlucamFileType)
                {
                    _txtFileAluCam.Text = dlg.SafeFileName;
                    // Keeps everything before the last backslash, so C:\Out\job.pbz gives C:\Out.
                    _txtPathAluCam.Text = dlg.FileName.Substring(0, dlg.FileName.LastIndexOf('\\'));
                }
                else
                {
                    _txtFile.Text = dlg.SafeFileName;
                    _txtPath.Text = dlg.FileName.Substring(0, dlg.FileName.LastIndexOf('\\'));
                }
            }
        }
        #endregion _btnFilePath

        #region _btnDxfPath
        /// <summary>
        /// Starts the folder picker at the stored DXF path. The choice is written back to the
        /// AluCam or regular DXF box, using the same format test as the file browser.
        /// </summary>
        private void btnDxfPath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            int fileFormatId = (_cmbMachineFileType.SelectedValue as int?) ?? 0;

            /***** AluCam *****/
            if (fileFormatId == PmcAlucamFileType)
            {
                folderBrowserDialog.SelectedPath = _txtDxfPathAluCam.Text;
            }
            else
            {
                folderBrowserDialog.SelectedPath = _txtDxfPath.Text;
            }

            folderBrowserDialog.Description = _loc.Translate(3, "__DXF file output path");

            if (folderBrowserDialog.ShowDialog() == WF.DialogResult.OK)
            {
                /***** AluCam *****/
                if (fileFormatId == PmcAlucamFileType)
                {
                    _txtDxfPathAluCam.Text = folderBrowserDialog.SelectedPath;
                }
                else
                {
                    _txtDxfPath.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        #endregion _btnDxfPath        

        #region _btnLabelPath

        /// <summary>
        /// Uses the regular _psDefExt and _sFilter, which the saw layout clears, and does not
        /// preselect a filter entry. The folder and file name are split the same way as in
        /// btnFilePath_Click.
        /// </summary>
        private void _btnLabelPath_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;

            dlg.Title = _loc.Translate(2, "__File export name and directory");
            dlg.Filter = _sFilter;

            dlg.InitialDirectory = _txtLabelPath.Text;
            dlg.FileName = _txtLabelFile.Text;
            dlg.DefaultExt = _psDefExt;


            if (!Directory.Exists(dlg.InitialDirectory))
            {
                dlg.InitialDirectory = Directory.GetCurrentDirectory();
            }
            dlg.CheckFileExists = false;

            if (dlg.ShowDialog() == true)
            {
                _txtLabelFile.Text = dlg.SafeFileName;
                _txtLabelPath.Text = dlg.FileName.Substring(0, dlg.FileName.LastIndexOf('\\'));
            }
        }

    #endregion _btnLabelPath

        #endregion _fileGenerationGrd2

        #region 6. history and information buttons

        #region _historyBtn
        /// <summary>
        /// Hands the selected machine to the manager's information editor.
        /// </summary>
        private void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            _manager.EditObjectInfo(_allMachinesDgrd.SelectedItem);
        }
        #endregion _historyBtn

        #region _editDescriptionBtn
        /// <summary>
        /// The manager edits the description text by ref, and the result is written back into the
        /// description box.
        /// </summary>
        private void btnEditDescription_Click(object sender, RoutedEventArgs e)
        {
            string descr = _descriptionTxt.Text;
            _manager.LanguageObjectInfo(_allMachinesDgrd.SelectedItem, ref descr);
            _descriptionTxt.Text = descr;
        }
        #endregion _editDescriptionBtn

        #endregion

        #region 7. context menu

        #region _allMachinesCtxm

        #region _allMachinesCtxmAddNewPmc
        /// <summary>
        /// The manager creates and inserts the machine. The row is then looked up after a layout
        /// pass, selected, and the file layout redone. If the row cannot be found, the selection is
        /// left as it was.
        /// </summary>
        private void NewPmcMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // initial the new Pmc machine
            HN_MachineRankingItem machineItem = _manager.CreateNewPmcElement();
            if (machineItem != null)
            {
                // search the new Pmc machine
                DataGridRow machineDgd = GetDataGridRowFromItem(_allMachinesDgrd, machineItem);

                // select the new Pmc machine
                if (machineDgd != null)
                {
                    SelectMachinesDataGridRow(machineDgd);
                    this.DoCmbMachineFileType_SelectedIndexChanged();
                }
            }
        }
        #endregion _allMachinesCtxmAddNewPmc

        #region _allMachinesCtxmAddNewSaw
        /// <summary>
        /// Same steps as New PMC, with a saw created by the manager.
        /// </summary>
        private void NewSawMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // initial the new Saw machine
            HN_MachineRankingItem machineItem = _manager.CreateNewSawElement();
            if (machineItem != null)
            {
                // search the new Saw machine
                DataGridRow machineDgd = GetDataGridRowFromItem(_allMachinesDgrd, machineItem);

                // select the new Saw machine
                if (machineDgd != null)
                {
                    SelectMachinesDataGridRow(machineDgd);
                    this.DoCmbMachineFileType_SelectedIndexChanged();
                }
            }
        }
        #endregion _allMachinesCtxmAddNewSaw

        #region _allMachinesCtxmAdd methods
        /// <summary>
        /// Makes sure at least one machine of the given type is in use. It does nothing if one
        /// already is. Otherwise it marks the first machine of that type in list order, and it does
        /// nothing if no machine of that type remains. Example: after deleting in-use saw S1 with
        /// saws S2 and S3 left, S2 is marked.
        /// </summary>
        private void SetTheFirstAvailableMachineTypeInUse(int machineType)
        {
            foreach (HN_MachineRankingItem item in _manager.MachinesList)
            {
                if (machineType == item.MachineType && item.MachineIsInUse)
                    return;
            }
            // Set the first one with the same machine type to be in use
            foreach (HN_MachineRankingItem item in _manager.MachinesList)
            {
                if (machineType == item.MachineType)
                {
                    item.MachineIsInUse = true;
                    return;
                }
            }
        }
        #endregion _allMachinesCtxmAdd methods

        #region _allMachinesCtxmAdd
        /// <summary>
        /// Opens the machine selection dialog with its top-left corner at the mouse position,
        /// converted from window to screen coordinates. Mouse capture is released before the modal
        /// dialog is shown.
        /// </summary>
        private void AddMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Dlg_MachineSelection dlg = new Dlg_MachineSelection(_manager);
            Mouse.Capture(this);
            Point p = System.Windows.Input.Mouse.GetPosition(this);
            Point pp = this.PointToScreen(p);
            dlg.Left = pp.X;
            dlg.Top = pp.Y;

            Mouse.Capture(null);
            dlg.ShowDialog();
        }
        #endregion _allMachinesCtxmAdd

        #region _allMachinesCtxmDelete
        /// <summary>
        /// Deletes the row last right-clicked, after a Yes/No prompt. In job or user-configuration
        /// mode another machine of the same type is then put in use. The id is removed from the
        /// name map, so the machine no longer counts in the duplicate check. The stored row is
        /// cleared only when the manager reports success.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_allMachinesDgrdRightMouseButtonDownOnRow != null)
            {
                DataGridRow machineDgd = GetDataGridRowFromItem(_allMachinesDgrd, _allMachinesDgrdRightMouseButtonDownOnRow);

                if (machineDgd != null)
                {
                    MessageBoxResult result = MessageBox.Show(_loc.Translate(82, "__Do you want to delete this machine?"), Title,
                        MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                    if (result == MessageBoxResult.Yes)
                    {
                        // The row's index is read before the manager removes the item, so the
                        // selection can stay at the same position afterwards.
                        int index = machineDgd.GetIndex();
                        if (_manager.DeleteAnElement(_allMachinesDgrdRightMouseButtonDownOnRow))
                        {
                            if (_allMachinesDgrdRightMouseButtonDownOnRow is HN_MachineRankingItem)
                            {
                                HN_MachineRankingItem machineItem = _allMachinesDgrdRightMouseButtonDownOnRow as HN_MachineRankingItem;
                                int machineType = machineItem.MachineType;

                                if (_manager.IsCalledFromJob || _manager.IsCalledFromUserConfiguration)
                                {
                                    SetTheFirstAvailableMachineTypeInUse(machineType);
                                }

                                // Example: deleting index 4 of 5 rows leaves 4, index 4 is out of
                                // range, and the new last row at index 3 is selected. Deleting
                                // index 1 selects the row that moved up into index 1.
                                if (index >= _allMachinesDgrd.Items.Count)
                                    _allMachinesDgrd.SelectedItem = _allMachinesDgrd.Items[_allMachinesDgrd.Items.Count - 1];
                                else
                                    _allMachinesDgrd.SelectedItem = _allMachinesDgrd.Items[index];

                                IsMachineSelected = true;



                                // remove the name from the dictionary
                                if (_allMachineNames.ContainsKey(machineItem.MachineId))
                                {
                                    _allMachineNames.Remove(machineItem.MachineId);
                                }
                            }
                            _allMachinesDgrdRightMouseButtonDownOnRow = null;
                        }
                    }
                }
            }
        }
        #endregion _allMachinesCtxmDelete

        #region _allMachinesCtxmCopy
        /// <summary>
        /// Selecting a different item raises the grid's selection handler, which lays out the
        /// settings for it. IsMachineSelected is set whenever anything ends up selected.
        /// </summary>
        private void SelectMachinesDataGridRow(DataGridRow currentDataGridRow)
        {
            if (!currentDataGridRow.IsSelected)
            {
                _allMachinesDgrd.SelectedItem = currentDataGridRow.Item;
            }

            if (_allMachinesDgrd.SelectedItem != null)
            {
                IsMachineSelected = true;
            }
        }
        /// <summary>
        /// On a right click this finds the cell, then the row, under the pointer and remembers the
        /// row's item for the menu commands. It recomputes Copy, Delete and Paste and prepares the
        /// file-type source for that machine. A click outside any row, or any other button, clears
        /// the remembered item and recomputes the options from that. A pending drag is always reset
        /// first.
        /// </summary>
        private void _allMachinesDgrd_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                _allMachinesCtxm.Visibility = _manager.IsCalledFromJob ? Visibility.Hidden : Visibility.Visible;

                // Bug 17041 DragDrop released on exit and load
                ResetDragDrop();

                var originalSource = (DependencyObject)e.OriginalSource;

                // search for the dependancyObject that is a DataGridCell
                while (originalSource != null && !(originalSource is DataGridCell))
                {
                    originalSource = VisualTreeHelper.GetParent(originalSource);
                }

                if (originalSource != null)
                {
                    var dataGridCell = originalSource as DataGridCell;

                    // search for the dependancyObject that is a DataGridRow
                    while (originalSource != null && !(originalSource is DataGridRow))
                    {
                        originalSource = VisualTreeHelper.GetParent(originalSource);
                    }

                    if (originalSource != null)
                    {
                        var dataGridRow = originalSource as DataGridRow;
                        if (dataGridRow != null)
                        {
                            // Delete and Copy act on this remembered item, which can differ from
                            // the grid's selected row.
                            _allMachinesDgrdRightMouseButtonDownOnRow = dataGridRow.Item;
                            EnableDisableCopyOption();
                            EnableDisableDeleteOption();
                            EnableDisablePasteOption();

                            IntializeControlSourceInFileGenerationSettings(dataGridRow.Item);
                            return;
                        }
                    }
                }
            }

            // not Right mouse click...
            _allMachinesDgrdRightMouseButtonDownOnRow = null;
            EnableDisableCopyOption();
            EnableDisableDeleteOption();
            EnableDisablePasteOption();
        }


        /// <summary>
        /// Each double click on the machines grid opens the expander if it is closed and closes it
        /// if it is open.
        /// </summary>
        private void _allMachinesDgrd_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(!_expander.IsExpanded)
            {
                _expander.IsExpanded = true;
            }
            else
            {
                _expander.IsExpanded = false;
            }
        }

        /// <summary>
        /// Tries a BinaryFormatter serialisation into a throwaway memory stream. Any exception is
        /// shown to the user with its full text and gives false, and the copy is then skipped.
        /// </summary>
        public static bool IsSerializable(object obj)
        {
            var ms = new MemoryStream();
            var bf = new BinaryFormatter();
            try
            {
                bf.Serialize(ms, obj);
                return (true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Your object cannot be serialized. The reason is: " + ex.ToString());
                return false;
            }

        }

        /// <summary>
        /// Registers, or reuses, a clipboard format named after the object's full type name, and
        /// stores the object under it without conversions. The final true keeps the data on the
        /// clipboard after this process exits. GetFromClipboard looks it up by the same name.
        /// </summary>
        private void CopyToClipboard(object obj)
        {
            var fmt = WF.DataFormats.GetFormat(obj.GetType().FullName);
            WF.IDataObject data = new WF.DataObject();
            data.SetData(fmt.Name, false, obj);

            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// Returns null when the clipboard holds no data under the format named by T.FullName, so
        /// any caller must cast the result and check it.
        /// </summary>
        private object GetFromClipboard(Type T)
        {
            object result = null;

            IDataObject dataObject = Clipboard.GetDataObject();
            var format = T.FullName;
            if (dataObject.GetDataPresent(format))
            {
                result = dataObject.GetData(format);
            }
            return result;
        }

        /// <summary>
        /// The remembered row is cleared after copying, so Paste depends only on what is on the
        /// clipboard.
        /// </summary>
        private void CopyMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_allMachinesDgrdRightMouseButtonDownOnRow != null)
            {
                //_allMachinesDgrdRightMouseButtonDownOnRow is of type HN_MachineRankingItem
                if (IsSerializable(_allMachinesDgrdRightMouseButtonDownOnRow))
                {
                    //clear clipboard
                    Clipboard.Clear();

                    //copy data to clipboard
                    CopyToClipboard(_allMachinesDgrdRightMouseButtonDownOnRow);
                }

                _allMachinesDgrdRightMouseButtonDownOnRow = null;
            }
        }

        /// <summary>
        /// UpdateLayout makes the grid generate containers for items that were just added.
        /// ContainerFromItem still returns null for rows that are not realised, such as rows
        /// scrolled out of a virtualised grid.
        /// </summary>
        private DataGridRow GetDataGridRowFromItem(DataGrid dataGrd, object itemSearched)
        {
            // make sure that we have ItemContainerGenerator for the row we are looking for
            dataGrd.UpdateLayout();

            // search for the given cell
            var dataGridRow = dataGrd.ItemContainerGenerator.ContainerFromItem(itemSearched) as DataGridRow;

            return dataGridRow;
        }

        /// <summary>
        /// Moves CurrentCell to the newly selected item while keeping the current column. Nothing
        /// changes until some column has become current.
        /// </summary>
        private void SetCellFocus()
        {
            if (_allMachinesDgrd.SelectedItem != null)
            {
                var cell = _allMachinesDgrd.CurrentCell;
                if (_allMachinesDgrd.CurrentCell.Column != null)
                {
                    DataGridCellInfo dataGridCellInfo = new DataGridCellInfo(_allMachinesDgrd.SelectedItem, _allMachinesDgrd.CurrentCell.Column);
                    _allMachinesDgrd.CurrentCell = dataGridCellInfo;
                }
            }
        }

        /// <summary>
        /// Reads a machine back from the clipboard, lets the manager make and insert a copy of it,
        /// and then selects the new row and redoes the file layout. The copy's id and name are
        /// recorded for the duplicate check.
        /// </summary>
        private void PasteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            HN_MachineRankingItem newMachineRankingItem = (GetFromClipboard(typeof(HN_MachineRankingItem)) as HN_MachineRankingItem);

            if (newMachineRankingItem != null)
            {
                HN_MachineRankingItem copiedMachineRankingItem = _manager.CreateACopyElement(newMachineRankingItem);

                if (copiedMachineRankingItem != null)
                {
                    if (_manager.PasteACopyElement(copiedMachineRankingItem))
                    {
                        // search the pasted machine
                        DataGridRow machineDgd = GetDataGridRowFromItem(_allMachinesDgrd, copiedMachineRankingItem);

                        // select the pasted machine
                        if (machineDgd != null)
                        {
                            SelectMachinesDataGridRow(machineDgd);
                            this.DoCmbMachineFileType_SelectedIndexChanged();
                        }

                        // If the copy's id is already in the map, the earlier name stays and the
                        // copy is not recorded.
                        if (!_allMachineNames.ContainsKey(copiedMachineRankingItem.MachineId))
                        {
                            _allMachineNames.Add(copiedMachineRankingItem.MachineId, copiedMachineRankingItem.MachineName);
                        }
                    }
                }
            }
        }

        private void EnableDisableCopyOption()
        {
            // No copy option in UserConfiguration
            if (!_manager.IsCalledFromUserConfiguration)
            {
                if (_allMachinesDgrdRightMouseButtonDownOnRow != null)
                {
                    HN_MachineRankingItem machineRankingItem = _allMachinesDgrdRightMouseButtonDownOnRow as HN_MachineRankingItem;
                    if (machineRankingItem != null)
                    {
                        CanCopy = true;
                        return;
                    }
                }
            }
            CanCopy = false;
        }

        /// <summary>
        /// Example: with PMC1, SAW1 and SAW2, either saw may be deleted because the other saw
        /// shares its type, and PMC1 may not. A machine with MachineType 0 may be deleted whenever
        /// any other machine exists.
        /// </summary>
        private void EnableDisableDeleteOption()
        {
            if (_allMachinesDgrdRightMouseButtonDownOnRow != null)
            {
                HN_MachineRankingItem machineRankingItem = _allMachinesDgrdRightMouseButtonDownOnRow as HN_MachineRankingItem;

                if (machineRankingItem != null)
                {
                    foreach (HN_MachineRankingItem item in _manager.MachinesList)
                    {
                        if (machineRankingItem != item)
                        {
                            // machine item can be deleted, if there is another machine item with the same type
                            if ((machineRankingItem.MachineType == 0 || machineRankingItem.MachineType == item.MachineType))
                            {
                                CanDelete = true;
                                return;
                            }
                        }
                    }
                }
            }
            CanDelete = false;
        }

        private void EnableDisablePasteOption()
        {
            // No paste option in UserConfiguration
            if (!_manager.IsCalledFromUserConfiguration)
            {
                HN_MachineRankingItem newMachineRankingItem = (GetFromClipboard(typeof(HN_MachineRankingItem)) as HN_MachineRankingItem);

                if (newMachineRankingItem != null)
                {
                    CanPaste = true;
                    return;
                }
                CanPaste = false;
            }
        }
        #endregion _allMachinesCtxmCopy

        /// <summary>
        /// Works in three modes, and each keeps only articles with IsForPmcEnabled when the machine
        /// is a PMC. Prefix mode keeps ids starting with the fabricator prefix from
        /// HN_UserConfiguration followed by the search text. Description mode keeps descriptions
        /// starting with the text. With empty or whitespace-only text, every article passes.
        /// Comparisons ignore case. Nothing changes without a selected machine or a source.
        /// </summary>
        private void SetCollectionViewFilter(ComboBox cmbBox, TextBox txtBox, System.Collections.IEnumerable collectionSource)
        {
            HN_MachineRankingItem machineItem = _allMachinesDgrd.SelectedItem as HN_MachineRankingItem;
            if (collectionSource != null && machineItem != null)
            {
                // prefix "+ description" filter
                if (_allFilterPrefixCmbEnabled && cmbBox != null && txtBox != null && !String.IsNullOrEmpty(txtBox.Text) && !String.IsNullOrWhiteSpace(txtBox.Text))
                {
                    string searchCriteria = txtBox.Text;
                    // Wild card search for all
                    if (String.Compare(searchCriteria, "*") == 0)
                    {
                        searchCriteria = "";
                    }

                    ushort fabricatorType = 0;
                    // If the combo's value does not parse as a ushort, the previous filter stays
                    // in place.
                    if (ushort.TryParse(cmbBox.SelectedValue.ToString(), out fabricatorType))
                    {
                        string prefixValue = HN_UserConfiguration.GetInstance().PrefixFabricatorFromTypeWithSeparator(fabricatorType);

                        // Search for PMC enabled lengths only
                        if(machineItem.IsMachinePmc())
                        {
                            // Example: a prefix AB and search text 12 keep ids starting with AB12
                            // in any letter case. A lone * reduces the text to empty, which keeps
                            // every id with that prefix.
                            CollectionViewSource.GetDefaultView(collectionSource).Filter =
                                item =>
                                {
                                    var element = item as HN_MachineLengthArticle;
                                    return element.ArticleId.StartsWith(prefixValue + searchCriteria, System.StringComparison.InvariantCultureIgnoreCase)
                                        && element.IsForPmcEnabled;
                                };
                        }
                        else
                        {
                            CollectionViewSource.GetDefaultView(collectionSource).Filter =
                                item =>
                                {
                                    var element = item as HN_MachineLengthArticle;
                                    return element.ArticleId.StartsWith(prefixValue + searchCriteria, System.StringComparison.InvariantCultureIgnoreCase);
                                };
                        }
                        CollectionViewSource.GetDefaultView(collectionSource).Refresh();
                    }
                }
                // description filter
                else if (!_allFilterPrefixCmbEnabled && txtBox != null && !String.IsNullOrEmpty(txtBox.Text) && !String.IsNullOrWhiteSpace(txtBox.Text))
                {
                    string searchCriteria = txtBox.Text;
                    // Wild card search for all
                    if (String.Compare(searchCriteria, "*") == 0)
                    {
                        searchCriteria = "";
                    }

                    // Search for PMC enabled lengths only
                    if (machineItem.IsMachinePmc())
                    {
                        CollectionViewSource.GetDefaultView(collectionSource).Filter =
                            item =>
                            {
                                var element = item as HN_MachineLengthArticle;
                                return element.ArticleDescription.StartsWith(searchCriteria, System.StringComparison.InvariantCultureIgnoreCase)
                                    && element.IsForPmcEnabled;
                            };
                    }
                    else
                    {
                        CollectionViewSource.GetDefaultView(collectionSource).Filter =
                            item =>
                            {
                                var element = item as HN_MachineLengthArticle;
                                return element.ArticleDescription.StartsWith(searchCriteria, System.StringComparison.InvariantCultureIgnoreCase);
                            };
                    }
                    CollectionViewSource.GetDefaultView(collectionSource).Refresh();
                }
                else
                {
                    // Whitespace-only text also ends up here and removes the text condition. PMC
                    // machines still see only the articles enabled for PMC.
                    ICollectionView view = CollectionViewSource.GetDefaultView(collectionSource);

                    // clear filter with option "Search in all supported fabricators"
                    if (machineItem.IsMachinePmc())
                    {
                        view.Filter = item =>
                            {
                                var element = item as HN_MachineLengthArticle;
                                return element.IsForPmcEnabled;
                            };
                    }
                    else
                        view.Filter = null;

                    view.Refresh();
                }
            }
        }

        private void _allFilterPrefixCmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                SetCollectionViewFilter(cmb, _allFilterSearchTxt, _allArticlesDgrd.ItemsSource);
            }
        }

        /// <summary>
        /// The filter is rebuilt and the view refreshed on every text change in the search box.
        /// </summary>
        private void _allFilterSearchTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                SetCollectionViewFilter(_allFilterPrefixCmb, txt, _allArticlesDgrd.ItemsSource);
            }
        }

        /// <summary>
        /// Ignored in read-only mode. The warning says the edit applies to the article everywhere.
        /// The editor opens for the double-clicked row only when exactly one article is selected.
        /// The picture is redrawn when the manager's edit returns true.
        /// </summary>
        private void _allArticlesGrd_MouseDoubleClickCommand(object sender, RoutedEventArgs e)
        {
            if (IsReadOnly)
                return;

            var msg = _loc.Translate(45, "__Any changes you make will modify the main length article data type.\nThis will be valid for this article everywhere and also for all machines!\nDo you want to continue?");

            DataGridRow dgr = sender as DataGridRow;

            if (_allArticlesDgrd.SelectedItems.Count == 1 && dgr != null)
            {
                MessageBoxResult result = MessageBox.Show(msg, _loc.Translate(57, "__Warning"),
                    MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes && _manager.EditLengthArticle(dgr.Item))
                {
                    if (_allArticlesDgrd.SelectedItem != null && _allMachinesDgrd.SelectedItem != null)
                    {
                        var image = new BitmapImage();
                        _manager.GetDrawingForSelectedLengthArticle(ref image, _allArticlesDgrd.SelectedItem, _allMachinesDgrd.SelectedItem, AllArticlesDrawingGrpWidth, AllArticlesDrawingGrpHeight);
                        AllArticlesBitmap = image;
                    }
                }
            }
        }

        /// <summary>
        /// After the menu closes, IsMachineSelected is set again if a machine is still selected.
        /// </summary>
        private void _allMachinesCtxm_Closed(object sender, RoutedEventArgs e)
        {
            if (_allMachinesDgrd.SelectedItem != null)
                IsMachineSelected = true;
        }



        #endregion _allMachinesCtxm

        #endregion 7. context menu

        #region Window_Loaded
        /// <summary>
        /// Once the window has loaded, the first row gets focus and is selected, which runs the
        /// selection handler, and the article drawing is refreshed.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_allMachinesDgrd != null)
            {
                if (_allMachinesDgrd.HasItems)
                {
                    if (_allMachinesDgrd.Items != null)
                    {
                        if (_allMachinesDgrd.Items.Count > 0)
                        {
                            DataGridRow row0 = (DataGridRow)_allMachinesDgrd.ItemContainerGenerator
                                                                            .ContainerFromIndex(0);
                            row0.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                            SelectMachinesDataGridRow(row0);
                            DoAllArticlesGrd_SelectionChanged();
                        }
                    }
                }
            }
        }
        #endregion Window_Loaded


        /// <summary>
        /// Runs once from the constructor. It fills the snapshot and the name map, then groups
        /// machines by exact name and by id. Names used by more than one machine are listed unless
        /// they are blank after trimming or equal to the deleted marker. Each repeated id is listed
        /// together with the names of all its machines. Both lists go into one error box, and
        /// nothing is shown when there are no duplicates.
        /// </summary>
        private void CheckDuplicatesAndSetInitials()
        {
            Dictionary<string, List<HN_MachineRankingItem>> nameComparer = new Dictionary<string, List<HN_MachineRankingItem>>();
            Dictionary<string, List<HN_MachineRankingItem>> idComparer = new Dictionary<string, List<HN_MachineRankingItem>>();

            foreach (HN_MachineRankingItem machine in _manager.MachinesList)
            {
                // Set machines initial values
                _allMachinesDgrdItemsSourceInitial.Add(machine);

                // set machine names
                if (!_allMachineNames.ContainsKey(machine.MachineId))
                {
                    _allMachineNames.Add(machine.MachineId, machine.MachineName);
                }

                // Duplicate names
                if (!nameComparer.TryGetValue(machine.MachineName, out List<HN_MachineRankingItem> foundName))
                {
                    foundName = new List<HN_MachineRankingItem>();
                    nameComparer[machine.MachineName] = foundName;
                }
                foundName.Add(machine);

                // Duplicate ids
                if (!idComparer.TryGetValue(machine.MachineId, out List<HN_MachineRankingItem> foundId))
                {
                    foundId = new List<HN_MachineRankingItem>();
                    idComparer[machine.MachineId] = foundId;
                }
                foundId.Add(machine);
            }

            // check name duplicates
            string duplicatedNames = "";
            foreach (var kvp in nameComparer)
            {
                // Every name in a group is equal, so the first machine's name stands for the whole
                // group.
                if (kvp.Value.Count > 1 && kvp.Value[0].MachineName.Trim() != "" && kvp.Value[0].MachineName.CompareTo(_machineNameForDeletedObjects) != 0)
                {
                    duplicatedNames += "\n" + kvp.Value[0].MachineName;
                }
            }

            // check id duplicates
            string duplicatedIds = "";
            foreach (var kvp in idComparer)
            {
                // Example: two machines with id M1 named Saw A and Saw B add the line "ID M1 Saw A
                // Saw B".
                if (kvp.Value.Count > 1)
                {
                    duplicatedIds += "ID " + kvp.Value[0].MachineId;
                    foreach (HN_MachineRankingItem foundName in kvp.Value)
                    {
                        duplicatedIds += " " + foundName.MachineName;
                    }
                    duplicatedIds += "\n";
                }
            }

            // Create messadge string
            string errorMessadge = "";
            if (duplicatedNames.Length > 0)
            {
                errorMessadge = _loc.Translate(100, "Machines with the same name is not allowed!|Please change the following names in some machines:") + duplicatedNames;
            }
            if (duplicatedIds.Length > 0)
            {
                if (errorMessadge.Length > 0)
                {
                    errorMessadge += "\n";
                }
                errorMessadge += _loc.Translate(101, "__These machines have the same database ids.\nPlease remove some of them!") + "\n" + duplicatedIds;
            }

            // Show warning if duplicates have been found
            if (errorMessadge.Length > 0)
            {
                MessageBox.Show(errorMessadge, "Error", MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        

        #region barcode length validation
        // preview forbid typing invalid char
        private void _txtBarCodeLength_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any input chunk that contains a non-digit, so typing 5 is accepted and
            // typing a minus sign or a letter is blocked.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        // valid value at LostFocus
        private void _txtBarCodeLength_LostFocus(object sender, RoutedEventArgs e)
        {
            // A box that is empty, or holds only spaces, when it loses focus is set to 0.
            if (_txtBarCodeLength.Text == null || _txtBarCodeLength.Text.Trim() == "")
            {
                _txtBarCodeLength.Text = "0";
            }
        }
        #endregion

        #region Drag Drop Methods

        /// <summary>
        /// Indicates if itam in the _allMachinesDgrd can be dragged to change the priority
        /// </summary>
        public bool IsDragging { get; set; }

        /// <summary>
        /// A left press starts drag mode only when the dialog is opened from a job or user
        /// configuration and Ctrl is not held. Ctrl leaves the normal selection handling. The
        /// handler records the pressed row's item and index and selects that row. Where the item
        /// lands is decided in the button-up handler.
        /// </summary>
        private void _allMachinesDgrd_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // prevent drag&drop when the ctrl key is pressed while mouse left button down
            if (((WF.Control.ModifierKeys & WF.Keys.Control) == WF.Keys.Control))
                return;

            if (!_manager.IsCalledFromJob && !_manager.IsCalledFromUserConfiguration)
            {
                base.OnPreviewMouseLeftButtonDown(e);
                return;
            }

            // When no row lies under the press point, the press is ignored and no drag starts.
            var row = UIHelpers.TryFindFromPoint<DataGridRow>(sender as UIElement, e.GetPosition(_allMachinesDgrd));
            if (row == null) return;

            //set flag that indicates we're capturing mouse movements
            IsDragging = true;
            DraggedItem = (HN_MachineRankingItem)row.Item;

            // Get the index of the dragged item inn the _allMachinesDgrd.ItemsSource
            _draggedItemIndex = row.GetIndex();
            SelectMachinesDataGridRow(row);
        }

        /// <summary>
        /// Completes a drag. While the mouse moved, the row under the cursor was being selected, so
        /// SelectedItem is the drop target. The dragged machine is removed and reinserted after the
        /// target when moved down, or before it when moved up. Example: in A,B,C,D, dragging A
        /// (index 0) onto C gives B,C,A,D, and dragging D (3) onto B gives A,D,B,C. Rankings are
        /// renumbered only on save.
        /// </summary>
        private void _allMachinesDgrd_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //check if we in priority moving mode
            if (!IsDragging)
            {
                if (IsDragging)
                    ResetDragDrop();
                return;
            }

            HN_MachineRankingItem machineItem = (HN_MachineRankingItem)_allMachinesDgrd.SelectedItem;

            // Check if true drag drop was made
            if (machineItem != null && DraggedItem != machineItem)
            {
                //Change priority
                _manager.MachinesList.Remove(DraggedItem);
                // The target index is taken after removal, so in A,B,C,D moving A onto C finds C
                // at 1 and inserts at 2.
                int draggedTarget = _manager.MachinesList.IndexOf(machineItem);

                if (draggedTarget >= 0)
                {

                    //If successful dragging down
                    if (_draggedItemIndex <= draggedTarget)
                    {
                        _manager.MachinesList.Insert(draggedTarget + 1, DraggedItem);
                    }
                    //if successful dragging up
                    else
                    {
                        _manager.MachinesList.Insert(draggedTarget, DraggedItem);
                    }

                    //Bug positions wrong after drag drop. 
                    DataGridRow machineDgd = GetDataGridRowFromItem(_allMachinesDgrd, DraggedItem);

                    // select dragged item
                    if (machineDgd != null)
                    {
                        SelectMachinesDataGridRow(machineDgd);
                    }
                }
            }

            ResetDragDrop();
        }

        /// <summary>
        /// Ends drag mode. It clears the flag, the item and the index, closes the floating popup,
        /// makes the grid editable again and pushes the file text boxes to their sources once more.
        /// </summary>
        private void ResetDragDrop()
        {
            //reset flag & remove floater
            IsDragging = false;
            popup1.IsOpen = false;
            _allMachinesDgrd.IsReadOnly = false;
            _draggedItemIndex = 0;
            DraggedItem = null;
            UpdateFieldsSourceForFileTypeValidation();
        }

        /// <summary>
        /// While dragging, the first move opens the floating popup and makes the grid read-only, so
        /// the pmc-can-saw checkbox is not toggled while rows are selected during the drag. Every
        /// move places the popup at the cursor and selects the row underneath, which becomes the
        /// drop target.
        /// </summary>
        private void _allMachinesDgrd_OnMouseMove(object sender, MouseEventArgs e)
        {
            var dgr = (UIElement)e.Source;
            if (IsDragging && e.LeftButton == MouseButtonState.Pressed)
            {
                if (!popup1.IsOpen)
                {
                    // while in drag&drop mode for machines rankings
                    // DataGridRow have to have a read only state 
                    // so that the pmc_can_saw checkbox would not
                    // check/uncheck by selection accidently
                    _allMachinesDgrd.IsReadOnly = true;
                    popup1.IsOpen = true;
                }

                //show floater window @ cursor position
                var cursorPosition = new Size(popup1.ActualWidth, popup1.ActualHeight);
                // The popup's placement rectangle starts at the cursor position in window
                // coordinates and has the popup's own size.
                popup1.PlacementRectangle = new Rect(e.GetPosition(this), cursorPosition);

                // Bug 16712 drag and drop is not visible
                //  -->  select machine item in grid during draggin above the item
                Point pt = e.GetPosition(dgr);
                DataGridRow row = UIHelpers.TryFindFromPoint<DataGridRow>(dgr, pt);
                if (row != null)
                {
                    SelectMachinesDataGridRow(row);
                }
            }
        }

        /// <summary>
        /// If the pointer is over no row while dragging, the drag is cancelled, so a button
        /// released away from the rows cannot leave drag mode on.
        /// </summary>
        private void _allMachinesDgrd_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (IsDragging)
            {
                var dgr = (UIElement)e.Source;
                Point pt = e.GetPosition(dgr);
                DataGridRow row = UIHelpers.TryFindFromPoint<DataGridRow>(dgr, pt);
                // Bug 17041 DragDrop released on exit and load, if not sure if mouse button is released
                if (row == null)
                {
                    ResetDragDrop();
                }
            }
        }
        #endregion Drag Drop Methods

        /// <summary>
        /// Switches the selected machine to the Alucam format of its type, the PMC id or the saw
        /// id, and turns on DXF export. It then redoes the file layout, which hides and locks the
        /// related controls while the radio stays checked.
        /// </summary>
        private void _RunAlucam_RB_Checked(object sender, RoutedEventArgs e)
        {
            HN_MachineRankingItem machineRankingItem = _allMachinesDgrd.SelectedItem as HN_MachineRankingItem;
            machineRankingItem.WithDxf = true;
            if (machineRankingItem.IsMachinePmc())
            {
                machineRankingItem.FileType = PmcAlucamFileType;
            }
            else
            {
                machineRankingItem.FileType = SawAlucamFileType;
            }
            DoCmbMachineFileType_SelectedIndexChanged();
        }

        /// <summary>
        /// Unchecking leaves FileType and WithDxf as they are. It only redoes the layout for the
        /// current file type, which reads the radio's new state.
        /// </summary>
        private void _RunAlucam_RB_Unchecked(object sender, RoutedEventArgs e)
        {
            DoCmbMachineFileType_SelectedIndexChanged();
        }
    }
}
