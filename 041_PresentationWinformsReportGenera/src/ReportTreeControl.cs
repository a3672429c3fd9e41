/*
 * Builds a tabbed side panel in code and passes most user actions on to its host through events.
 * Init must come first: it stores the TextStructure that every page reads, fills the context tree
 * and script list, copies the parameters and applies the display mode. The context tree fills its
 * nodes on expansion, the parameters page hosts a WPF tree created only the first time its tab is
 * selected, and the navigation and properties pages are filled on request. Parameter edits live in
 * the WPF tree until SaveData copies them back into the private dictionary, which
 * GetCurrentParameters and SubstituteParameters work on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Presentation.Winforms.ReportGenerator.ContextTree;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The report generator's side panel. Its pages: the context (what the report objects offer:
    /// a variable double-clicked goes into the text, an image or a barcode through the menu), the
    /// report's scripts, its parameters, the navigation through its fields, and the properties of
    /// the table or text frame selected (the list it repeats for).
    /// </summary>
    public class ReportTreeControl : UserControl
    {
        /// <summary>
        /// The keys of _tabs, one for each page, in the order the constructor adds them.
        /// </summary>
        public enum ePage
        {
            ContextHelp,
            Scripts,
            Parameters,
            Navigation,
            Properties
        }

        public delegate bool NameAvailabilityEvent(string name);
        public delegate TranslationList TranslationListEvent();
        public delegate void OpenCustomScriptEvent(TabPageReportGenerator.ePageType type, string name, int id);

        /// <summary>
        /// The context events carry the TreeView as sender, not the chosen node.
        /// </summary>
        public event EventHandler OnInsertContextText;
        public event EventHandler OnInsertContextImage;
        public event EventHandler OnInsertContextBarcode;
        public event EventDelegates.ObjectEventHandler OnInsertScript;
        public event EventDelegates.ObjectEventHandler OnInsertParameter;
        public event EventHandler OnRefreshParameters;
        public event EventDelegates.ObjectEventHandler OnNavigateTo;
        public event EventHandler OnParseReport;
        public event EventHandler OnCompileReport;
        public event OpenCustomScriptEvent OnOpenCustomScript;
        public event TranslationListEvent OnTranslationList;

        /// <summary>
        /// Each page's control is made once; hidden pages are removed from the TabControl but kept
        /// in _tabs, so they can be added back.
        /// </summary>
        private readonly TabControl _pages = new TabControl { Dock = DockStyle.Fill };
        private readonly TreeView _context = new TreeView { Dock = DockStyle.Fill };
        private readonly System.Windows.Forms.ListBox _scripts = new System.Windows.Forms.ListBox { Dock = DockStyle.Fill };
        private readonly Panel _parametersPage = new Panel { Dock = DockStyle.Fill };
        /// <summary>
        /// Null until the parameters tab is first selected, which also tells the parameter methods
        /// whether the WPF tree exists.
        /// </summary>
        private WpfParameters _wpfParameters;
        private readonly System.Windows.Forms.ListBox _navigation = new System.Windows.Forms.ListBox { Dock = DockStyle.Fill };
        private readonly Panel _properties = new Panel { Dock = DockStyle.Fill };
        private readonly Dictionary<ePage, TabPage> _tabs = new Dictionary<ePage, TabPage>();
        private TextStructure _structure;
        private eDisplayMode _displayMode;
        private eLanguageCode _contextLanguage;
        /// <summary>
        /// The panel's own copy of the report's parameters, sorted by name; edits here reach the
        /// report only through GetCurrentParameters.
        /// </summary>
        private SortedDictionary<string, Parameter> _parameters = new SortedDictionary<string, Parameter>();

        public ReportTreeControl()
        {
            addPage(ePage.ContextHelp, "Context", _context);
            addPage(ePage.Scripts, "Scripts", _scripts);
            addPage(ePage.Parameters, "Parameters", _parametersPage);
            addPage(ePage.Navigation, "Navigation", _navigation);
            addPage(ePage.Properties, "Properties", _properties);
            Controls.Add(_pages);

            // Expanding a node fills it the first time, replacing its placeholder child.
            _context.BeforeExpand += (s, e) => fillNode(e.Node);
            _context.NodeMouseDoubleClick += (s, e) =>
            {
                // The node is selected first so that a handler reading SelectedNode sees the one
                // double-clicked; only variables are inserted this way.
                _context.SelectedNode = e.Node;
                if (e.Node.Tag is ContextElementVariable)
                    OnInsertContextText?.Invoke(_context, EventArgs.Empty);
            };
            // The menu raises its event whatever element is selected.
            _context.ContextMenuStrip = new ContextMenuStrip();
            _context.ContextMenuStrip.Items.Add("Text", null, (s, e) => OnInsertContextText?.Invoke(_context, EventArgs.Empty));
            _context.ContextMenuStrip.Items.Add("Image", null, (s, e) => OnInsertContextImage?.Invoke(_context, EventArgs.Empty));
            _context.ContextMenuStrip.Items.Add("Barcode", null, (s, e) => OnInsertContextBarcode?.Invoke(_context, EventArgs.Empty));

            // The script's name is passed as a string, taken from the item's ToString.
            _scripts.DoubleClick += (s, e) =>
            {
                if (_scripts.SelectedItem != null)
                    OnInsertScript?.Invoke(_scripts, _scripts.SelectedItem.ToString());
            };
            _scripts.ContextMenuStrip = new ContextMenuStrip();
            _scripts.ContextMenuStrip.Items.Add("Edit", null, (s, e) =>
            {
                if (_scripts.SelectedItem != null)
                    OnOpenCustomScript?.Invoke(TabPageReportGenerator.ePageType.Script, _scripts.SelectedItem.ToString(), -1);
            });
            _scripts.ContextMenuStrip.Items.Add("Parse", null, (s, e) => OnParseReport?.Invoke(this, EventArgs.Empty));
            _scripts.ContextMenuStrip.Items.Add("Compile", null, (s, e) => OnCompileReport?.Invoke(this, EventArgs.Empty));

            _pages.SelectedIndexChanged += (s, e) =>
            {
                // The WPF tree is created only once, since the field is no longer null afterwards.
                if (_pages.SelectedTab == _tabs[ePage.Parameters] && _wpfParameters == null)
                {
                    wpfCreate();
                    showParameters();
                }
            };
            // Docked at the bottom; the WPF host, added later, fills what the button leaves.
            Button refresh = new Button { Dock = DockStyle.Bottom, Text = "Refresh" };
            refresh.Click += (s, e) => OnRefreshParameters?.Invoke(this, EventArgs.Empty);
            _parametersPage.Controls.Add(refresh);
            // Passes the ReportField behind the double-clicked line to the host.
            _navigation.DoubleClick += (s, e) =>
            {
                NavigationItem item = _navigation.SelectedItem as NavigationItem;
                if (item != null)
                    OnNavigateTo?.Invoke(this, item.Field);
            };
        }

        /// <summary>
        /// Tab order follows the calls, and _tabs keeps each page for SetDisplayMode and
        /// SelectTabPage.
        /// </summary>
        private void addPage(ePage page, string text, Control content)
        {
            TabPage tab = new TabPage(text);
            tab.Controls.Add(content);
            _tabs[page] = tab;
            _pages.TabPages.Add(tab);
        }

        /// <summary>
        /// The structure is stored before the context tree is built, since that tree stays empty
        /// without it, and the language before the labels are translated.
        /// </summary>
        public void Init(MainForm mainForm, TextStructure structure, eDisplayMode displayMode)
        {
            _structure = structure;
            _contextLanguage = structure.CurrentLanguage;
            ContextTreeResetEntryPoint();
            RefreshParameters();
            SetDisplayMode(displayMode);
        }

        public void SetDisplayMode(eDisplayMode displayMode)
        {
            _displayMode = displayMode;
            // The parameters page is never removed, so the viewer shows only it; pages added back
            // go after it, giving Parameters, Context, Scripts, Navigation, Properties.
            bool editor = displayMode != eDisplayMode.Viewer;
            foreach (ePage page in new[] { ePage.ContextHelp, ePage.Scripts, ePage.Navigation, ePage.Properties })
            {
                // The Contains test keeps a page from being added twice when the mode is set to an
                // editing mode again.
                if (editor && !_pages.TabPages.Contains(_tabs[page]))
                    _pages.TabPages.Add(_tabs[page]);
                else if (!editor)
                    _pages.TabPages.Remove(_tabs[page]);
            }
            showParameters();
        }

        public void SelectTabPage(ePage page)
        {
            if (_pages.TabPages.Contains(_tabs[page]))
                _pages.SelectedTab = _tabs[page];
        }

        #region Context

        /// <summary>
        /// Builds the context of the starting location and of Global again.
        /// </summary>
        public void ContextTreeResetEntryPoint()
        {
            // Cleared first, so a rebuild never duplicates the entry points.
            _context.Nodes.Clear();
            if (_structure == null)
                return;
            // The starting location's entry point comes before Global, when the report has one.
            if (_structure.CurrentStartingLocation != null)
                _context.Nodes.Add(node(ContextElement.CreateEntryPoint(_structure.CurrentStartingLocation.EntryPointType)));
            _context.Nodes.Add(node(ContextElement.CreateEntryPoint(typeof(Kernel.dotnet.wrapper.Global))));
            _scripts.Items.Clear();
            _scripts.Items.AddRange(_structure.ScriptsDefinitions.Keys.Cast<object>().ToArray());
        }

        /// <summary>
        /// Shows the labels of the context in the language.
        /// </summary>
        public void ContextSetLanguage(eLanguageCode language)
        {
            _contextLanguage = language;
            ContextTreeResetEntryPoint();
        }

        private TreeNode node(ContextElement element)
        {
            HN_Localization loc = new HN_Localization("CONTEXT_RG", _contextLanguage, true);
            TreeNode node = new TreeNode(loc.Translate(element.TranslateID, element.DefaultLabel)) { Tag = element };
            // A class, a list or an enum gets one empty, untagged child, which shows the expand
            // sign and marks the node as not yet filled.
            if (element is ContextElementClass || element is ContextElementList || element.Type.IsEnum)
                node.Nodes.Add(new TreeNode());
            return node;
        }

        private void fillNode(TreeNode treeNode)
        {
            ContextElement element = treeNode.Tag as ContextElement;
            // Fills only while the single untagged placeholder is there, so a second expansion
            // does not rebuild the children.
            if (element == null || treeNode.Nodes.Count != 1 || treeNode.Nodes[0].Tag != null)
                return;
            treeNode.Nodes.Clear();
            foreach (ContextElement child in element.Children)
                treeNode.Nodes.Add(node(child));
        }

        /// <summary>
        /// Opens the context down to the element of the path and selects it.
        /// </summary>
        public void ContextTreeGoTo(string path, bool select)
        {
            // The path's dot-separated names are matched one level at a time: "A.B.C" opens A,
            // then B inside it, then C. At the first name not found it stops without selecting.
            TreeNodeCollection nodes = _context.Nodes;
            TreeNode found = null;
            foreach (string name in path.Split('.'))
            {
                found = nodes.Cast<TreeNode>().FirstOrDefault(n => (n.Tag as ContextElement)?.Name == name);
                if (found == null)
                    return;
                fillNode(found);
                found.Expand();
                nodes = found.Nodes;
            }
            if (select)
                _context.SelectedNode = found;
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Shows the parameters of the report again.
        /// </summary>
        public void RefreshParameters()
        {
            // A copy of the report's parameters, or an empty set without a structure, so edits in
            // the panel do not touch the report's dictionary.
            _parameters = new SortedDictionary<string, Parameter>(_structure?.ParametersDefinitions ?? new SortedDictionary<string, Parameter>());
            showParameters();
        }

        // The WPF tree is reached only through the methods below, compiled when the tree exists,
        // so that the WPF assemblies load only when its page is shown.
        private void showParameters()
        {
            if (_wpfParameters != null)
                wpfShow();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void wpfShow()
        {
            _wpfParameters.Show(_structure, _parameters, _displayMode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SortedDictionary<string, Parameter> wpfGetData()
        {
            return _wpfParameters.GetData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void wpfSetLanguage(eLanguageCode language)
        {
            _wpfParameters.SetLanguage(language);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void wpfCreate()
        {
            _wpfParameters = new WpfParameters(this);
        }

        /// <summary>
        /// The parameters as edited in the panel.
        /// </summary>
        public SortedDictionary<string, Parameter> GetCurrentParameters()
        {
            // Unsaved edits in the WPF tree are taken in first, so the result holds them.
            SaveData();
            return _parameters;
        }

        /// <summary>
        /// Takes the edits of the panel into the parameters.
        /// </summary>
        public void SaveData()
        {
            // The tree's data replaces the dictionary whole instead of being merged into it.
            if (_wpfParameters != null)
                _parameters = wpfGetData();
        }

        /// <summary>
        /// Takes the values of saved parameters; a protected parameter keeps its value unless the
        /// protection is applied, which takes the saved protection too.
        /// </summary>
        public void SubstituteParameters(SortedDictionary<string, Parameter> parameters, bool applyProtection)
        {
            SaveData();
            foreach (KeyValuePair<string, Parameter> saved in parameters)
            {
                Parameter parameter;
                // Saved parameters the panel lacks are skipped, and so is a protected one unless
                // applyProtection is set.
                if (!_parameters.TryGetValue(saved.Key, out parameter) || (parameter.IsProtected && !applyProtection))
                    continue;
                parameter.Value = saved.Value.Value;
                parameter.Image = saved.Value.Image;
                // Only with applyProtection does the saved protection replace the current one, so
                // a parameter can become protected or unprotected here.
                if (applyProtection)
                    parameter.IsProtected = saved.Value.IsProtected;
            }
            // Shows the result again, when the WPF tree exists.
            showParameters();
        }

        /// <summary>
        /// Shows the parameters' labels in the language.
        /// </summary>
        public void translateParameters(eLanguageCode language)
        {
            if (_wpfParameters != null)
                wpfSetLanguage(language);
        }

        /// <summary>
        /// The WPF tree of the parameters (ParametersTreeWPFUserControl), made when its page is
        /// first shown.
        /// </summary>
        private class WpfParameters
        {
            private readonly ParametersTreeWPFUserControl _tree = new ParametersTreeWPFUserControl();

            public WpfParameters(ReportTreeControl owner)
            {
                // BringToFront makes the host docked last, so its Fill takes the space the Refresh
                // button leaves.
                System.Windows.Forms.Integration.ElementHost host = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = _tree };
                owner._parametersPage.Controls.Add(host);
                host.BringToFront();
                _tree.OnInsertParameter += (s, parameter) => owner.OnInsertParameter?.Invoke(owner, parameter);
                // A name is available when the panel's dictionary, as last saved, does not hold
                // it.
                _tree.IsNameAvailable += name => !owner._parameters.ContainsKey(name);
                _tree.GetTranslationList += () => owner.OnTranslationList?.Invoke();
            }

            public void Show(TextStructure structure, SortedDictionary<string, Parameter> parameters, eDisplayMode displayMode)
            {
                // The tree starts in the structure's current language, not one set through
                // translateParameters.
                _tree.Init(structure, structure.CurrentLanguage, displayMode);
                _tree.Generate(parameters);
            }

            public SortedDictionary<string, Parameter> GetData()
            {
                return _tree.GetData();
            }

            public void SetLanguage(eLanguageCode language)
            {
                _tree.SetViewerModeAndLanguage(language);
            }
        }

        #endregion

        #region Navigation and properties

        private class NavigationItem
        {
            public ReportField Field { get; }

            public NavigationItem(ReportField field)
            {
                Field = field;
            }

            public override string ToString()
            {
                // Shown in the navigation list as the field's type, its id and its text.
                return string.Format("{0} {1}: {2}", Field.FieldType, Field.ID, Field.Text);
            }
        }

        /// <summary>
        /// Lists the report's fields, to go to one.
        /// </summary>
        public void BuildNavigation()
        {
            _navigation.Items.Clear();
            // Without a structure the list stays empty.
            if (_structure != null)
                foreach (ReportField field in _structure.Fields)
                    _navigation.Items.Add(new NavigationItem(field));
        }

        public void ClearReportingItemPropertiesPanel()
        {
            _properties.Controls.Clear();
        }

        public void ShowTablePropertiesPanel(TableField table, bool initCodeLists = false)
        {
            showLoopProperties(table);
        }

        public void ShowTextFramePropertiesPanel(TextFrameField frame, bool initCodeLists = false)
        {
            showLoopProperties(frame);
        }

        /// <summary>
        /// Lets the user choose the list the table or frame repeats its content for: a list of the
        /// starting location.
        /// </summary>
        private void showLoopProperties(LoopableField field)
        {
            ClearReportingItemPropertiesPanel();
            // The panel is cleared in any case, and stays empty without a field or a starting
            // location.
            if (field == null || _structure?.CurrentStartingLocation == null)
                return;
            ComboBox lists = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            // The empty first item means the field repeats for no list.
            lists.Items.Add(string.Empty);
            // Only lists that are direct children of the starting location are offered.
            foreach (ContextElement element in ContextElement.CreateEntryPoint(_structure.CurrentStartingLocation.EntryPointType).Children.OfType<ContextElementList>())
                lists.Items.Add(element.GetFullNamePath());
            // The current list is selected before the handler is attached, so this initial choice
            // does not write back to the field.
            lists.SelectedItem = field.CodeListLoop?.CodeList ?? string.Empty;
            lists.SelectedIndexChanged += (s, e) =>
                field.CodeListLoop = string.IsNullOrEmpty(lists.SelectedItem as string) ? null : new CodeListLoop((string)lists.SelectedItem);
            _properties.Controls.Add(lists);
            // Has no effect in the viewer, where the properties tab is removed.
            SelectTabPage(ePage.Properties);
        }

        #endregion
    }
}
