/*
 * A WinForms user control that shows element libraries as a tree of library nodes above a
 * thumbnail list, with a view selector, a delete button and an optional Place button. Content
 * comes from an XML libraries file plus per-library resource files read through XmlReader, from
 * libraries registered per enum group, or from dictionaries of elements handed in at run time;
 * custom template libraries can be merged from a separate folder and deleted from disk. Reading
 * fills mLibrariesWithElementIDs (library to element IDs) and mLibraryElements (ID to element);
 * list items built from them are stored per library in mListViewContent. MapTreeNodeToContent
 * links tree node keys to those item lists in mMapNodeListViewItem, and selecting a node copies
 * its items into the CustomListViewUC and applies the library's style. Changing CurrentLanguage
 * rebuilds tree and items through ReloadContent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.UIControls;
using Welnevan.LibraryManager.Properties;


namespace Welnevan.LibraryManager
{
    public sealed class LibraryManagerUC : UserControl, ILibraryManager
    {
        /// <summary>
        /// Set instead of throwing when the libraries file or a resource file cannot be read; the
        /// reading methods return early after setting it, and callers read it back through
        /// ErrorMessage.
        /// </summary>
        private string mErrorMessage;
        /// <summary>
        /// True after a click on a tree node and false after a click in the list;
        /// DeleteCustomTemplate uses it to decide between deleting the whole selected library and
        /// deleting only the selected element.
        /// </summary>
        private bool mTreeViewNodeSelected;
        /// <summary>
        /// Path of the libraries XML file. Init calls Read only when this is non-empty, so the
        /// constructors that take no file never read XML content.
        /// </summary>
        private readonly string mResourceFileName = "";
        /// <summary>
        /// Folder of the libraries file; each library's Resources file name and the default Icons
        /// folder are combined with it.
        /// </summary>
        private readonly string mResourcesPath = "";
        /// <summary>
        /// When non-empty, replaces the Icons folder under mResourcesPath as the icon root for
        /// libraries that are not custom.
        /// </summary>
        private readonly string mIconPath = "";

        /// <summary>
        /// Header key/value pairs of the libraries file; CheckHeaderConsistency requires five of
        /// these keys to match in every resource file that is read.
        /// </summary>
        private Dictionary<string, string> mLibraryHeader = new Dictionary<string, string>();
        /// <summary>
        /// Style ID to LibraryStyle, filled from the XML and by AddLibraryStyles; an ID already
        /// present is never overwritten.
        /// </summary>
        private Hashtable mLibraryStyles = new Hashtable();
        /// <summary>
        /// Group key to the raw string read from the XML; CreateLibraryGroups turns each entry into
        /// a LibraryCategory in mLibraryGroups.
        /// </summary>
        private Hashtable mLibraryGroupsFromXml = new Hashtable();
        /// <summary>
        /// Library to its List&lt;string&gt; of element IDs, kept in insertion order. Its keys are
        /// the known libraries for tree filling, item building, SelectedLibrary lookup and style
        /// checks; custom template libraries replace entries with the same display name.
        /// </summary>
        private IDictionary mLibrariesWithElementIDs = new OrderedDictionary();
        /// <summary>
        /// Group key to LibraryCategory. An empty table makes the string overload of
        /// SetActiveLibraryGroups switch to enum parsing when a selected library ID is given.
        /// </summary>
        private readonly Hashtable mLibraryGroups = new Hashtable();
        /// <summary>
        /// Element ID to element read from resource files; deleting an element removes its entry
        /// here.
        /// </summary>
        private Hashtable mLibraryElements = new Hashtable();
        /// <summary>
        /// Library key to its list of ListViewItem. Keys are library IDs for XML and
        /// enum-registered libraries, the given names for dynamically added libraries, and display
        /// names for custom template libraries.
        /// </summary>
        private readonly Hashtable mListViewContent = new Hashtable();
        /// <summary>
        /// Tree node key to the List&lt;ListViewItem&gt; shown when that node is selected; rebuilt
        /// from mListViewContent by MapTreeNodeToContent.
        /// </summary>
        private readonly Hashtable mMapNodeListViewItem = new Hashtable();
        /// <summary>
        /// Elements added through AddLibraries, AddLibrary and AddLibraryElement, by library name,
        /// so ReloadContent can rebuild their items after a language change.
        /// </summary>
        private readonly Dictionary<string, List<ILibraryElement>> mDynamicallyAddedLibraries = new Dictionary<string, List<ILibraryElement>>();
        /// <summary>
        /// Selected item index per tree node text, replaced on each list selection change and
        /// handed to mSelectionSaver by SaveSettings.
        /// </summary>
        private readonly SelectionList mSelectionList = new SelectionList();
        private readonly SelectionSaver mSelectionSaver = new SelectionSaver();
        /// <summary>
        /// Group IDs, enum group names or dynamic library names currently shown; ReloadContent
        /// replays this list, and ActiveGroups returns the same list object.
        /// </summary>
        private readonly List<string> mActiveLibraryCategories = new List<string>();
        /// <summary>
        /// Enum group to the libraries registered for it through AddLibraries(Enum, ...); a group
        /// can be registered only once.
        /// </summary>
        private readonly SortedDictionary<Enum, IEnumerable<Library>> mLibraries = new SortedDictionary<Enum, IEnumerable<Library>>();

        /// <summary>
        /// When set, icons that are not found as files are looked up by icon name as managed
        /// ImageReference objects.
        /// </summary>
        private readonly XmlLibrary mLibrary;
        /// <summary>
        /// Created on first read of DefaultStyle and reused afterwards.
        /// </summary>
        private LibraryStyle mDefaultStyle;
        private CustomListViewUC mCustomListView;
        private string mCurrentLanguage;
        /// <summary>
        /// Language to a key/text table; keys are element display names or IDs and tree node texts
        /// or names.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> mLocalization;
        /// <summary>
        /// Reader for the libraries file; stays null when CreateLibraryReader fails.
        /// </summary>
        private XmlReader mLibraryReader;

        public event EventHandler ButtonApplyPressed;
        public event EventHandler SelectionChanged;
        public event ListViewItemEventHandler ItemClick;
        public event ListViewItemEventHandler ItemDoubleClick;
        public Action<string> ItemDeleted;
        public Action<IEnumerable<string>> LibraryDeleted;
        public Action<string> TreeViewSelectionChanged;

        private LibraryStyle DefaultStyle
        {
            get
            {
                if (mDefaultStyle == null)
                {
                    mDefaultStyle = LibraryStyle.CreateDefault();
                }
                return mDefaultStyle;
            }
        }
        /// <summary>
        /// Lower pane of the split container; CreateCustomListView places the list view here, below
        /// the tree in the upper pane.
        /// </summary>
        private Panel BottomPanel	{ get { return splitContainer1.Panel2; } }

        /// <summary>
        /// Enum type used to parse group and library names in the string overload of
        /// SetActiveLibraryGroups, and compared by Validate in debug builds.
        /// </summary>
        internal Type mIdentifierEnumType;
        /// <summary>
        /// Created once by LoadCustom2DTemplates and reloaded from disk before each custom
        /// deletion, so each edit starts from the file's current content.
        /// </summary>
        private XmlDocument mCustom2DTemplateDoc;
        /// <summary>
        /// Folder holding the custom templates' Libraries.xml, their resource files and their
        /// icons; set by the SetActiveLibraryGroupsWithCustomTemplates overloads.
        /// </summary>
        private string mCustom2DTemplatePath = "";

        internal CustomListViewUC CustomListView
        {
            get { return mCustomListView; }
            set { this.mCustomListView = value; }
        }

        public string ErrorMessage
        {
            get { return mErrorMessage; }
            set { mErrorMessage = value; }
        }

        public ILibraryElement SelectedElement
        {
            get { return mCustomListView.SelectedElement; }
            set { mCustomListView.SelectedElement = value; }
        }

        public string SelectedElementID
        {
            get { return mCustomListView.SelectedElementID; }
            set { mCustomListView.SelectedElementID = value; }
        }

        public OperationModes OperationMode
        {
            get { return mCustomListView.OperationMode; }
            set { mCustomListView.OperationMode = value; }
        }

        public SelectionModes SelectionMode
        {
            get { return mCustomListView.SelectionMode; }
            set { mCustomListView.SelectionMode = value; }
        }

        private bool mIsViewLocked;
        public bool IsViewLocked
        {
            get { return mIsViewLocked; }
            set { mIsViewLocked = value; }
        }

        private View mLockedView;
        /// <summary>
        /// Setting this also sets the lock, so FillViewCombo keeps this view instead of the style's
        /// default view; cbView_SelectedIndexChanged later overwrites the value without touching
        /// the lock flag.
        /// </summary>
        public View LockedView
        {
            get { return mLockedView; }
            set
            {
                mLockedView = value;
                mIsViewLocked = true;
            }
        }

        public bool IsViewTypeVisible
        {
            get { return mCustomListView.IsViewTypeVisible; }
            set { mCustomListView.IsViewTypeVisible = value; }
        }
        public bool SortEnabled { get; set; }

        /// <summary>
        /// Returns the live list, so its content changes on later SetActiveLibraryGroups,
        /// AddLibraries or HideContent calls.
        /// </summary>
        public IEnumerable<String> ActiveGroups { get { return mActiveLibraryCategories; } }

        /// <summary>
        /// Null when no node is selected or when no known library matches the node, as for
        /// dynamically added libraries.
        /// </summary>
        public Library SelectedLibrary
        {
            get
            {
                if (mTreeView.SelectedNode == null)
                    return null;

                // Matches the node's key against the library ID first, then the node's visible
                // text against DisplayName. The first match wins.
                var node = mTreeView.SelectedNode;
                var lib = mLibrariesWithElementIDs.Keys.Cast<Library>().FirstOrDefault(e => e.ID == node.Name)
                    ?? mLibrariesWithElementIDs.Keys.Cast<Library>().FirstOrDefault(e => e.DisplayName == node.Text);
                return lib;
            }
        }

        /// <summary>
        /// The node key is the library ID for XML and enum-registered libraries and the given name
        /// for dynamically added ones. The setter searches only top-level nodes and leaves the
        /// selection unchanged for an unknown name.
        /// </summary>
        public string SelectedLibraryName
        {
            get
            {
                if (mTreeView.SelectedNode == null)
                    return null;

                return mTreeView.SelectedNode.Name;
            }
            set
            {
                var node = mTreeView.Nodes.Find(value, false).FirstOrDefault();
                if (node != null)
                    SetSelectedNode(node);
            }
        }

        public LibraryVisibilityMode LibraryVisibility { get; set; }

        public bool DeleteButtonVisible
        {
            get { return tsbDelete.Visible; }
            set { tsbDelete.Visible = value; }
        }

        /// <summary>
        /// The setter reloads the tree and items only when the value changes; Init stores the
        /// language directly without a reload.
        /// </summary>
        public string CurrentLanguage
        {
            get { return mCurrentLanguage; }
            set
            {
                if (mCurrentLanguage != value)
                {
                    mCurrentLanguage = value;
                    ReloadContent();
                }
            }
        }

        /// <summary>
        /// Null when no localization was passed to Init or it has no entry for the current
        /// language; callers then fall back to untranslated names.
        /// </summary>
        private Dictionary<string, string> Localization
        {
            get { return mLocalization == null || !mLocalization.ContainsKey(CurrentLanguage) ? null : mLocalization[CurrentLanguage]; }
        }


        #region Construction

        /// <summary>
        /// Shared base of the resource-file constructors; it only records the file and its folder,
        /// and the reading itself happens in Init.
        /// </summary>
        private LibraryManagerUC(string pResourceFileName)
        {
            InitializeComponent();
            mResourceFileName = pResourceFileName;
            mResourcesPath = Path.GetDirectoryName(pResourceFileName);

            SortEnabled = false;
        }

        /// <summary>
        /// When the libraries file cannot be opened, this returns with ErrorMessage set and before
        /// the list view is created or the view combo is wired up.
        /// </summary>
        public LibraryManagerUC(string pResourceFileName, string pIconPath = "")
            : this(pResourceFileName)
        {
            mIconPath = pIconPath;

            if (!CreateLibraryReader())
                return;

            CreateCustomListView();
            ShowHidePlaceButton(false);
            cbView.DropDownStyle = ComboBoxStyle.DropDownList;
            cbView.SelectedIndexChanged += cbView_SelectedIndexChanged;
            SizeChanged += LibraryManagerUC_SizeChanged;
        }

        /// <summary>
        /// Constructor for content registered per enum group through AddLibraries(Enum, ...); no
        /// file is read. Throws ArgumentException when the type is not an enum.
        /// </summary>
        public LibraryManagerUC(Type pIdentifierEnumType)
        {
            InitializeComponent();
            // Removes the sample nodes that InitializeComponent adds.
            mTreeView.Nodes.Clear();
            if (!pIdentifierEnumType.IsSubclassOf(typeof(Enum)))
            {
                throw new ArgumentException("pIdentifierEnumType must be an enum type!");
            }
            mIdentifierEnumType = pIdentifierEnumType;
            CreateCustomListView();
            ShowHidePlaceButton(false);
            cbView.DropDownStyle = ComboBoxStyle.DropDownList;
            cbView.SelectedIndexChanged += cbView_SelectedIndexChanged;
            SizeChanged += LibraryManagerUC_SizeChanged;
        }

        public LibraryManagerUC(string pResourceFileName, Type pIdentifierEnumType)
        {
            InitializeComponent();
            this.mResourceFileName = pResourceFileName;
            this.mResourcesPath = Path.GetDirectoryName(pResourceFileName);
            // The result is not checked here, so the control is built even when the reader could
            // not be created; ErrorMessage then holds the reason.
            CreateLibraryReader();
            if (!pIdentifierEnumType.IsSubclassOf(typeof(Enum)))
            {
                throw new ArgumentException("pIdentifierEnumType must be an enum type!");
            }
            mIdentifierEnumType = pIdentifierEnumType;
            CreateCustomListView();
            ShowHidePlaceButton(false);
            cbView.DropDownStyle = ComboBoxStyle.DropDownList;
            cbView.SelectedIndexChanged += cbView_SelectedIndexChanged;
            SizeChanged += LibraryManagerUC_SizeChanged;
            mTreeView.Nodes.Clear();
        }


        /// <summary>
        /// Same as the resource-file constructor without an icon path, with the Place button shown
        /// or hidden as requested.
        /// </summary>
        public LibraryManagerUC(string pResourceFileName, bool pIsPlaceButtonVisible)
            : this(pResourceFileName, "")
        {
            ShowHidePlaceButton(pIsPlaceButtonVisible);
        }

        public LibraryManagerUC(string pResourceFileName, string pIconPath, bool pIsPlaceButtonVisible)
            : this(pResourceFileName, pIconPath)
        {
            ShowHidePlaceButton(pIsPlaceButtonVisible);
        }

        public LibraryManagerUC(Type pIdentifierEnumType, bool pIsPlaceButtonVisible)
            : this(pIdentifierEnumType)
        {
            ShowHidePlaceButton(pIsPlaceButtonVisible);
        }

        public LibraryManagerUC(string pResourceFileName, Type pIdentifierEnumType, bool pIsPlaceButtonVisible)
            : this(pResourceFileName, pIdentifierEnumType)
        {
            ShowHidePlaceButton(pIsPlaceButtonVisible);
        }

        /// <summary>
        /// Constructor for content added at run time, with icons resolved through pLibrary; the
        /// default style is registered so style lookups find an entry.
        /// </summary>
        public LibraryManagerUC(XmlLibrary pLibrary)
        {
            InitializeComponent();
            SortEnabled = false;
            mLibrary = pLibrary;
            CreateCustomListView();
            ShowHidePlaceButton(false);
            cbView.DropDownStyle = ComboBoxStyle.DropDownList;
            cbView.SelectedIndexChanged += cbView_SelectedIndexChanged;
            SizeChanged += LibraryManagerUC_SizeChanged;
            AddLibraryStyle(LibraryStyle.CreateDefault());
            mTreeView.Nodes.Clear();
        }

        /// <summary>
        /// For the resource-file constructors this must be called before any content appears,
        /// because Read runs only here; localization and language are stored first so the built
        /// items use the translated texts.
        /// </summary>
        public void Init(Dictionary<string, Dictionary<string, string>> localization = null, string language = null)
        {
            mLocalization = localization;
            mCurrentLanguage = language;
            if (!string.IsNullOrEmpty(mResourceFileName))
            {
                Read();
            }
        }

        #endregion

        #region Create

        /// <summary>
        /// Returns false and stores a message when opening fails; an XmlException gets a fixed
        /// message and other errors keep the exception's own message.
        /// </summary>
        private bool CreateLibraryReader()
        {
            try
            {
                mLibraryReader = new XmlReader(mResourceFileName);
            }
            catch (FileNotFoundException e)
            {
                mErrorMessage = e.Message;
                return false;
            }
            catch (XmlException)
            {
                mErrorMessage = "Libraries.xml: invalid format";
                return false;
            }
            catch (Exception e)
            {
                mErrorMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// OperationMode and SelectionMode forward to mCustomListView, so they can only be set
        /// after it has been assigned here.
        /// </summary>
        private void CreateCustomListView()
        {
            mCustomListView = new CustomListViewUC();
            mIsViewLocked = false;
            mCustomListView.IsViewTypeVisible = true;
            mCustomListView.TooltipInitialDelay = 500;
            OperationMode = OperationModes.Normal;
            SelectionMode = SelectionModes.SingleSelection;

            mCustomListView.SelectedIndexChanged += ListView_SelectedIndexChanged;
            mCustomListView.MouseDoubleClick += ListView_MouseDoubleClick;
            mCustomListView.MouseClick += ListView_MouseClick;

            BottomPanel.Controls.Add(mCustomListView);
        }
        #endregion

        /// <summary>
        /// The order matters: libraries and styles are read first, resources then attach elements
        /// to those libraries, the tree is built from the libraries, items from their elements, and
        /// the mapping needs both tree nodes and items.
        /// </summary>
        private void Read()
        {
            ReadLibraries();
            ReadResources();

            FillTreeViewWithLibraries();

            CreateListViewItemsFromLibraryElements();
            MapTreeNodeToContent(true);
            tsbDelete.Visible = false;
        }

        #region Read

        /// <summary>
        /// Groups must be converted by CreateLibraryGroups before ReadLibraries, which is given
        /// mLibraryGroups. Any exception sets a fixed message and skips CheckLibraryStyles.
        /// </summary>
        private void ReadLibraries()
        {
            try
            {
                mLibraryReader.ReadHeader(ref mLibraryHeader);
                mLibraryReader.ReadLibraryStyles(ref mLibraryStyles);
                mLibraryReader.ReadLibraryGroups("Library_Definitions/LibraryGroups", ref mLibraryGroupsFromXml);
                CreateLibraryGroups();
                mLibraryReader.ReadLibraries(ref mLibrariesWithElementIDs, mLibraryGroups);
            }
            catch
            {
                mErrorMessage = "Libraries.xml: invalid format";
                return;
            }
            CheckLibraryStyles();
        }

        /// <summary>
        /// mLibraryGroups is only added to, so a second call with the same keys would make
        /// Hashtable.Add throw ArgumentException.
        /// </summary>
        private void CreateLibraryGroups()
        {
            foreach (string key in mLibraryGroupsFromXml.Keys)
            {
                var category = new LibraryCategory(key,mLibraryGroupsFromXml[key] as string);
                mLibraryGroups.Add(key, category);
            }
        }

        /// <summary>
        /// A library naming a style that was not read is switched to LibraryStyle.DefaultId, and a
        /// message is written to the console.
        /// </summary>
        private void CheckLibraryStyles()
        {
            foreach (Library library in mLibrariesWithElementIDs.Keys)
            {
                if (!mLibraryStyles.ContainsKey(library.StyleID))
                {
                    Console.Out.WriteLine("Style specified at library:'" + library.DisplayName + "' doesn't exist. Reverting to default style.");
                    library.StyleID = LibraryStyle.DefaultId;
                }
            }
        }

        /// <summary>
        /// Each resource file is read once even when several libraries name it: two libraries with
        /// the same Resources value load its elements once into the shared mLibraryElements.
        /// Missing files are skipped silently. A header mismatch returns at once, so later files
        /// are not read and no elements are attached.
        /// </summary>
        private void ReadResources()
        {
            var resourceFileReadCheck = new List<string>();

            try
            {
                foreach (Library library in mLibrariesWithElementIDs.Keys)
                {
                    string resourceFile = Path.Combine(mResourcesPath, library.Resources);

                    // check if file is not already read by other libraries
                    if (File.Exists(resourceFile) && !resourceFileReadCheck.Contains(resourceFile))
                    {
                        resourceFileReadCheck.Add(resourceFile);
                        var resourceFileReader = new XmlReader(resourceFile);
                        var resourceHeader = new Dictionary<string, string>();
                        resourceFileReader.ReadHeader(ref resourceHeader);

                        if (!CheckHeaderConsistency(resourceHeader, library.Resources))
                            return;

                        resourceFileReader.ReadResourcesXml(ref mLibraryElements);
                    }
                }
            }
            catch (FileNotFoundException e)
            {
                mErrorMessage = e.Message;
                return;
            }
            catch (XmlException)
            {
                // The last entry of resourceFileReadCheck is the file that was being parsed when
                // the exception was raised.
                mErrorMessage = string.Format("{0}: invalid format", resourceFileReadCheck[resourceFileReadCheck.Count - 1]);
                return;
            }
            catch (Exception e)
            {
                mErrorMessage = e.Message;
                return;
            }
            // A null table means ReadResourcesXml produced nothing usable; the message then names
            // the last file read.
            if (mLibraryElements != null)
            {
                AddElementsToLibraries();
            }
            else
            {
                mErrorMessage = string.Format("{0}: invalid format", resourceFileReadCheck[resourceFileReadCheck.Count - 1]);
            }
        }

        /// <summary>
        /// The indexers throw KeyNotFoundException when either header lacks one of the five keys;
        /// ReadResources catches that and stores its message.
        /// </summary>
        private bool CheckHeaderConsistency(Dictionary<string, string> pResourceHeader, string pFileName)
        {
            bool headerEqual =
                mLibraryHeader["RenviRen_Version"] == pResourceHeader["RenviRen_Version"] &&
                mLibraryHeader["Application_Version"] == pResourceHeader["Application_Version"] &&
                mLibraryHeader["Content_Version"] == pResourceHeader["Content_Version"] &&
                mLibraryHeader["Manufacturer_Info"] == pResourceHeader["Manufacturer_Info"] &&
                mLibraryHeader["Application_Info"] == pResourceHeader["Application_Info"];

            if (!headerEqual)
            {
                mErrorMessage = string.Format("Header does not match: {0}!", pFileName);
            }

            return headerEqual;
        }

        /// <summary>
        /// IDs without a read element are skipped. A library with a FrameSeries keeps only profiles
        /// of that series: with FrameSeries "A" and IDs p1 (series A) and p2 (series B), only p1 is
        /// added.
        /// </summary>
        private void AddElementsToLibraries()
        {
            foreach (Library library in mLibrariesWithElementIDs.Keys)
            {
                foreach (string elementId in (List<string>)mLibrariesWithElementIDs[library])
                {
                    if (mLibraryElements.ContainsKey(elementId))
                    {
                        if (!string.IsNullOrEmpty(library.FrameSeries))
                        {
                            var profile = mLibraryElements[elementId] as Profile;
                            if (profile.Series.Equals(library.FrameSeries))
                                library.AddElement(profile);
                        }
                        else
                        {
                            library.AddElement(mLibraryElements[elementId] as ILibraryElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like ReadResources for custom libraries only, reading from the custom template
        /// folder and without a header check. Every element read is added to the library, while
        /// mLibraryElements keeps the first element stored under an ID.
        /// </summary>
        private void ReadCustom2DTemplateResources()
        {
            var resourceFileReadCheck = new List<string>();

            try
            {
                foreach (Library library in mLibrariesWithElementIDs.Keys)
                {
                    if (library.IsCustom)
                    {
                        string resourceFile = Path.Combine(mCustom2DTemplatePath, library.Resources);

                        // check if file is not already read by other libraries
                        if (File.Exists(resourceFile) && !resourceFileReadCheck.Contains(resourceFile))
                        {
                            resourceFileReadCheck.Add(resourceFile);

                            var tmpLibraryElements = new Hashtable();
                            var resourceFileReader = new XmlReader(resourceFile);
                            resourceFileReader.ReadResourcesXml(ref tmpLibraryElements);

                            foreach (string id in tmpLibraryElements.Keys)
                            {

                                library.AddElement(tmpLibraryElements[id] as ILibraryElement);
                                if (!mLibraryElements.ContainsKey(id))
                                {
                                    mLibraryElements.Add(id, tmpLibraryElements[id]);
                                }
                            }
                            tmpLibraryElements.Clear();
                        }
                    }
                }
            }
            catch (FileNotFoundException e)
            {
                mErrorMessage = e.Message;
                return;
            }
            catch (XmlException)
            {
                mErrorMessage = string.Format("{0}: invalid format", resourceFileReadCheck[resourceFileReadCheck.Count - 1]);
                return;
            }
            catch (Exception e)
            {
                mErrorMessage = e.Message;
                return;
            }
            if (mLibraryElements == null)
            {
                mErrorMessage = string.Format("{0}: invalid format", resourceFileReadCheck[resourceFileReadCheck.Count - 1]);
            }
        }
        #endregion

        /// <summary>
        /// Returns DefaultStyle when no styles are registered or no library is given, and null when
        /// styles exist but none has the library's StyleID.
        /// </summary>
        private LibraryStyle GetLibraryStyle(Library pLibrary)
        {
            if (mLibraryStyles.Count > 0 && pLibrary != null)
            {
                if (mLibraryStyles.ContainsKey(pLibrary.StyleID))
                {
                    return mLibraryStyles[pLibrary.StyleID] as LibraryStyle;
                }
                else
                {
                    return null;
                }
            }
            return DefaultStyle;
        }

        /// <summary>
        /// Returns the style stored under key "1". It is DefaultStyle when none is registered or no
        /// styles exist.
        /// </summary>
        private LibraryStyle GetDefaultLibraryStyle()
        {
            if (mLibraryStyles.Count > 0)
            {
                if (mLibraryStyles.ContainsKey("1"))
                {
                    return mLibraryStyles["1"] as LibraryStyle ?? DefaultStyle;
                }
                else
                {
                    return DefaultStyle;
                }
            }
            return DefaultStyle;
        }

        /// <summary>
        /// Adds the four view names as plain strings and selects the first one.
        /// </summary>
        private void FillViewCombo()
        {
            cbView.Items.Add(CultureData.LM_ViewLargeIcon);
            cbView.Items.Add(CultureData.LM_ViewDetails);
            cbView.Items.Add(CultureData.LM_ViewList);
            cbView.Items.Add(CultureData.LM_ViewTile);
            cbView.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the view combo from the style's views. Unless the view is locked, the style's
        /// default view is selected, or the first one if there is no match. When the view is
        /// locked, the locked view is selected if it is among the style's views, else no item.
        /// </summary>
        private void FillViewCombo(LibraryStyle pLibraryStyle)
        {
            if (pLibraryStyle != null)
            {
                // Localized names replace the style's display names for the four standard views.
                var viewLocalization = CreateViewLocalization();
                cbView.Items.Clear();
                int i = 0;
                foreach (LibraryStyle.LibraryStyleView view in pLibraryStyle.Views.Values)
                {
                    var viewItem = new ComboBoxViewItem(viewLocalization.ContainsKey(view.Type) ? viewLocalization[view.Type] : view.DisplayName, view.Type);
                    cbView.Items.Add(viewItem);
                    if (!mIsViewLocked)
                    {
                        if (view.Type.ToString() == pLibraryStyle.DefaultView)
                        {
                            // When several views match the default view, the last match stays
                            // selected.
                            cbView.SelectedIndex = i;
                        }
                    }
                    i++;
                }
                if (mIsViewLocked)
                {
                    for (int j = 0; j < cbView.Items.Count; j++)
                    {
                        if (((View)(cbView.Items[j] as ComboBoxViewItem).Tag) == mLockedView)
                        {
                            cbView.SelectedIndex = j;
                            return;
                        }
                    }
                    return;
                }
                // Falls back to the first entry when no view matched the style's default.
                if (cbView.Items.Count > 0 && cbView.SelectedIndex == -1)
                {
                    cbView.SelectedIndex = 0;
                }
            }
        }

        private Dictionary<View, string> CreateViewLocalization()
        {
            return new Dictionary<View, string>()
            {
				{ View.LargeIcon, CultureData.LM_ViewLargeIcon },
				{ View.Details, CultureData.LM_ViewDetails },
				{ View.List, CultureData.LM_ViewList },
				{ View.Tile, CultureData.LM_ViewTile }
            };
        }

        #region UI Content Management

        #region TreeView
        /// <summary>
        /// Builds a flat list with one node per library, showing its display name under its ID as
        /// key. Throws when a library's category ID is not among the groups read from the XML.
        /// </summary>
        private void FillTreeViewWithLibraries()
        {
            mTreeView.Nodes.Clear();

            IEnumerable<string> prefilledIDs = mLibraryGroups.Keys.Cast<string>();
            foreach (Library library in mLibrariesWithElementIDs.Keys)
            {
                string ID = prefilledIDs.FirstOrDefault(e => e == library.Category.ID);
                if (ID == null)
                {
                    throw new Exception(string.Format("Category doesn't exist: {0}", library.Category.ID));
                }
                
                var libraryNode = new TreeNodeEx(library.DisplayName, library.ID);
                mTreeView.Nodes.Add(libraryNode);
            }

            SetTreeNodesIcons(mTreeView.Nodes);
        }

        /// <summary>
        /// Adds nodes without clearing the tree. A library without elements gets a node but no
        /// entry in mLibrariesWithElementIDs, so SelectedLibrary cannot find it and no list items
        /// are built for it.
        /// </summary>
        private void FillTreeViewWithLibraries(IEnumerable<Library> pLibraries)
        {
            List<string> ids = new List<string>();

            foreach (Library library in pLibraries)
            {

                ids.Clear();

                foreach (ILibraryElement element in library.Elements)
                {
                    ids.Add(element.ID);
                }
                if (ids.Count > 0)
                {
                    mLibrariesWithElementIDs.Add(library, ids);
                }

                var libraryNode = new TreeNodeEx(library.DisplayName, library.ID);
                mTreeView.Nodes.Add(libraryNode);
            }

            SetTreeNodesIcons(mTreeView.Nodes);
        }
        #endregion

        #region ListView
        /// <summary>
        /// Rebuilds all items from the known libraries, keyed by library ID. The image list is
        /// cleared with the items, so image indices start again at zero in step with the new items.
        /// Libraries with no elements get no entry, and a Graphics object is created only when a
        /// library has elements.
        /// </summary>
        private void CreateListViewItemsFromLibraryElements()
        {
            Graphics graphics = null;
            mListViewContent.Clear();
            mListViewImageList.Images.Clear();

            foreach (Library library in mLibrariesWithElementIDs.Keys)
            {
                if (library.ElementCount != 0)
                {
                    if (graphics == null)
                    {
                        graphics = CreateGraphics();
                    }

                    IEnumerable<ListViewItem> items = new List<ListViewItem>();
                    var values = library.Elements;
                    var style = GetLibraryStyle(library);

                    items = CreateListViewItems(library, values, style, graphics);

                    if (mListViewContent.ContainsKey(library.ID))
                    {
                        mListViewContent.Remove(library.ID);
                    }
                    mListViewContent.Add(library.ID, items);
                }
            }
            mCustomListView.ThumbnailImageList = mListViewImageList;
        }

        /// <summary>
        /// Items for dynamically added libraries, keyed by the given name and always styled with
        /// GetDefaultLibraryStyle. With clear false the image list and existing items stay, and new
        /// items are appended to the existing list for the same name.
        /// </summary>
        private void CreateListViewItemsFromLibraryElements(Dictionary<string, List<ILibraryElement>> pLibraries, bool clear = true)
        {
            if (clear)
            {
                mListViewImageList.Images.Clear();
                mListViewContent.Clear();
            }

            using (Graphics g = this.CreateGraphics())
            {
                foreach (string name in pLibraries.Keys)
                {
                    LibraryStyle style = GetDefaultLibraryStyle();
                    var items = new List<ListViewItem>() as IEnumerable<ListViewItem>;
                    // Null when no known library has this display name; CreateListViewItems then
                    // uses the regular icon folder.
                    var library = GetLibraryByDisplayName(name);

                    items = CreateListViewItems(library, pLibraries[name], style, g);

                    if (!mListViewContent.ContainsKey(name))
                        mListViewContent.Add(name, items);
                    else
                    {
                        var list = mListViewContent[name] as List<ListViewItem>;
                        if (list != null)
                            list.AddRange(items);
                    }
                }
                mCustomListView.ThumbnailImageList = mListViewImageList;
            }
        }

        /// <summary>
        /// Builds items for custom libraries, keyed by display name, and replaces any earlier entry
        /// for that name. Images are added under the icon name as key, and each item takes the
        /// index of the image just added (Count - 1).
        /// </summary>
        private void CreateListViewItemsForCustomLibraryElements()
        {
            Graphics g = null;

            foreach (Library library in mLibrariesWithElementIDs.Keys)
            {
                if (library.ElementCount != 0 && library.IsCustom)
                {
                    if (g == null)
                    {
                        g = CreateGraphics();
                    }
                    var items = new List<ListViewItem>();
                    IEnumerable values = library.Elements;
                    LibraryStyle style = GetLibraryStyle(library);
                    var dir = new DirectoryInfo(mCustom2DTemplatePath);
                    foreach (ILibraryElement value in values)
                    {
                        Image image;
                        if (mLibrary != null)
                        {
                            var imageReference = mLibrary.GetManaged<ImageReference>((value.Icon));
                            if (imageReference != null)
                            {
                                image = imageReference.Image;
                            }
                            else
                            {
                                image = new Bitmap(CultureData.ImageNotFound);
                            }
                        }
                        else
                        {
                            // Searches the custom template folder and all its subfolders for the
                            // icon file name; the first hit is used.
                            var fileInfo = dir.GetFiles(value.Icon, SearchOption.AllDirectories).FirstOrDefault();
                            image = fileInfo != null ? new Bitmap(fileInfo.FullName) : new Bitmap(CultureData.ImageNotFound);
                        }
                        mListViewImageList.Images.Add(value.Icon, image);
                        var item = new ListViewItem(value.DisplayName, mListViewImageList.Images.Count - 1)
                        {
                            Name = value.ID,
                            Tag = value,
                            ToolTipText = value.DisplayName
                        };
                        items.Add(item);
                        CheckAllowedTextLength(value.DisplayName, style, g, ref item);
                    }

                    if (mListViewContent.ContainsKey(library.DisplayName))
                    {
                        mListViewContent.Remove(library.DisplayName);
                    }

                    mListViewContent.Add(library.DisplayName, items);
                }
            }
            mCustomListView.ThumbnailImageList = mListViewImageList;
        }

        /// <summary>
        /// Builds one list item per element and appends its image to mListViewImageList. The item's
        /// image index is read before Images.Add, so it equals the position the image is about to
        /// take. An element skipped by the continue below adds neither an item nor an image, which
        /// keeps indices aligned. Icon lookup order: the file at the combined path, then the
        /// managed image when an XmlLibrary was given, otherwise a recursive search for the icon
        /// name below the folder of that path, and finally the not-found image.
        /// </summary>
        private IEnumerable<ListViewItem> CreateListViewItems(Library library, IEnumerable<ILibraryElement> elements,
                                                              LibraryStyle style, Graphics g)
        {
            List<ListViewItem> items = new List<ListViewItem>();

            foreach (ILibraryElement element in elements)
            {
                string path = string.Empty;
                if (library != null && library.IsCustom)
                {
                    path = mCustom2DTemplatePath;
                }
                else
                {
                    // With mResourcesPath "Data" and no icon path, icon "doors/a.png" resolves to
                    // "Data/Icons/doors/a.png", and the search folder becomes "Data/Icons/doors".
                    path = string.IsNullOrEmpty(this.mIconPath) ?
                        Path.Combine(mResourcesPath, "Icons") :
                        this.mIconPath;
                }

                path = Path.Combine(path, element.Icon);

                DirectoryInfo dir;

                try
                {
                    // GetDirectoryName throws for a path with invalid characters; the element is
                    // then reported and skipped.
                    dir = new DirectoryInfo(Path.GetDirectoryName(path));
                }
                catch
                {
                    MessageBox.Show(string.Format("Invalid format for image name: <{0}>", element.Icon),
                         CultureData.LM_Warning);
                    continue;
                }

                Image image = null;

                if (File.Exists(path))
                {
                    image = new Bitmap(path);
                }
                else if (mLibrary != null)
                {
                    var imageReference = mLibrary.GetManaged<ImageReference>((element.Icon));
                    if (imageReference != null)
                    {
                        image = imageReference.Image;
                    }
                    else
                    {
                        image = new Bitmap(CultureData.ImageNotFound);
                    }
                }
                else
                {
                    var fileInfo = dir.GetFiles(element.Icon, SearchOption.AllDirectories).FirstOrDefault();
                    image = fileInfo != null ? new Bitmap(fileInfo.FullName) : new Bitmap(CultureData.ImageNotFound);
                }
                var text = GetLocalizedText(element);
                ListViewItem item = new ListViewItem(text, mListViewImageList.Images.Count)
                {
                    Name = element.ID,
                    Tag = element,
                    ToolTipText = text
                };
                CheckAllowedTextLength(text, style, g, ref item);
                mListViewImageList.Images.Add(image);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Looks up the display name first, then the ID, and otherwise keeps the display name: a
        /// table holding only the ID "E1" maps element E1 to that ID's text.
        /// </summary>
        private string GetLocalizedText(ILibraryElement element)
        {
            if (Localization == null)
                return element.DisplayName;

            string text;
            if (!Localization.TryGetValue(element.DisplayName, out text) && !Localization.TryGetValue(element.ID, out text))
                return element.DisplayName;

            return text;
        }

        /// <summary>
        /// Only top-level leaves are mapped, keyed by the node's Tag when items exist under it,
        /// otherwise by the node's name. With clear false, existing entries stay and keys already
        /// mapped are not replaced; nodes with children are walked by LoopThroughTreeNode.
        /// </summary>
        private void MapTreeNodeToContent(bool clear)
        {
            int index = 0;
            if (clear)
            {
                mMapNodeListViewItem.Clear();
            }
            foreach (TreeNode treeNode in mTreeView.Nodes)
            {
                if (IsTreeNodeALeaf(treeNode))
                {
                    if (!mMapNodeListViewItem.ContainsKey(treeNode.Tag))
                    {
                        if (mListViewContent.ContainsKey(treeNode.Tag))
                        {
                            mMapNodeListViewItem.Add(treeNode.Tag, mListViewContent[treeNode.Tag] as List<ListViewItem>);
                        }
                        else if (mListViewContent.ContainsKey(treeNode.Name) &&
                            !mMapNodeListViewItem.ContainsKey(treeNode.Name))
                        {
                            mMapNodeListViewItem.Add(treeNode.Name, mListViewContent[treeNode.Name] as List<ListViewItem>);
                        }
                    }
                }
                else
                {
                    LoopThroughTreeNode(treeNode, ref index);
                }
            }
        }

        /// <summary>
        /// Maps nested leaves by their Tag; Hashtable.Add throws when a key is already present.
        /// </summary>
        private void LoopThroughTreeNode(TreeNode pNode, ref int pIndex)
        {
            foreach (TreeNode treeNode in pNode.Nodes)
            {
                if (IsTreeNodeALeaf(treeNode))
                {
                    mMapNodeListViewItem.Add(treeNode.Tag, mListViewContent[treeNode.Tag] as List<ListViewItem>);
                }
                else
                {
                    LoopThroughTreeNode(treeNode, ref pIndex);
                }
            }
        }

        /// <summary>
        /// A null node counts as a leaf.
        /// </summary>
        private bool IsTreeNodeALeaf(TreeNode pNode)
        {
            if (pNode != null)
            {
                if (pNode.Nodes.Count == 0)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
        #endregion
        #endregion
        
        #region Settings
        /// <summary>
        /// Needs a selected tree node; the node text, the list selection index and the per-node
        /// selection list are persisted.
        /// </summary>
        private void SaveSettings()
        {
            Settings.Default.SelectedTreeNodeText = mTreeView.SelectedNode.Text;
            Settings.Default.SelectedListViewItemIndex = mCustomListView.GetSelectedItemIndex();
            Settings.Default.Save();
            mSelectionSaver.SelectionList = mSelectionList;
            mSelectionSaver.Save();
        }

        private void RestoreSavedSettings()
        {
        }

        /// <summary>
        /// Depth-first search by node text; isNodeFound is shared through the recursion so the
        /// search stops after the first match.
        /// </summary>
        private void RestoreSavedTreeViewSettings(TreeNodeCollection pNodes, ref bool isNodeFound)
        {
            foreach (TreeNode node in pNodes)
            {
                if (isNodeFound)
                {
                    return;
                }

                if (node.Text == Settings.Default.SelectedTreeNodeText)
                {
                    SetSelectedNode(node);
                    isNodeFound = true;
                }
                else if (node.Nodes.Count > 0)
                {
                    RestoreSavedTreeViewSettings(node.Nodes, ref isNodeFound);
                }
            }
        }

        /// <summary>
        /// Applies the selected library's style to the view that is currently chosen. A library
        /// that is not found for the selected node uses the style under key "1", or the default
        /// style when there is none. If the style has no
        /// entry for the current view, nothing changes.
        /// </summary>
        private void SetListViewDisplayByLibraryStyle()
        {
            Library library = SelectedLibrary;
            LibraryStyle style = (library != null) ? GetLibraryStyle(library) : GetDefaultLibraryStyle();
            // The style's entry for the current view supplies icon size and spacing; the list view
            // must already have a view assigned.
            var libraryStyleView = style.Views[mCustomListView.View] as LibraryStyle.LibraryStyleView;
            if (libraryStyleView == null)
                return;

            var imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;

            switch (mCustomListView.View)
            {
                case View.LargeIcon:
                    imageList.ImageSize = new Size(libraryStyleView.IconSize[0], libraryStyleView.IconSize[1]);
                    // With IconSize 64 x 64 and Spacing 10, the spacing becomes 64 * 1.5 + 10 =
                    // 106 in each direction.
                    int widht = Convert.ToInt32(libraryStyleView.IconSize[0] * 1.5) + libraryStyleView.Spacing;
                    int height = Convert.ToInt32(libraryStyleView.IconSize[1] * 1.5) + libraryStyleView.Spacing;
                    mCustomListView.Spacing = new Size(widht, height);
                    break;
                case View.Tile:
                    imageList.ImageSize = new Size(libraryStyleView.IconSize[0], libraryStyleView.IconSize[1]);
                    int widht2 = Convert.ToInt32(libraryStyleView.IconSize[0] * 1.5) + libraryStyleView.Spacing;
                    int height2 = Convert.ToInt32(libraryStyleView.IconSize[1] * 1.5) + libraryStyleView.Spacing;
                    mCustomListView.TileSize = new Size(widht2, height2);
                    break;
                case View.List:
                    // List and Details views only enlarge the image cell: 64 x 64 with Spacing 10
                    // gives 74 x 74.
                    imageList.ImageSize = new Size(libraryStyleView.IconSize[0] + libraryStyleView.Spacing, libraryStyleView.IconSize[1] + libraryStyleView.Spacing);
                    break;
                case View.Details:
                    imageList.ImageSize = new Size(libraryStyleView.IconSize[0] + libraryStyleView.Spacing, libraryStyleView.IconSize[1] + libraryStyleView.Spacing);
                    break;
            }
            var index = 0;
            // Copies images in order with their keys, so each item's ImageIndex still points to
            // the same picture in the new list.
            foreach (Image image in mListViewImageList.Images)
            {
                imageList.Images.Add(mListViewImageList.Images.Keys[index++], image);
            }
            mCustomListView.ThumbnailImageList = imageList;
            mCustomListView.SetViewParameters(libraryStyleView.Spacing,
                Convert.ToInt32(style.BorderWidth),
                style.BorderColor,
                style.BorderSelectionColor,
                style.BackgroundColor,
                style.SelectionBackgroundColor
            );

            //hack to initialize new sizes
            var size = mCustomListView.Size;
            mCustomListView.Size = new Size();
            mCustomListView.Size = size;
        }

        /// <summary>
        /// Expanded nodes and leaves use image 1 and other nodes image 0; a leaf's selected image
        /// is 1 only when it is selected at this moment. Child collections are handled recursively.
        /// </summary>
        private void SetTreeNodesIcons(TreeNodeCollection pNodes)
        {
            foreach (TreeNode node in pNodes)
            {
                if (node.IsExpanded || IsTreeNodeALeaf(node))
                {
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = node.IsSelected ? 1 : 0;
                }
                else
                {
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                }
                if (node.Nodes.Count > 0)
                {
                    SetTreeNodesIcons(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Same rule as SetTreeNodesIcons for one node, with the selected image always equal to the
        /// normal image.
        /// </summary>
        private void SetTreeNodeIcon(System.Windows.Forms.TreeNode pNode)
        {
            if (pNode.IsExpanded || IsTreeNodeALeaf(pNode))
            {
                pNode.ImageIndex = 1;
                pNode.SelectedImageIndex = 1;
            }
            else
            {
                pNode.ImageIndex = 0;
                pNode.SelectedImageIndex = 0;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Items are looked up by node text first and then by node key. The style is applied before
        /// the items are added so image list and sizes are in place; FillViewCombo then selects a
        /// view, which raises cbView_SelectedIndexChanged and applies the style again for that
        /// view. Every path ends by raising TreeViewSelectionChanged with the node key.
        /// </summary>
        private void mTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetTreeNodeIcon(e.Node);

            mCustomListView.BeginUpdate();

            List<ListViewItem> items = null;

            if (mMapNodeListViewItem.ContainsKey(e.Node.Text))
            {
                items = mMapNodeListViewItem[e.Node.Text] as List<ListViewItem>;
            }
            else if (mMapNodeListViewItem.ContainsKey(e.Node.Name))
            {
                items = mMapNodeListViewItem[e.Node.Name] as List<ListViewItem>;
            }

            if (items != null)
            {
                Library library = SelectedLibrary;
                if (library != null || items != null)
                {
                    if (library != null)
                    {
                        // Only changed when a library matches the node, so it keeps its
                        // previous state for dynamically added libraries.
                        tsbDelete.Visible = library.IsCustom;
                    }

                    mCustomListView.ClearItems();
                    if (items != null && items.Count > 0)
                    {
                        SetListViewDisplayByLibraryStyle();
                        mCustomListView.AddItems(items);
                        // For a node without a matching library GetLibraryStyle returns
                        // DefaultStyle, so dynamic libraries get the default style's views.
                        FillViewCombo(GetLibraryStyle(library));
                        // Stays disabled until ListView_SelectedIndexChanged sees a selected
                        // element.
                        btnPlace.Enabled = false;
                    }
                    else
                    {
                        mCustomListView.ClearItems();
                        cbView.Items.Clear();
                    }
                }
                else
                {
                    mCustomListView.ClearItems();
                    cbView.Items.Clear();
                }
            }
            else
            {
                mCustomListView.ClearItems();
                cbView.Items.Clear();
            }
            mCustomListView.EndUpdate();

            if (TreeViewSelectionChanged != null)
            {
                TreeViewSelectionChanged(SelectedLibraryName);
            }
        }

        private void mTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            SetTreeNodeIcon(e.Node);
        }

        private void mTreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            SetTreeNodeIcon(e.Node);
        }

        /// <summary>
        /// Blocks selection of disabled TreeNodeEx nodes; nodes of another type are always
        /// selectable.
        /// </summary>
        private void mTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = !IsNodeEnabled(e.Node as TreeNodeEx);
        }

        /// <summary>
        /// Marks the tree as the last clicked area, so the delete button targets the whole library.
        /// </summary>
        private void mTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ChangeLastSelectedItem(true);
        }

        /// <summary>
        /// SelectionChanged is raised only when an element is selected; clearing the selection only
        /// disables the Place button.
        /// </summary>
        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mCustomListView.SelectedElement != null)
            {
                btnPlace.Enabled = true;
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, e);
                }
            }
            else
                btnPlace.Enabled = false;
        }

        /// <summary>
        /// Keeps one entry per node text, replacing the previous index.
        /// </summary>
        private void ListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            mSelectionList.RemoveSelection(mTreeView.SelectedNode.Text);
            mSelectionList.AddSelection(mTreeView.SelectedNode.Text, e.ItemIndex);
        }

        /// <summary>
        /// The event arguments carry the selected library as owner, which is null for dynamically
        /// added libraries.
        /// </summary>
        private void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ItemDoubleClick != null)
            {
                ItemDoubleClick(sender, new ListViewItemEventArgs(e, SelectedLibrary));
            }
        }

        /// <summary>
        /// Marks the list as the last clicked area, so the delete button targets the selected
        /// element.
        /// </summary>
        private void ListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (ItemClick != null)
            {
                ItemClick(sender, new ListViewItemEventArgs(e, SelectedLibrary));
            }

            ChangeLastSelectedItem(false);
        }

        /// <summary>
        /// Centres the Place button: a 307 x 24 panel with a 75 x 24 button gives x = 116 and y =
        /// 0.
        /// </summary>
        private void LibraryManagerUC_SizeChanged(object sender, EventArgs e)
        {
            int x = (panel2.Width - btnPlace.Width) / 2;
            int y = (panel2.Height - btnPlace.Height) / 2;
            btnPlace.Location = new Point(x, y);
        }
        #endregion Events

        /// <summary>
        /// Wraps a single group ID in an array for SetActiveLibraryGroups.
        /// </summary>
        public void SetActiveLibraryGroup(String groupId, string pSelectedLibraryId = null)
        {
            SetActiveLibraryGroups(new string[] { groupId }, pSelectedLibraryId);
        }

        #region Add / Set Content
        /// <summary>
        /// Shows the XML libraries of the given groups, custom ones excluded. Without XML groups
        /// but with a selected ID, names are parsed as enum values ignoring case and the enum
        /// overload runs; Enum.Parse throws on an unknown name. Any unknown group aborts with a
        /// console message and no change; an empty list clears tree and list and returns.
        /// </summary>
        public void SetActiveLibraryGroups(IList<string> pLibraryGroups, string pSelectedLibraryId = null)
        {
            if (mLibraryGroups.Count == 0 && !string.IsNullOrEmpty(pSelectedLibraryId))
            {
                var categories = new List<Enum>();
                foreach (var item in pLibraryGroups)
                {
                    categories.Add((Enum)Enum.Parse(mIdentifierEnumType, item, true));
                }
                this.SetActiveLibraryGroups(categories, (Enum)Enum.Parse(mIdentifierEnumType, pSelectedLibraryId, true));
                return;
            }

            bool groupsExist = true;
            foreach (string group in pLibraryGroups)
            {
                if (!mLibraryGroups.ContainsKey(group))
                {
                    groupsExist = false;
                    break;
                }
            }

            if (!groupsExist)
            {
                Console.Out.WriteLine("Invalid active library category list!");
                return;
            }

            mActiveLibraryCategories.Clear();
            mTreeView.Nodes.Clear();
            mCustomListView.ClearItems();

            if (pLibraryGroups.Count == 0)
            {
                return;
            }
            
            CreateListViewItemsFromLibraryElements();

            var category = new ArrayList();
            category.AddRange(mLibraryGroups.Keys);
            category.Sort();
            TreeNode selectedNode = null;

            foreach (String activeCategory in pLibraryGroups)
            {
                if (!category.Contains(activeCategory))
                    continue;
                    
                mActiveLibraryCategories.Add(activeCategory);

                foreach (Library library in mLibrariesWithElementIDs.Keys)
                {
                    if (!library.IsCustom)
                    {
                        if (library.Category.ID.Equals(activeCategory))
                        {
                            TreeNode node = AddNodeToTreeView(library.DisplayName, library.ID);
                            // Matching on category ID as well means that passing a group ID
                            // selects that group's last library, since later matches overwrite
                            // earlier ones.
                            if (library.ID.Equals(pSelectedLibraryId) || library.Category.ID.Equals(pSelectedLibraryId))
                            {
                                selectedNode = node;
                            }
                        }
                    }
                }
            }
            MapTreeNodeToContent(true);
            // Assigning null clears the selection; the first node is chosen only when no selected
            // ID was passed, so an ID that matches nothing leaves no node selected.
            SetSelectedNode(selectedNode);

            if (String.IsNullOrEmpty(pSelectedLibraryId) && mTreeView.Nodes.Count > 0)
            {
                this.SetSelectedNode(mTreeView.Nodes[0]);
            }
            ShowTreeView();
        }

        /// <summary>
        /// Groups are set up first; the custom templates are then merged in as extra nodes and
        /// mapped without clearing the existing mapping.
        /// </summary>
        public void SetActiveLibraryGroupsWithCustomTemplates(IList<string> pLibraryGroups, string pCustomTemplateDirectory, string pSelectedLibraryId = null)
        {
            SetActiveLibraryGroups(pLibraryGroups, pSelectedLibraryId);

            mCustom2DTemplatePath = pCustomTemplateDirectory;
            LoadCustom2DTemplates();
            ShowTreeView();
        }

        /// <summary>
        /// Shows the libraries registered per enum group; groups that were not registered are
        /// skipped. A node is selected when its group equals pSelectedLibrary, so the last library
        /// of that group ends up selected.
        /// </summary>
        public void SetActiveLibraryGroups(IList<Enum> pLibraryGroups, Enum pSelectedLibrary = null)
        {
            foreach (var group in pLibraryGroups)
            {
            }

            if (mTreeView.Nodes.Count > 0)
            {
                mTreeView.Nodes.Clear();
            }
            mCustomListView.ClearItems();
            mActiveLibraryCategories.Clear();

            CreateListViewItemsFromLibraryElements();

            TreeNode selectedNode = null;
            foreach (Enum activeGroup in pLibraryGroups)
            {
                if (mLibraries.ContainsKey(activeGroup))
                {
                    mActiveLibraryCategories.Add(activeGroup.ToString());
                    foreach (Library library in mLibraries[activeGroup])
                    {
                        TreeNode node = AddNodeToTreeView(library.DisplayName, library.ID);
                        if (activeGroup.Equals(pSelectedLibrary))
                        {
                            selectedNode = node;
                        }
                    }
                }
            }

            MapTreeNodeToContent(true);
            SetSelectedNode(selectedNode);

            if (pSelectedLibrary == null && mTreeView.Nodes.Count > 0)
            {
                SetSelectedNode(mTreeView.Nodes[0]);
            }
            ShowTreeView();
        }

        public void SetActiveLibraryGroupsWithCustomTemplates(IList<Enum> pLibraryGroups, string pCustomTemplateDirectory, Enum pSelectedLibrary)
        {
            SetActiveLibraryGroups(pLibraryGroups, pSelectedLibrary);

            mCustom2DTemplatePath = pCustomTemplateDirectory;
            LoadCustom2DTemplates();
            ShowTreeView();
        }

        /// <summary>
        /// With clear true, tree, list, active names and stored dynamic libraries are reset, and
        /// the image list and items are cleared in the item-building overload. A name already
        /// stored has the new elements appended to its list. The node named pSelectedLibrary is
        /// selected when present in pLibraries, otherwise the first node.
        /// </summary>
        public void AddLibraries(Dictionary<string, List<ILibraryElement>> pLibraries, string pSelectedLibrary, bool clear = true)
        {
            if (clear)
            {
                if (mTreeView.Nodes.Count > 0)
                {
                    mTreeView.Nodes.Clear();
                }

                mCustomListView.ClearItems();
                mActiveLibraryCategories.Clear();
                mDynamicallyAddedLibraries.Clear();
            }

            foreach (var name in pLibraries.Keys)
            {
                if (!mActiveLibraryCategories.Contains(name))
                {
                    mActiveLibraryCategories.Add(name);
                }

                if (!mDynamicallyAddedLibraries.ContainsKey(name))
                    mDynamicallyAddedLibraries.Add(name, pLibraries[name]);
                else
                    mDynamicallyAddedLibraries[name].AddRange(pLibraries[name]);

                AddNodeToTreeView(name);
            }

            CreateListViewItemsFromLibraryElements(pLibraries, clear);
            MapTreeNodeToContent(true);

            if (pLibraries.ContainsKey(pSelectedLibrary))
            {
                SetSelectedNode(mTreeView.Nodes[pSelectedLibrary]);
            }
            else if (mTreeView.Nodes.Count > 0)
            {
                SetSelectedNode(mTreeView.Nodes[0]);
            }

            ShowTreeView();
        }

        /// <summary>
        /// A null name becomes "Default" and forces clear to true; AddLibrary(items) therefore
        /// replaces all content with one library called "Default".
        /// </summary>
        public void AddLibrary(IEnumerable<ILibraryElement> libraryElements, string name = null, bool clear = true)
        {
            var libraryDictionary = new Dictionary<string, List<ILibraryElement>>();
            libraryDictionary.Add(name ?? "Default", libraryElements.ToList());

            AddLibraries(libraryDictionary, name ?? "Default", name != null ? clear : true);
        }

        /// <summary>
        /// Adds one element without clearing other content. The selected node's AfterSelect does
        /// not run again, so when that library is on screen the element is also added to the
        /// visible list directly.
        /// </summary>
        public void AddLibraryElement(ILibraryElement element, string libraryName)
        {
            var libraryDictionary = new Dictionary<string, List<ILibraryElement>>();
            libraryDictionary.Add(libraryName, new List<ILibraryElement> { element });

            if (!mDynamicallyAddedLibraries.ContainsKey(libraryName))
                mDynamicallyAddedLibraries.Add(libraryName, new List<ILibraryElement> { element });
            else
                mDynamicallyAddedLibraries[libraryName].Add(element);

            AddNodeToTreeView(libraryName);
            CreateListViewItemsFromLibraryElements(libraryDictionary, false);
            MapTreeNodeToContent(true);

            ShowTreeView();
            if (mTreeView.SelectedNode != null && mTreeView.SelectedNode.Name == libraryName)
            {
                mCustomListView.AddItem(element);
            }
        }

        /// <summary>
        /// Throws when the group is already registered. Nodes are appended to the tree, all items
        /// are rebuilt from the known libraries, and the first node is selected unless it already
        /// is.
        /// </summary>
        public void AddLibraries(Enum libraryGroup, IEnumerable<Library> pLibraries)
        {
            foreach (var library in pLibraries)
            {
            }

            if (mLibraries.ContainsKey(libraryGroup))
            {
                throw new Exception("This library is already registered!");
            }

            mLibraries.Add(libraryGroup, pLibraries);

            FillTreeViewWithLibraries(pLibraries);
            CreateListViewItemsFromLibraryElements();
            MapTreeNodeToContent(true);

            if (mTreeView.Nodes.Count > 0 && mTreeView.SelectedNode != mTreeView.Nodes[0])
            {
                SetSelectedNode(mTreeView.Nodes[0]);
            }
        }

        /// <summary>
        /// The first style registered for an ID wins; later styles with the same ID are ignored.
        /// </summary>
        public void AddLibraryStyles(IEnumerable<LibraryStyle> pStyles)
        {
            foreach (var style in pStyles)
            {
                if (!mLibraryStyles.ContainsKey(style.Id))
                {
                    mLibraryStyles.Add(style.Id, style);
                }
            }
        }

        public void AddLibraryStyle(LibraryStyle pStyle)
        {
            AddLibraryStyles(new[] { pStyle });
        }

        #endregion

        #region Clear Content
        /// <summary>
        /// Clears tree, list and stored content; with Auto visibility the now empty tree pane is
        /// collapsed.
        /// </summary>
        public void HideContent()
        {
            if (mTreeView.Nodes.Count > 0)
            {
                mTreeView.Nodes.Clear();
            }
            mCustomListView.ClearItems();
            mListViewContent.Clear();
            mActiveLibraryCategories.Clear();
            mDynamicallyAddedLibraries.Clear();
            ShowTreeView();
        }
        #endregion

        #region Validate
        /// <summary>
        /// Calls to these methods are removed when the calling code is compiled without the DEBUG
        /// symbol.
        /// </summary>
        [Conditional("DEBUG")]
        internal void Validate(Library pLibrary)
        {
            if (pLibrary.CategoryName.GetType() != mIdentifierEnumType)
            {
                throw new ArgumentException("This library has invalid category type!");
            }
        }

        [Conditional("DEBUG")]
        internal void Validate(Enum category)
        {
            if (category.GetType() != mIdentifierEnumType)
            {
                throw new ArgumentException("Category is an invalid category type");
            }
        }

        [Conditional("DEBUG")]
        internal void Validate(Enum category, Library pLibrary)
        {
            if (!category.Equals(pLibrary.CategoryName))
            {
                throw new ArgumentException("This library doesn't belong to this category.");
            }
        }
        #endregion

        /// <summary>
        /// Node text comes from localization by pName, then by pText, else pText itself; with
        /// localization { "Lib1": "Doors" } and pName "Lib1", the node shows "Doors". The key is
        /// pName, or pText when no name is given, and no node is added when that key already
        /// exists.
        /// </summary>
        private TreeNode AddNodeToTreeView(string pText, string pName = null)
        {
            var localized = Localization != null && Localization.ContainsKey(pText) ? Localization[pText] : pText;
            if (Localization != null && !string.IsNullOrEmpty(pName) && Localization.ContainsKey(pName))
                localized = Localization[pName];

            var name = pName ?? pText;

            var node = new TreeNodeEx(localized, name);
            if (!mTreeView.Nodes.ContainsKey(name))
                mTreeView.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// When hidden, the split container fills the whole panel; when shown, it is anchored on
        /// all sides and panel2 with the button stays docked at the bottom.
        /// </summary>
        private void ShowHidePlaceButton(bool pIsPlaceButtonVisible)
        {
            if (!pIsPlaceButtonVisible)
            {
                panel2.Hide();
                splitContainer1.Dock = DockStyle.Fill;
            }
            else
            {
                panel2.Show();
                splitContainer1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on display name; the first library found wins.
        /// </summary>
        private Library GetLibraryByDisplayName(string pDisplayName)
        {
            foreach (Library library in mLibrariesWithElementIDs.Keys)
            {
                if (library.DisplayName == pDisplayName)
                {
                    return library;
                }
            }
            return null;
        }

        /// <summary>
        /// Details and List views keep the full text. In icon and tile views, text wider than the
        /// LargeIcon style's IconSize[0] + 6 * Spacing is shortened by the list view: 64 + 6 * 10
        /// gives 124 pixels. The view at build time decides, since items are not rebuilt on a view
        /// change.
        /// </summary>
        private void CheckAllowedTextLength(string pText, LibraryStyle pLibraryStyle, Graphics g, ref ListViewItem pItem)
        {
            if (mCustomListView.View == View.Details || mCustomListView.View == View.List)
            {
                pItem.Text = pText;
                return;
            }
            var stringWidth = g.MeasureString(pText, mCustomListView.Font);

            var view = pLibraryStyle.Views[View.LargeIcon] as LibraryStyle.LibraryStyleView;
            double maxWidth = Convert.ToDouble(view.IconSize[0] + view.Spacing * 6);

            if (stringWidth.Width > maxWidth)
            {
                var itemString = new StringBuilder();
                mCustomListView.CheckAllowedTextLength(pText, mCustomListView.Font, maxWidth, ref itemString);
                pItem.Text = itemString.ToString();
            }
        }

        #region Deletion

        /// <summary>
        /// Searches nodes at every level by key; an unknown ID does nothing.
        /// </summary>
        public void EnableLibrary(string id, bool enabled)
        {
            var node = mTreeView.Nodes.Find(id, true).FirstOrDefault();
            EnableTreeNode(node as TreeNodeEx, enabled);
        }

        /// <summary>
        /// Only top-level nodes are reachable by index; an index out of range makes the collection
        /// indexer throw.
        /// </summary>
        public void EnableLibrary(int index, bool enabled)
        {
            EnableTreeNode(mTreeView.Nodes[index] as TreeNodeEx, enabled);
        }

        /// <summary>
        /// A disabled node is drawn in the system grey text colour and is blocked by
        /// mTreeView_BeforeSelect; nothing is done when the state is already the requested one.
        /// </summary>
        private void EnableTreeNode(TreeNodeEx node, bool enabled)
        {
            if (node == null)
                return;
            if (node.Enabled != enabled)
            {
                node.Enabled = enabled;
                node.ForeColor = enabled ? Color.Black : SystemColors.GrayText;
            }
        }

        private bool IsNodeEnabled(TreeNodeEx node)
        {
            return node == null || node.Enabled;
        }

        public void EnableLibraryItem(string id, bool enabled)
        {
            mCustomListView.EnableItem(id, enabled);
        }

        public void EnableLibraryItem(ILibraryElement element, bool enabled)
        {
            mCustomListView.EnableItem(element, enabled);
        }

        public void EnableLibraryItem(ListViewItem item, bool enabled)
        {
            mCustomListView.EnableItem(item, enabled);
        }

        public void EnableLibraryItem(int index, bool enabled)
        {
            mCustomListView.EnableItem(index, enabled);
        }

        #region Custom 2D Template Management

        /// <summary>
        /// Reads the custom libraries, then their resources, builds items for the custom libraries,
        /// and maps without clearing so the nodes mapped before stay linked.
        /// </summary>
        private void LoadCustom2DTemplates()
        {
            if (mCustom2DTemplateDoc == null)
            {
                mCustom2DTemplateDoc = new XmlDocument();
            }

            ReadCustom2DTemplateLibraries();
            ReadCustom2DTemplateResources();

            CreateListViewItemsForCustomLibraryElements();
            MapTreeNodeToContent(false);
        }

        /// <summary>
        /// Each custom library gets a node keyed by its display name and replaces a known library
        /// whose display name matches ignoring case. Reading the tree nodes needs the custom
        /// folder's Libraries.xml to exist, since the reader is created without error handling
        /// here.
        /// </summary>
        private void ReadCustom2DTemplateLibraries()
        {
            var tmpLibraries = new Hashtable();

            var reader = new XmlReader(Path.Combine(mCustom2DTemplatePath, "Libraries.xml"));
            reader.ReadCustom2DTemplateLibraries(ref tmpLibraries);

            var existingLibraries = new List<Library>();
            foreach (Library library in mLibrariesWithElementIDs.Keys)
            {
                existingLibraries.Add(library);
            }

            foreach (Library library in tmpLibraries.Keys)
            {
                AddNodeToTreeView(library.DisplayName);

                var existingLibrary = existingLibraries.Find(lib => String.Equals(lib.DisplayName, library.DisplayName, StringComparison.InvariantCultureIgnoreCase));

                if (existingLibrary != null && mLibrariesWithElementIDs.Contains(existingLibrary))
                {
                    mLibrariesWithElementIDs.Remove(existingLibrary);
                }
                mLibrariesWithElementIDs.Add(library, tmpLibraries[library]);
            }
            existingLibraries.Clear();
            tmpLibraries.Clear();
        }

        /// <summary>
        /// Asks for confirmation first. A custom library is removed through its XML entry; when
        /// DeleteLibrary(Library) returns false, the node name is used for the dynamically added
        /// content.
        /// </summary>
        private void DeleteCustomTemplate()
        {
            if (mTreeViewNodeSelected)
            {
                if (DialogResult.Yes == ShowMessage(CultureData.LM_Warning, CultureData.LM_DeleteLibrary +
                    "\n" + CultureData.LM_DoYouWantToContinue))
                {
                    // The selected library, when marked custom, is deleted through its XML
                    // entry. Anything else is deleted by the node's name from the dynamically
                    // added content.
                    if (!DeleteLibrary(SelectedLibrary))
                        DeleteLibrary(SelectedLibraryName);
                }
            }
            else
            {
                if (DialogResult.Yes == ShowMessage(CultureData.LM_Warning, CultureData.LM_DeleteItem +
                    "\n" + CultureData.LM_DoYouWantToContinue))
                {
                    DeleteLibraryElement(mCustomListView.SelectedElement);
                }
            }
        }

        /// <summary>
        /// Item names are reduced to file names without extension for LibraryDeleted:
        /// "plans/door.xml" gives "door". Each element goes through DeleteLibraryElement, which
        /// raises ItemDeleted per item, before node, items and mapping are removed. ids is null
        /// when there are no items under the name.
        /// </summary>
        private void DeleteLibrary(string name)
        {
            IEnumerable<string> ids = null;
            var items = mListViewContent[name] as List<ListViewItem>;
            if (items != null)
            {
                ids = items.Select(e => Path.GetFileNameWithoutExtension(e.Name)).ToList();
                foreach (var item in items.ToList())
                {
                    DeleteLibraryElement((ILibraryElement)item.Tag, name);
                }
            }

            mTreeView.Nodes.RemoveByKey(name);
            mListViewContent.Remove(name);
            mMapNodeListViewItem.Remove(name);

            if (LibraryDeleted != null)
            {
                LibraryDeleted(ids);
            }
        }

        /// <summary>
        /// Returns true for every custom library, even when Libraries.xml has no matching entry, so
        /// the name-based deletion is not tried then. When the entry exists, icon files and the
        /// resource file are deleted, the library leaves tree, known libraries and items, and the
        /// updated Libraries.xml is saved before LibraryDeleted is raised.
        /// </summary>
        private bool DeleteLibrary(Library pLibrary)
        {
            if (pLibrary != null && pLibrary.IsCustom)
            {
                mCustom2DTemplateDoc.Load(Path.Combine(mCustom2DTemplatePath, "Libraries.xml"));
                var libraryNode = mCustom2DTemplateDoc.SelectSingleNode("Libraries");

                if (libraryNode != null)
                {
                    var librarySearchString = string.Format("Libraries/Library[@displayName={0}]", ToXPathLiteral(pLibrary.DisplayName));
                    var delNode = mCustom2DTemplateDoc.SelectSingleNode(librarySearchString);

                    if (delNode != null)
                    {
                        IEnumerable<string> ids = null;
                        if (pLibrary.ElementCount > 0)
                        {
                            ids = pLibrary.Elements.Select(e => e.ID).ToList();
                        }

                        foreach (var item in pLibrary.Elements)
                        {
                            if (File.Exists(Path.Combine(mCustom2DTemplatePath, item.Icon)))
                            {
                                File.Delete(Path.Combine(mCustom2DTemplatePath, item.Icon));
                            }
                        }

                        if (File.Exists(Path.Combine(mCustom2DTemplatePath, pLibrary.Resources)))
                        {
                            File.Delete(Path.Combine(mCustom2DTemplatePath, pLibrary.Resources));
                        }

                        mTreeView.Nodes.RemoveByKey(pLibrary.DisplayName);
                        mLibrariesWithElementIDs.Remove(pLibrary);
                        mListViewContent.Remove(pLibrary.DisplayName);

                        libraryNode.RemoveChild(mCustom2DTemplateDoc.SelectSingleNode(librarySearchString));
                        mCustom2DTemplateDoc.Save(Path.Combine(mCustom2DTemplatePath, "Libraries.xml"));

                        if (LibraryDeleted != null)
                        {
                            LibraryDeleted(ids);
                        }
                    }
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// For a custom library the Framework entry with the element's display name is removed from
        /// its resource file, together with the item and the icon file; nothing happens when no
        /// such entry exists. Other libraries are handled by name when a node is selected.
        /// </summary>
        private void DeleteLibraryElement(ILibraryElement pLibraryElement)
        {
            if (pLibraryElement == null)
                return;

            Library selectedLibrary = SelectedLibrary;
            if (selectedLibrary != null && selectedLibrary.IsCustom)
            {
                mCustom2DTemplateDoc.Load(Path.Combine(mCustom2DTemplatePath, selectedLibrary.Resources));
                string searchString = string.Format("Framework_Definitions/Resources/Frameworks/Framework[@DisplayName={0}]", ToXPathLiteral(pLibraryElement.DisplayName));
                var node = mCustom2DTemplateDoc.SelectSingleNode(searchString);
                if (node != null)
                {
                    RemoveItemFromListView(pLibraryElement, selectedLibrary.DisplayName);

                    selectedLibrary.RemoveElement(pLibraryElement);

                    if (File.Exists(Path.Combine(mCustom2DTemplatePath, pLibraryElement.Icon)))
                    {
                        File.Delete(Path.Combine(mCustom2DTemplatePath, pLibraryElement.Icon));
                    }

                    node.ParentNode.RemoveChild(node);
                    mCustom2DTemplateDoc.Save(Path.Combine(mCustom2DTemplatePath, selectedLibrary.Resources));

                    CallItemDeleted(pLibraryElement.ID);
                }
            }
            else if (!string.IsNullOrEmpty(SelectedLibraryName))
            {
                DeleteLibraryElement(pLibraryElement, SelectedLibraryName);
            }
        }

        /// <summary>
        /// Builds an XPath string literal: a value without single quotes is wrapped in them, one
        /// without double quotes in those, and a value with both becomes a concat call, so a'b"c
        /// gives concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Icon and ID are used as file paths and deleted when present. Failures while deleting are
        /// swallowed, so ItemDeleted is still raised, with the ID reduced to its file name without
        /// extension.
        /// </summary>
        private void DeleteLibraryElement(ILibraryElement element, string libraryName)
        {
            RemoveItemFromListView(element, SelectedLibraryName);

            try
            {
                if (File.Exists(element.Icon))
                {
                    File.Delete(element.Icon);
                }

                if (File.Exists(element.ID))
                {
                    File.Delete(element.ID);
                }
            }
            catch
            {
            }

            CallItemDeleted(Path.GetFileNameWithoutExtension(element.ID));
        }

        /// <summary>
        /// The index returned by the list view is removed from the stored list as well, which
        /// relies on both lists holding the items in the same order. Callers delete icon files
        /// after this returns; a full collection with pending finalizers runs first.
        /// </summary>
        private void RemoveItemFromListView(ILibraryElement pLibraryElement, string name)
        {
            var index = mCustomListView.RemoveItem(pLibraryElement);
            if (mListViewContent.ContainsKey(name))
            {
                ((List<ListViewItem>)mListViewContent[name]).RemoveAt(index);
            }
            if (mLibraryElements.ContainsKey(pLibraryElement.ID))
            {
                mLibraryElements.Remove(pLibraryElement.ID);
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion
        #endregion
        #region Other stuff
        private DialogResult ShowMessage(string pCaption, string pText)
        {
            return MessageBox.Show(pText, pCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Auto visibility collapses the tree pane when there is at most one node; AlwaysOn leaves
        /// the pane as it is.
        /// </summary>
        private void ShowTreeView()
        {
            if (LibraryVisibility == LibraryVisibilityMode.Auto)
            {
                splitContainer1.Panel1Collapsed = mTreeView.Nodes.Count <= 1;
            }
            this.Visible = true;
        }
        #endregion

        /// <summary>
        /// Assigning SelectedNode raises BeforeSelect and AfterSelect, so this is also what loads
        /// the node's items into the list.
        /// </summary>
        private void SetSelectedNode(TreeNode node)
        {
            mTreeView.SelectedNode = node;
        }

        /// <summary>
        /// Remembers the selected node's key and all node keys, rebuilds all items with the new
        /// language, then re-adds the non-custom XML libraries of the active groups and the dynamic
        /// libraries that had nodes, and restores the selection by key.
        /// </summary>
        private void ReloadContent()
        {
            var name = mTreeView.SelectedNode != null ? mTreeView.SelectedNode.Name : "";
            var dynamicNames = new List<string>();
            foreach (TreeNode node in mTreeView.Nodes)
            {
                dynamicNames.Add(node.Name);
            }

            mTreeView.Nodes.Clear();
            mCustomListView.ClearItems();

            CreateListViewItemsFromLibraryElements();
            // Appended with clear false so the items just built for the XML libraries stay.
            CreateListViewItemsFromLibraryElements(mDynamicallyAddedLibraries, false);
            mCustomListView.LocalizeViews();
            TreeNode selectedNode = null;

            foreach (String activeCategory in mActiveLibraryCategories)
            {
                foreach (var library in mLibrariesWithElementIDs.Keys)
                {
                    if (!((Library) library).IsCustom && ((Library)library).Category.ID.Equals(activeCategory))
                    {
                        TreeNode node = AddNodeToTreeView(((Library) library).DisplayName, ((Library) library).ID);
                        if(((Library) library).ID.Equals(name))
                            selectedNode = node;
                    }
                }
            }

            // Only dynamic libraries that had a node before the reload get one again.
            foreach (var key in mDynamicallyAddedLibraries.Keys.Where(dynamicNames.Contains))
            {
                var node = AddNodeToTreeView(key);
                if (key == name)
                    selectedNode = node;
            }
            

            MapTreeNodeToContent(true);
            SetSelectedNode(selectedNode);
        }

        private void CallItemDeleted(string item)
        {
            if (ItemDeleted != null)
                ItemDeleted(item);
        }

        private void ChangeLastSelectedItem(bool treeViewNodeSelected)
        {
            mTreeViewNodeSelected = treeViewNodeSelected;
        }

        private void btnPlace_Click(object sender, EventArgs e)
        {
            if (ButtonApplyPressed != null)
            {
                ButtonApplyPressed(this, e);
            }
        }

        /// <summary>
        /// The chosen view is stored in mLockedView without setting the lock, and the style is
        /// applied for the new view.
        /// </summary>
        private void cbView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = cbView.SelectedItem as ComboBoxViewItem;
            mCustomListView.View = (View)item.Tag;
            mLockedView = (View)item.Tag;
            SetListViewDisplayByLibraryStyle();
        }

        /// <summary>
        /// The parent form exists only once the control is created, so the closing handler is
        /// attached here.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (ParentForm != null)
            {
                ParentForm.FormClosing += ParentForm_FormClosing;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void deleteToolStripButton_Click(object sender, EventArgs e)
        {
            DeleteCustomTemplate();
        }

        #region Component Designer generated code

        private IContainer components;
        private TreeView mTreeView;
        private SplitContainer splitContainer1;
        private ImageList mListViewImageList;
        private ImageList mTreeViewImageList;
        private Panel topPanel;
        private Panel panel1;
        private ToolStrip mToolStrip;
        private ToolStripButton tsbDelete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripComboBox cbView;
        private Panel panel2;
        private Button btnPlace;
        private ToolStripSeparator toolStripSeparator4;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a tool strip with the view combo and delete button on top, below it a
        /// horizontal split container whose upper pane holds the tree and whose lower pane receives
        /// the list view, and a bottom panel holding the Place button. The sample nodes added here
        /// are cleared by the constructors and content-loading methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            TreeNode treeNode1 = new TreeNode("Node3");
            TreeNode treeNode2 = new TreeNode("Node4");
            TreeNode treeNode3 = new TreeNode("Node0", new TreeNode[] { treeNode1, treeNode2 });
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LibraryManagerUC));
            this.mTreeView = new TreeView();
            this.mTreeViewImageList = new ImageList(this.components);
            this.mListViewImageList = new ImageList(this.components);
            this.splitContainer1 = new SplitContainer();
            this.topPanel = new Panel();
            this.mToolStrip = new ToolStrip();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.cbView = new ToolStripComboBox();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.tsbDelete = new ToolStripButton();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.btnPlace = new Button();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.mToolStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mTreeView
            // 
            this.mTreeView.Dock = DockStyle.Fill;
            this.mTreeView.HideSelection = false;
            this.mTreeView.ImageIndex = 0;
            this.mTreeView.ImageList = this.mTreeViewImageList;
            this.mTreeView.Location = new Point(0, 0);
            this.mTreeView.Name = "mTreeView";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "Node3";
            treeNode1.Text = "Node3";
            treeNode2.ImageIndex = 0;
            treeNode2.Name = "Node4";
            treeNode2.Text = "Node4";
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "Node0";
            treeNode3.Text = "Node0";
            this.mTreeView.Nodes.AddRange(new TreeNode[] { treeNode3 });
            this.mTreeView.SelectedImageIndex = 0;
            this.mTreeView.ShowNodeToolTips = true;
            this.mTreeView.Size = new Size(307, 204);
            this.mTreeView.TabIndex = 0;
            this.mTreeView.AfterCollapse += new TreeViewEventHandler(this.mTreeView_AfterCollapse);
            this.mTreeView.AfterExpand += new TreeViewEventHandler(this.mTreeView_AfterExpand);
            this.mTreeView.BeforeSelect += new TreeViewCancelEventHandler(this.mTreeView_BeforeSelect);
            this.mTreeView.AfterSelect += new TreeViewEventHandler(this.mTreeView_AfterSelect);
            this.mTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.mTreeView_NodeMouseClick);
            // 
            // mTreeViewImageList
            // 
            this.mTreeViewImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("mTreeViewImageList.ImageStream")));
            this.mTreeViewImageList.TransparentColor = Color.Transparent;
            this.mTreeViewImageList.Images.SetKeyName(0, "Folder.ico");
            this.mTreeViewImageList.Images.SetKeyName(1, "httpzcoolcomcnpicpng2new_png2_020Cristal_Intense_047png.png");
            // 
            // mListViewImageList
            // 
            this.mListViewImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.mListViewImageList.ImageSize = new Size(64, 64);
            this.mListViewImageList.TransparentColor = Color.Transparent;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.mTreeView);
            this.splitContainer1.Size = new Size(307, 572);
            this.splitContainer1.SplitterDistance = 204;
            this.splitContainer1.TabIndex = 1;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.mToolStrip);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Location = new Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new Size(307, 30);
            this.topPanel.TabIndex = 1;
            // 
            // mToolStrip
            // 
            this.mToolStrip.Dock = DockStyle.Fill;
            this.mToolStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripSeparator3,
            this.cbView,
            this.toolStripSeparator4,
            this.tsbDelete});
            this.mToolStrip.Location = new Point(0, 0);
            this.mToolStrip.Name = "mToolStrip";
            this.mToolStrip.Size = new Size(307, 30);
            this.mToolStrip.TabIndex = 3;
            this.mToolStrip.Text = "toolStrip1";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 30);
            // 
            // cbView
            // 
            this.cbView.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbView.Name = "cbView";
            this.cbView.Size = new Size(100, 30);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 30);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Image = ((Image)(resources.GetObject("tsbDelete.Image")));
            this.tsbDelete.ImageTransparentColor = Color.Transparent;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new Size(23, 27);
            this.tsbDelete.Text = "C&ut";
            this.tsbDelete.ToolTipText = "Delete";
            this.tsbDelete.Visible = false;
            this.tsbDelete.Click += new EventHandler(this.deleteToolStripButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(307, 597);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnPlace);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 573);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(307, 24);
            this.panel2.TabIndex = 2;
            // 
            // btnPlace
            // 
            this.btnPlace.Anchor = AnchorStyles.None;
            this.btnPlace.Enabled = false;
            this.btnPlace.Location = new Point(113, 0);
            this.btnPlace.Name = "btnPlace";
            this.btnPlace.Size = new Size(75, 24);
            this.btnPlace.TabIndex = 0;
            this.btnPlace.Text = "Place";
            this.btnPlace.UseVisualStyleBackColor = true;
            this.btnPlace.Click += new EventHandler(this.btnPlace_Click);
            // 
            // LibraryManagerUC
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.topPanel);
            this.MinimumSize = new Size(190, 550);
            this.Name = "LibraryManagerUC";
            this.Size = new Size(307, 627);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.mToolStrip.ResumeLayout(false);
            this.mToolStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Auto collapses the tree pane in ShowTreeView when there is at most one node; AlwaysOn
        /// never collapses it.
        /// </summary>
        public enum LibraryVisibilityMode
        {
            Auto,
            AlwaysOn
        }

        public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);

        /// <summary>
        /// Copies button, clicks, position and wheel delta from the mouse event and adds the
        /// library that was selected when the click happened.
        /// </summary>
        public class ListViewItemEventArgs : MouseEventArgs
        {
            public Library Owner { get; private set; }

            public ListViewItemEventArgs(MouseEventArgs args, Library owner = null)
                : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
            {
                Owner = owner;
            }
        }
    }
}
