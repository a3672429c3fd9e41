/*
 * Shows a modal dialog for choosing trim articles (window cill, cover, flashing, middle trims,
 * wall) for the edges of a generated trims scene. The constructor opens an edge type named in the
 * configuration. It then runs a background initialisation that builds the scene and the five
 * candidate lists, and wires one list box, text box, label and apply button per trim type into
 * `_typeObjects`. Picking edges in the main view syncs the lists with the edges' current values.
 * Applying a type writes a side-resolved code into every selected edge and regenerates them
 * through a second background worker. A small preview view shows the article under the cursor.
 */
using HGraphicsViewer;
using Kernel.dotnet;
using Kernel.dotnet.BackWorker;
using Kernel.dotnet.Trims;
using ScenePlugins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Presentation.Winforms.Forms {
    // Presentation.Winforms.ListBox, of the enclosing namespace, would hide the Windows Forms list.
    using ListBox = System.Windows.Forms.ListBox;

    public class TrimsViewer : Form {
        /// <summary>
        /// Edge type opened in the constructor and released when the form closes.
        /// </summary>
        private HP_EdgeTypePtr _edge;
        private List<HN_ContentItem> _coversList;
        private List<HN_ContentItem> _flashingsList;
        private List<HN_ContentItem> _windowCillsList;
        private List<HN_ContentItem> _middleTrimsList;
        private List<HN_ContentItem> _wallsList;

        /// <summary>
        /// Assigning a list refills its list box from scratch; null leaves the box empty. The other
        /// four list properties follow the same pattern.
        /// </summary>
        public List<HN_ContentItem> CoversList {
            get { return _coversList; }
            set {
                _coversList = value;
                lbCovers.Items.Clear();

                if (_coversList != null)
                    foreach (var elem in _coversList)
                        lbCovers.Items.Add(elem);
            }
        }

        public List<HN_ContentItem> FlashingsList {
            get { return _flashingsList; }
            set {
                _flashingsList = value;
                lbFlashings.Items.Clear();

                if (_flashingsList != null)
                    foreach (var elem in _flashingsList)
                        lbFlashings.Items.Add(elem);
            }
        }

        public List<HN_ContentItem> WindowCillsList {
            get { return _windowCillsList; }
            set {
                _windowCillsList = value;
                lbWindowCills.Items.Clear();

                if (_windowCillsList != null)
                    foreach (var elem in _windowCillsList)
                        lbWindowCills.Items.Add(elem);
            }
        }

        public List<HN_ContentItem> MiddleTrimsList {
            get { return _middleTrimsList; }
            set {
                _middleTrimsList = value;
                lbMiddleTrims.Items.Clear();

                if (_middleTrimsList != null)
                    foreach (var elem in _middleTrimsList)
                        lbMiddleTrims.Items.Add(elem);
            }
        }


        public List<HN_ContentItem> WallsList {
            get { return _wallsList; }
            set {
                _wallsList = value;
                lbWalls.Items.Clear();

                if (_wallsList != null)
                    foreach (var elem in _wallsList)
                        lbWalls.Items.Add(elem);
            }
        }

        /// <summary>
        /// False when the configured edge type could not be opened, because the constructor returns
        /// before the flag is set.
        /// </summary>
        public bool Initialized {
            get { return _initialized; }
        }

        /// <summary>
        /// `_preview` holds the single-article preview scene, while `_trims` holds the edges that
        /// are selected and regenerated.
        /// </summary>
        private HN_TrimsPreview _preview = new HN_TrimsPreview();
        private HN_TrimsScene _trims = new HN_TrimsScene();
        private HN_Localization _loc = new HN_Localization("TRIMS");
        /// <summary>
        /// `_locVarName` translates into the data language, and `_locVarNameDev` is searched for
        /// the raw configured variable name to find its message index.
        /// </summary>
        private HN_Localization _locVarName = new HN_Localization("VAR_NAME", HN_UserConfiguration.GetInstance().GetDataLanguage());
        private HN_Localization _locVarNameDev = new HN_Localization("VAR_NAME", eLanguageCode._UNKNOWN_);

        private bool _initialized = false;
        /// <summary>
        /// Set while `evSelection` changes list selections in code, so each resulting
        /// selection-change event skips the preview update.
        /// </summary>
        private bool _disablePreview = false;
        /// <summary>
        /// Number of edges selected in the main view; `getFinalCode` resolves variable codes only
        /// when it is at least 1.
        /// </summary>
        private int _nbItemsSelected = 0;
        private eTrimsEdgeSide _sideSelected;
        /// <summary>
        /// Last applied or loaded article per trim type, indexed by the `eTrimsType` number. A list
        /// selection that differs from it marks that type as modified.
        /// </summary>
        private HN_ContentItem[] _selectedType = new HN_ContentItem[5];
        /// <summary>
        /// Slots are filled in `launchWorkerInitialize` and read back by casting an `eTrimsType` to
        /// int, so each slot's position must equal that enum value's number.
        /// </summary>
        TrimsTypeObjects[] _typeObjects = new TrimsTypeObjects[5];
        private H_VariableExpressionListPtr _veList;
        private bool _fromJobItem;

        public TrimsViewer(bool fromJobItem, H_VariableExpressionListPtr veList) {
            string edgeRef = HN_ConfigurationFile.GetINIString("TRIMS", "EdgeReference", "W/Auto_Trims");
            _edge = HP_EdgeTypePtr.OpenHP(edgeRef);

            // On failure the form asks to close itself and skips all further setup, including
            // `InitializeComponent`.
            if (_edge == null) {
                MessageBox.Show(_loc.Translate(47, "__Generic edge type ('{0}') not found", edgeRef));
                Close();
                return;
            }

            _veList = veList;
            _fromJobItem = fromJobItem;

            InitializeComponent();
            Icon = HN_Utils.GetBrandIcon();
            translateUI();

            // The trim type stored in each Tag lets the shared list and button handlers know which
            // type raised the event.
            lbCovers.Tag = btnValidateCover.Tag = eTrimsType._COVER;
            lbFlashings.Tag = btnValidateFlashing.Tag = eTrimsType._FLASHING;
            lbWindowCills.Tag = btnValidateWindowCill.Tag = eTrimsType._WINDOW_CILL;
            lbMiddleTrims.Tag = btnValidateMiddleTrims.Tag = eTrimsType._MIDDLE_TRIMS;
            lbWalls.Tag = btnValidateWall.Tag = eTrimsType._WALL;

            // Apply buttons stay off until a list selection differs from the stored choice for its
            // type.
            btnValidateCover.Enabled = false;
            btnValidateFlashing.Enabled = false;
            btnValidateMiddleTrims.Enabled = false;
            btnValidateWindowCill.Enabled = false;
            btnValidateWall.Enabled = false;

            // Must follow `InitializeComponent`, because it fills the list boxes and attaches the
            // scenes to the viewer controls.
            launchWorkerInitialize();

            _initialized = true;
        }

        /// <summary>
        /// Writes the trims scene's values into the caller's variable list, typically after the
        /// dialog closes with OK.
        /// </summary>
        public void SaveIntoList(H_VariableExpressionListPtr veList) {
            _trims.SaveIntoList(veList);
        }

        /// <summary>
        /// Overwrites the designer's placeholder texts and tooltips, then clears the preview label.
        /// </summary>
        private void translateUI() {
            Text = _loc.Translate(20, "__Trims viewer");
            lLengthArticlePreview.Text = _loc.Translate(21, "__Length Article preview");
            gbSettings.Text = _loc.Translate(22, "__Settings");
            lWindowCill.Text = _loc.Translate(23, "__Window cill");
            lFlashing.Text = _loc.Translate(24, "__Flashing");
            lCover.Text = _loc.Translate(25, "__Cover");
            lMiddleTrims.Text = _loc.Translate(26, "__Middle Trims");
            lWall.Text = _loc.Translate(27, "__Wall");
            btnApplyAll.Text = _loc.Translate(28, "__Apply all");
            btnOK.Text = _loc.Translate(29, "__OK");
            btnCancel.Text = _loc.Translate(30, "__Cancel");

            tTValidateButton.ToolTipTitle = _loc.Translate(31, "__Modification detected");
            tTValidateButton.SetToolTip(btnValidateWindowCill, _loc.Translate(32, "__Apply new Window cill"));
            tTValidateButton.SetToolTip(btnValidateCover, _loc.Translate(33, "__Apply new Cover"));
            tTValidateButton.SetToolTip(btnValidateFlashing, _loc.Translate(34, "__Apply new Flashing"));
            tTValidateButton.SetToolTip(btnValidateMiddleTrims, _loc.Translate(35, "__Apply new Middle trims"));
            tTValidateButton.SetToolTip(btnValidateWall, _loc.Translate(36, "__Apply new Wall"));
            tTValidateButton.SetToolTip(btnApplyAll, _loc.Translate(50, "__Apply all modification made"));

            tTAll.SetToolTip(btnResetZoom, _loc.Translate(46, "__Reset zoom"));

            TranslateLenghtArticleID();
        }

        /// <summary>
        /// Inserts the article into the preview scene, which returns a display name or null. With a
        /// name the preview zooms to fit it; with null the label shows "None".
        /// </summary>
        private void TranslateLenghtArticleID(string id = null) {
            string selectedItem = _preview.InsertElementInScene(id);

            if (selectedItem != null) {
                lLengthArticleId.Text = _loc.Translate(37, "__Viewing '{0}'", selectedItem);
                gvcPreview.ZoomAll();
            }
            else {
                lLengthArticleId.Text = _loc.Translate(45, "__None");
                gvcPreview.Refresh();
            }
        }

        /// <summary>
        /// A null element clears the preview. Otherwise the element is resolved for
        /// `_sideSelected`, the side of the first selected edge.
        /// </summary>
        private void updatePreview(eTrimsType type, HN_ContentItem elem) {
            string finalCode = null;
            if (elem != null){
                finalCode = getFinalCode(elem.Id, type, _sideSelected);
            }

            TranslateLenghtArticleID(finalCode);
        }

        /// <summary>
        /// Apply-all is enabled exactly when at least one per-type apply button is enabled.
        /// </summary>
        private void refreshButtonApplyAllState() {
            btnApplyAll.Enabled = btnValidateCover.Enabled || btnValidateFlashing.Enabled || btnValidateMiddleTrims.Enabled ||
                                  btnValidateWindowCill.Enabled || btnValidateWall.Enabled;
        }

        /// <summary>
        /// Returns the code to write for a trim type on a given edge side. A fixed article returns
        /// its full text, a "none" id returns "". A variable id reads the INI key in section TRIMS
        /// named by the type and side enum names joined together. That name is prefixed with "$"
        /// and replaced by its data-language translation when the unlocalised table knows it.
        /// Example: configured value V with index 7 gives "$" plus the translation of message 7.
        /// </summary>
        private string getFinalCode(HN_PermanentDataId code, eTrimsType type, eTrimsEdgeSide side) {
            var finalCode = "";

            if (code.IsVariable()) {
                // A variable code resolves for the side asked for, so launchWorkerGenerate gets
                // each edge's own side.
                if (_nbItemsSelected >= 1) {
                    var trimsConfig = HN_ConfigurationFile.GetINIString("TRIMS", String.Format("{0}{1}", type, side), "");
                    int index2 = _locVarNameDev.SearchID(trimsConfig);
                    finalCode = String.Format("${0}", trimsConfig);

                    if (index2 != -1)
                        finalCode = String.Format("${0}", _locVarName.Translate(index2, String.Format("__{0}", trimsConfig)));
                }
            }
            else if (!code.IsNot()) {
                // Reached for ids that are neither variable nor "none".
                finalCode = code.FullText();
            }

            return finalCode;
        }

        /// <summary>
        /// Applies the list selections to every selected edge and regenerates them. A typeIndex of
        /// -1 covers all five types, and any other value only that type. Every covered type that
        /// has a selection is written, even if it matches the stored choice.
        /// </summary>
        private void launchWorkerGenerate(int typeIndex) {
            var itemsSelected = _trims.GetSelectedItems();

            if (itemsSelected.Count == 0) {
                MessageBox.Show(_loc.Translate(38, "__You must select at least one edge"));
                return;
            }

            // Iterates the five trim types by their numeric enum values.
            for (var i = 0; i < 5; i++) {
                var type = (eTrimsType)i;

                if (typeIndex == -1 || typeIndex == i) {
                    if (_typeObjects[(int)type].LB.SelectedItem != null) {
                        var elem = (_typeObjects[(int)type].LB.SelectedItem as HN_ContentItem);
                        var code = elem.Id.FullText();

                        _typeObjects[(int)type].L.ForeColor = Color.Black;
                        // Variable articles are shown as "<inherited>" because their real code
                        // depends on each edge's side.
                        _typeObjects[(int)type].TB.Text = HN_PermanentDataId.IsVariable(code) ? String.Format("<{0}>", _loc.Translate(44, "__inherited")) : code;
                        _typeObjects[(int)type].BTN.Enabled = false;
                        // Recording the element here makes later selection-change events treat it
                        // as unmodified, so the label stays black and the button off.
                        _selectedType[(int)type] = elem;

                        foreach (var trim in itemsSelected) {
                            // Each edge gets the code resolved for its own side, so one variable
                            // choice can yield different codes on different edges.
                            trim.UpdateValue(type, getFinalCode(elem.Id, type, trim.GetSide()));
                        }
                    }
                }
            }

            // `ShowDialog` blocks until the generate worker finishes, so the zoom and button
            // refresh see the regenerated scene.
            var dlgProgress = new Dlg_WF_ProgressBar();
            var worker = new HN_TrimsGenerateBKWorker(_trims, itemsSelected);
            dlgProgress.Worker = worker;
            dlgProgress.SetMaximum(100);
            dlgProgress.ShowDialog();

            gvcTrims.ZoomAll();
            refreshButtonApplyAllState();
        }

        /// <summary>
        /// Apply button of one type; the trim type comes from the button's Tag.
        /// </summary>
        private void evValidateLengthArticle(object sender, EventArgs e) {
            var btn = (sender as Button);
            var type = ((eTrimsType)btn.Tag);

            launchWorkerGenerate((int)type);
        }

        private void evApplyAll(object sender, EventArgs e) {
            launchWorkerGenerate(-1);
        }

        /// <summary>
        /// Ignores events raised before the constructor finished and events with no selection.
        /// Otherwise it marks the type red and enables its apply button when the selection differs
        /// by reference from the stored element.
        /// </summary>
        private void evListSelectionChanged(object sender, EventArgs e) {
            var lb = sender as ListBox;

            if (lb.SelectedItem != null) {
                if (_initialized){
                    var type = ((eTrimsType) lb.Tag);
                    var elem = (lb.SelectedItem as HN_ContentItem);

                    if (!_disablePreview){
                        updatePreview(type, elem);
                    }

                    var modified = (elem != _selectedType[(int) type]);
                    _typeObjects[(int)type].BTN.Enabled = modified;
                    _typeObjects[(int)type].L.ForeColor = modified ? Color.Red : Color.Black;
                    refreshButtonApplyAllState();
                }
            }
        }

        private void evGraphicResized(object sender, EventArgs e) {
            gvcTrims.ZoomAll();
        }

        /// <summary>
        /// Raised by the main view's selection plugin. It loads the selected edges' current values
        /// into the five lists, or clears them when nothing is selected.
        /// </summary>
        private void evSelection(object sender, EventArgs e) {
            var selection = _trims.GetSelectedItems();
            _nbItemsSelected = selection.Count;
            gbSettings.Enabled = selection.Count > 0;
            btnApplyAll.Enabled = false;

            _disablePreview = true;

            if (selection.Count > 0) {
                // One flag per trim type, cleared as soon as any selected edge's value differs
                // from the first edge's value.
                var match = Enumerable.Repeat(true, 5).ToArray();
                HGM_TrimsGroupPtr tsFirst = null;

                foreach (var ts in selection) {
                    if (tsFirst == null) {
                        // The first edge also fixes the side used for previews.
                        _sideSelected = ts.GetSide();
                        tsFirst = ts;
                    }
                    else {
                        for (int i = 0; i < 5; i++) {
                            match[i] = match[i] && areCodesSame(tsFirst.GetValue((eTrimsType)i), ts.GetValue((eTrimsType)i));
                        }
                    }
                }

                for (int i = 0; i < 5; i++) {
                    // The stored element is assigned before the list box's `SelectedItem`. The
                    // selection-change event that follows therefore sees no modification, and the
                    // type keeps a black label and a disabled button.
                    _typeObjects[i].LB.SelectedItem = _selectedType[i] = !match[i] ? null : GetElementById(_typeObjects[i].List, tsFirst.GetValue((eTrimsType)i));
                    // A null stored element comes from differing values or a value absent from the
                    // list, and both show "<different>".
                    _typeObjects[i].TB.Text = _selectedType[i] != null ? _selectedType[i].Id.FullText() : String.Format("<{0}>", _loc.Translate(39, "__different"));
                }
            }
            else {
                for (int i = 0; i < 5; i++) {
                    _typeObjects[i].LB.SelectedItem = _selectedType[i] = null;
                    _typeObjects[i].TB.Text = "";
                }
            }

            _disablePreview = false;
            // Clears the preview, since the previously previewed article may not belong to the new
            // selection.
            updatePreview(eTrimsType._COVER, null);
        }


        /// <summary>
        /// Any two variable codes count as equal, because they resolve per side. So "$A" and "$B"
        /// match, while "X1" and "X2" do not.
        /// </summary>
        private bool areCodesSame(string code1, string code2) {
            if (HN_PermanentDataId.IsVariable(code1) && HN_PermanentDataId.IsVariable(code2)) {
                return true;
            }
            return code1 == code2;
        }

        /// <summary>
        /// Returns the first element that matches: an empty or null id matches a "none" element, a
        /// variable id matches the first variable element, and any id matches an element with the
        /// same full text. Returns null when none match.
        /// </summary>
        private HN_ContentItem GetElementById(List<HN_ContentItem> list, string id) {
            foreach (HN_ContentItem elem in list) {
                if (String.IsNullOrEmpty(id) && elem.Id.IsNot()){
                    return elem;
                }
                if (HN_PermanentDataId.IsVariable(id) && elem.Id.IsVariable()) {
                    return elem;
                }
                if (elem.Id.FullText() == id) {
                    return elem;
                }
            }

            return null;
        }

        private void evListDrawItem(object sender, DrawItemEventArgs e) {
            var listBox = (sender as ListBox);
            if (listBox == null || e.Index < 0) return;

            // List Box does not change by itself the focus's color whether the list is the focused one or not
            // Therefore we change it manually
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
                var Color = listBox.Focused ? e.BackColor : System.Drawing.Color.SkyBlue;
                // Dropping the Selected flag makes `DrawBackground` paint with the colour passed
                // in rather than the system highlight. The selected item of an unfocused list is
                // thus drawn sky blue.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color);
            }

            e.DrawBackground();

            // Items are drawn with a label that depends on the id: "None", "<inherited>" or the
            // item's own text.
            var elem = listBox.Items[e.Index] as HN_ContentItem;
            var text = elem.ToString();

            if (elem.Id.IsNot()) {
                text = _loc.Translate(45, "__None");
            }
            else if (elem.Id.IsVariable()) {
                text = string.Format("<{0}>", _loc.Translate(44, "__inherited"));
            }

            e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Bound to Enter, so moving into a list previews its current selection.
        /// </summary>
        private void evListGotFocus(object sender, EventArgs e) {
            var lb = sender as ListBox;

            if (lb.SelectedItem != null) {
                if (_initialized) {
                    var type = ((eTrimsType)lb.Tag);
                    updatePreview(type, (HN_ContentItem)lb.SelectedItem);
                }
            }
        }

        /// <summary>
        /// With `OwnerDrawFixed` the list box uses `ItemHeight` and does not raise `MeasureItem`,
        /// so this empty handler has no effect.
        /// </summary>
        private void evListMesureItem(object sender, MeasureItemEventArgs e) {
        }

        /// <summary>
        /// Double-clicking a list applies that list's trim type, like its apply button.
        /// </summary>
        private void evListDoubleClicked(object sender, MouseEventArgs e) {
            var lb = sender as ListBox;
            var type = ((eTrimsType)lb.Tag);

            launchWorkerGenerate((int)type);
        }

        private void evResetZoom(object sender, EventArgs e) {
            gvcTrims.ZoomAll();
        }

        /// <summary>
        /// Releases the edge type obtained with `OpenHP` in the constructor.
        /// </summary>
        private void evFormClosing(object sender, FormClosingEventArgs e) {
            if (_edge != null)
                _edge.Release();
        }

        /// <summary>
        /// Sets the scrollable width to the widest item's measured `ToString` text, so the
        /// horizontal scrollbar can reach it.
        /// </summary>
        private void resizeListBoxHorizontal(ListBox lb) {
            int maxWidth = 0;

            for (var i = 0; i < lb.Items.Count; i++) {
                var label = lb.Items[i].ToString();
                int textWidth = TextRenderer.MeasureText(label, lb.Font).Width;

                if (textWidth > maxWidth)
                    maxWidth = textWidth;
            }

            lb.HorizontalExtent = maxWidth;
        }

        /// <summary>
        /// Builds the trims scene from the edge type and variable list in a background worker
        /// behind a modal progress dialog. The scenes, lists and type slots are set up only after
        /// it returns.
        /// </summary>
        private void launchWorkerInitialize() {
            var dlgProgress = new Dlg_WF_ProgressBar();
            var worker = new HN_TrimsInitBKWorker(_trims, _edge, _veList);
            var selectionPlugin = new SelectionPlugin(true);

            worker.SetFromJobItem(_fromJobItem);
            dlgProgress.Worker = worker;
            dlgProgress.SetMaximum(100);
            dlgProgress.ShowDialog();

            //Attaching a selection to the scene
            selectionPlugin.OnSelected += evSelection;
            // Only the main view gets the selection plugin, and the preview view keeps no plugins.
            gvcTrims.SetScene(_trims.GetScene());
            gvcTrims.PluginManager.Clear();
            gvcTrims.PluginManager.Add(selectionPlugin);
            gvcTrims.PluginManager.SavePluginsEnabled();
            gvcTrims.ZoomAll();

            gvcPreview.SetScene(_preview.GetScene());
            gvcPreview.PluginManager.Clear();
            gvcPreview.PluginManager.SavePluginsEnabled();

            // Each property setter fills its list box, and the widths are measured afterwards.
            CoversList = worker.CoversList;
            FlashingsList = worker.FlashingsList;
            WindowCillsList = worker.WindowCillsList;
            MiddleTrimsList = worker.MiddleTrimsList;
            WallsList = worker.WallsList;

            resizeListBoxHorizontal(lbCovers);
            resizeListBoxHorizontal(lbFlashings);
            resizeListBoxHorizontal(lbWindowCills);
            resizeListBoxHorizontal(lbMiddleTrims);
            resizeListBoxHorizontal(lbWalls);

            // These slots are indexed by `eTrimsType` number; they capture the list instances just
            // assigned.
            _typeObjects[0] = new TrimsTypeObjects(lbWindowCills, tbWindowCill, lWindowCill, btnValidateWindowCill, WindowCillsList);
            _typeObjects[1] = new TrimsTypeObjects(lbCovers, tbCover, lCover, btnValidateCover, CoversList);
            _typeObjects[2] = new TrimsTypeObjects(lbFlashings, tbFlashing, lFlashing, btnValidateFlashing, FlashingsList);
            _typeObjects[3] = new TrimsTypeObjects(lbMiddleTrims, tbMiddleTrims, lMiddleTrims, btnValidateMiddleTrims, MiddleTrimsList);
            _typeObjects[4] = new TrimsTypeObjects(lbWalls, tbWall, lWall, btnValidateWall, WallsList);
        }

        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private Button btnCancel;
        private Button btnOK;
        private HGraphicsViewerControl gvcTrims;
        private GroupBox gbSettings;
        private TableLayoutPanel tSettings;
        private Label lCover;
        private Label lMiddleTrims;
        private Label lWindowCill;
        private Label lFlashing;
        private ListBox lbCovers;
        private ListBox lbFlashings;
        private ListBox lbMiddleTrims;
        private ListBox lbWindowCills;
        private SplitContainer spMainContainer;
        private Panel pPreview;
        private Label lLengthArticlePreview;
        private HGraphicsViewerControl gvcPreview;
        private Panel pWindowCill;
        private Button btnValidateWindowCill;
        private TextBox tbWindowCill;
        private Panel pFlashing;
        private TextBox tbFlashing;
        private Button btnValidateFlashing;
        private Panel pCover;
        private TextBox tbCover;
        private Button btnValidateCover;
        private Panel pMiddleTrims;
        private TextBox tbMiddleTrims;
        private Button btnValidateMiddleTrims;
        private ImageList imageList1;
        private ToolTip tTValidateButton;
        private Button btnApplyAll;
        private Label lLengthArticleId;
        private Label lWall;
        private ListBox lbWalls;
        private Panel pWall;
        private TextBox tbWall;
        private Button btnValidateWall;
        private Button btnResetZoom;
        private ToolTip tTAll;

        /// <summary>
        /// Builds the layout: the main trims view and preview panel sit above a settings grid. The
        /// grid has window cill in column 0, flashing in 1, middle trims and wall in 2, and cover
        /// in 3. All list boxes are owner-drawn and share the same handlers, and the "__" texts are
        /// replaced by `translateUI`.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TrimsViewer));
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.gbSettings = new GroupBox();
            this.tSettings = new TableLayoutPanel();
            this.lbWalls = new ListBox();
            this.pWall = new Panel();
            this.tbWall = new TextBox();
            this.btnValidateWall = new Button();
            this.imageList1 = new ImageList(this.components);
            this.pCover = new Panel();
            this.tbCover = new TextBox();
            this.btnValidateCover = new Button();
            this.pMiddleTrims = new Panel();
            this.tbMiddleTrims = new TextBox();
            this.btnValidateMiddleTrims = new Button();
            this.pFlashing = new Panel();
            this.tbFlashing = new TextBox();
            this.btnValidateFlashing = new Button();
            this.lFlashing = new Label();
            this.lMiddleTrims = new Label();
            this.lbFlashings = new ListBox();
            this.lbMiddleTrims = new ListBox();
            this.lCover = new Label();
            this.lWindowCill = new Label();
            this.lbCovers = new ListBox();
            this.lbWindowCills = new ListBox();
            this.pWindowCill = new Panel();
            this.tbWindowCill = new TextBox();
            this.btnValidateWindowCill = new Button();
            this.lWall = new Label();
            this.spMainContainer = new SplitContainer();
            this.btnResetZoom = new Button();
            this.gvcTrims = new HGraphicsViewerControl();
            this.pPreview = new Panel();
            this.lLengthArticleId = new Label();
            this.gvcPreview = new HGraphicsViewerControl();
            this.lLengthArticlePreview = new Label();
            this.tTValidateButton = new ToolTip(this.components);
            this.btnApplyAll = new Button();
            this.tTAll = new ToolTip(this.components);
            this.gbSettings.SuspendLayout();
            this.tSettings.SuspendLayout();
            this.pWall.SuspendLayout();
            this.pCover.SuspendLayout();
            this.pMiddleTrims.SuspendLayout();
            this.pFlashing.SuspendLayout();
            this.pWindowCill.SuspendLayout();
            ((ISupportInitialize)(this.spMainContainer)).BeginInit();
            this.spMainContainer.Panel1.SuspendLayout();
            this.spMainContainer.Panel2.SuspendLayout();
            this.spMainContainer.SuspendLayout();
            this.pPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(876, 695);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "__Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(957, 695);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "__OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.tSettings);
            this.gbSettings.Dock = DockStyle.Fill;
            this.gbSettings.Enabled = false;
            this.gbSettings.Location = new Point(0, 0);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new Size(1020, 273);
            this.gbSettings.TabIndex = 6;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "__Settings";
            // 
            // tSettings
            // 
            this.tSettings.ColumnCount = 4;
            this.tSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tSettings.Controls.Add(this.lbWalls, 2, 5);
            this.tSettings.Controls.Add(this.pWall, 2, 4);
            this.tSettings.Controls.Add(this.pCover, 3, 1);
            this.tSettings.Controls.Add(this.pMiddleTrims, 2, 1);
            this.tSettings.Controls.Add(this.pFlashing, 1, 1);
            this.tSettings.Controls.Add(this.lFlashing, 1, 0);
            this.tSettings.Controls.Add(this.lMiddleTrims, 2, 0);
            this.tSettings.Controls.Add(this.lbFlashings, 1, 2);
            this.tSettings.Controls.Add(this.lbMiddleTrims, 2, 2);
            this.tSettings.Controls.Add(this.lCover, 3, 0);
            this.tSettings.Controls.Add(this.lWindowCill, 0, 0);
            this.tSettings.Controls.Add(this.lbCovers, 3, 2);
            this.tSettings.Controls.Add(this.lbWindowCills, 0, 2);
            this.tSettings.Controls.Add(this.pWindowCill, 0, 1);
            this.tSettings.Controls.Add(this.lWall, 2, 3);
            this.tSettings.Dock = DockStyle.Fill;
            this.tSettings.Location = new Point(3, 16);
            this.tSettings.Name = "tSettings";
            this.tSettings.RowCount = 6;
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle());
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle());
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tSettings.Size = new Size(1014, 254);
            this.tSettings.TabIndex = 0;
            // 
            // lbWalls
            // 
            this.lbWalls.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbWalls.DrawMode = DrawMode.OwnerDrawFixed;
            this.lbWalls.FormattingEnabled = true;
            this.lbWalls.HorizontalScrollbar = true;
            this.lbWalls.IntegralHeight = false;
            this.lbWalls.ItemHeight = 16;
            this.lbWalls.Location = new Point(509, 176);
            this.lbWalls.Name = "lbWalls";
            this.lbWalls.Size = new Size(247, 75);
            this.lbWalls.TabIndex = 24;
            this.lbWalls.DrawItem += new DrawItemEventHandler(this.evListDrawItem);
            this.lbWalls.MeasureItem += new MeasureItemEventHandler(this.evListMesureItem);
            this.lbWalls.SelectedIndexChanged += new EventHandler(this.evListSelectionChanged);
            this.lbWalls.Enter += new EventHandler(this.evListGotFocus);
            this.lbWalls.MouseDoubleClick += new MouseEventHandler(this.evListDoubleClicked);
            // 
            // pWall
            // 
            this.pWall.AutoSize = true;
            this.pWall.Controls.Add(this.tbWall);
            this.pWall.Controls.Add(this.btnValidateWall);
            this.pWall.Dock = DockStyle.Fill;
            this.pWall.Location = new Point(506, 153);
            this.pWall.Margin = new Padding(0);
            this.pWall.Name = "pWall";
            this.pWall.Padding = new Padding(3, 0, 3, 0);
            this.pWall.Size = new Size(253, 20);
            this.pWall.TabIndex = 23;
            // 
            // tbWall
            // 
            this.tbWall.Dock = DockStyle.Fill;
            this.tbWall.Enabled = false;
            this.tbWall.Location = new Point(3, 0);
            this.tbWall.Name = "tbWall";
            this.tbWall.Size = new Size(227, 20);
            this.tbWall.TabIndex = 0;
            // 
            // btnValidateWall
            // 
            this.btnValidateWall.Dock = DockStyle.Right;
            this.btnValidateWall.ImageIndex = 0;
            this.btnValidateWall.ImageList = this.imageList1;
            this.btnValidateWall.Location = new Point(230, 0);
            this.btnValidateWall.Name = "btnValidateWall";
            this.btnValidateWall.Size = new Size(20, 20);
            this.btnValidateWall.TabIndex = 1;
            this.tTValidateButton.SetToolTip(this.btnValidateWall, "__Apply new wall");
            this.btnValidateWall.UseVisualStyleBackColor = true;
            this.btnValidateWall.Click += new EventHandler(this.evValidateLengthArticle);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Check-32.png");
            this.imageList1.Images.SetKeyName(1, "Collapse-16.png");
            this.imageList1.Images.SetKeyName(2, "View-all-16.png");
            // 
            // pCover
            // 
            this.pCover.AutoSize = true;
            this.pCover.Controls.Add(this.tbCover);
            this.pCover.Controls.Add(this.btnValidateCover);
            this.pCover.Dock = DockStyle.Fill;
            this.pCover.Location = new Point(759, 20);
            this.pCover.Margin = new Padding(0);
            this.pCover.Name = "pCover";
            this.pCover.Padding = new Padding(3, 0, 3, 0);
            this.pCover.Size = new Size(255, 20);
            this.pCover.TabIndex = 20;
            // 
            // tbCover
            // 
            this.tbCover.Dock = DockStyle.Fill;
            this.tbCover.Enabled = false;
            this.tbCover.Location = new Point(3, 0);
            this.tbCover.Name = "tbCover";
            this.tbCover.Size = new Size(229, 20);
            this.tbCover.TabIndex = 0;
            // 
            // btnValidateCover
            // 
            this.btnValidateCover.Dock = DockStyle.Right;
            this.btnValidateCover.ImageIndex = 0;
            this.btnValidateCover.ImageList = this.imageList1;
            this.btnValidateCover.Location = new Point(232, 0);
            this.btnValidateCover.Name = "btnValidateCover";
            this.btnValidateCover.Size = new Size(20, 20);
            this.btnValidateCover.TabIndex = 1;
            this.tTValidateButton.SetToolTip(this.btnValidateCover, "__Apply new cover");
            this.btnValidateCover.UseVisualStyleBackColor = true;
            this.btnValidateCover.Click += new EventHandler(this.evValidateLengthArticle);
            // 
            // pMiddleTrims
            // 
            this.pMiddleTrims.AutoSize = true;
            this.pMiddleTrims.Controls.Add(this.tbMiddleTrims);
            this.pMiddleTrims.Controls.Add(this.btnValidateMiddleTrims);
            this.pMiddleTrims.Dock = DockStyle.Fill;
            this.pMiddleTrims.Location = new Point(506, 20);
            this.pMiddleTrims.Margin = new Padding(0);
            this.pMiddleTrims.Name = "pMiddleTrims";
            this.pMiddleTrims.Padding = new Padding(3, 0, 3, 0);
            this.pMiddleTrims.Size = new Size(253, 20);
            this.pMiddleTrims.TabIndex = 20;
            // 
            // tbMiddleTrims
            // 
            this.tbMiddleTrims.Dock = DockStyle.Fill;
            this.tbMiddleTrims.Enabled = false;
            this.tbMiddleTrims.Location = new Point(3, 0);
            this.tbMiddleTrims.Name = "tbMiddleTrims";
            this.tbMiddleTrims.Size = new Size(227, 20);
            this.tbMiddleTrims.TabIndex = 0;
            // 
            // btnValidateMiddleTrims
            // 
            this.btnValidateMiddleTrims.Dock = DockStyle.Right;
            this.btnValidateMiddleTrims.ImageIndex = 0;
            this.btnValidateMiddleTrims.ImageList = this.imageList1;
            this.btnValidateMiddleTrims.Location = new Point(230, 0);
            this.btnValidateMiddleTrims.Name = "btnValidateMiddleTrims";
            this.btnValidateMiddleTrims.Size = new Size(20, 20);
            this.btnValidateMiddleTrims.TabIndex = 1;
            this.tTValidateButton.SetToolTip(this.btnValidateMiddleTrims, "__Apply new middle trims");
            this.btnValidateMiddleTrims.UseVisualStyleBackColor = true;
            this.btnValidateMiddleTrims.Click += new EventHandler(this.evValidateLengthArticle);
            // 
            // pFlashing
            // 
            this.pFlashing.AutoSize = true;
            this.pFlashing.Controls.Add(this.tbFlashing);
            this.pFlashing.Controls.Add(this.btnValidateFlashing);
            this.pFlashing.Dock = DockStyle.Fill;
            this.pFlashing.Location = new Point(253, 20);
            this.pFlashing.Margin = new Padding(0);
            this.pFlashing.Name = "pFlashing";
            this.pFlashing.Padding = new Padding(3, 0, 3, 0);
            this.pFlashing.Size = new Size(253, 20);
            this.pFlashing.TabIndex = 19;
            // 
            // tbFlashing
            // 
            this.tbFlashing.Dock = DockStyle.Fill;
            this.tbFlashing.Enabled = false;
            this.tbFlashing.Location = new Point(3, 0);
            this.tbFlashing.Name = "tbFlashing";
            this.tbFlashing.Size = new Size(227, 20);
            this.tbFlashing.TabIndex = 0;
            // 
            // btnValidateFlashing
            // 
            this.btnValidateFlashing.Dock = DockStyle.Right;
            this.btnValidateFlashing.ImageIndex = 0;
            this.btnValidateFlashing.ImageList = this.imageList1;
            this.btnValidateFlashing.Location = new Point(230, 0);
            this.btnValidateFlashing.Name = "btnValidateFlashing";
            this.btnValidateFlashing.Size = new Size(20, 20);
            this.btnValidateFlashing.TabIndex = 1;
            this.tTValidateButton.SetToolTip(this.btnValidateFlashing, "__Apply new flashing");
            this.btnValidateFlashing.UseVisualStyleBackColor = true;
            this.btnValidateFlashing.Click += new EventHandler(this.evValidateLengthArticle);
            // 
            // lFlashing
            // 
            this.lFlashing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lFlashing.Location = new Point(256, 0);
            this.lFlashing.Name = "lFlashing";
            this.lFlashing.Size = new Size(247, 20);
            this.lFlashing.TabIndex = 9;
            this.lFlashing.Text = "__Flashing";
            this.lFlashing.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lMiddleTrims
            // 
            this.lMiddleTrims.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lMiddleTrims.Location = new Point(509, 0);
            this.lMiddleTrims.Name = "lMiddleTrims";
            this.lMiddleTrims.Size = new Size(247, 20);
            this.lMiddleTrims.TabIndex = 4;
            this.lMiddleTrims.Text = "__Middle Trims";
            this.lMiddleTrims.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbFlashings
            // 
            this.lbFlashings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbFlashings.DrawMode = DrawMode.OwnerDrawFixed;
            this.lbFlashings.FormattingEnabled = true;
            this.lbFlashings.HorizontalScrollbar = true;
            this.lbFlashings.IntegralHeight = false;
            this.lbFlashings.ItemHeight = 16;
            this.lbFlashings.Location = new Point(256, 43);
            this.lbFlashings.Name = "lbFlashings";
            this.tSettings.SetRowSpan(this.lbFlashings, 4);
            this.lbFlashings.Size = new Size(247, 208);
            this.lbFlashings.TabIndex = 15;
            this.lbFlashings.DrawItem += new DrawItemEventHandler(this.evListDrawItem);
            this.lbFlashings.MeasureItem += new MeasureItemEventHandler(this.evListMesureItem);
            this.lbFlashings.SelectedIndexChanged += new EventHandler(this.evListSelectionChanged);
            this.lbFlashings.Enter += new EventHandler(this.evListGotFocus);
            this.lbFlashings.MouseDoubleClick += new MouseEventHandler(this.evListDoubleClicked);
            // 
            // lbMiddleTrims
            // 
            this.lbMiddleTrims.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbMiddleTrims.DrawMode = DrawMode.OwnerDrawFixed;
            this.lbMiddleTrims.FormattingEnabled = true;
            this.lbMiddleTrims.HorizontalScrollbar = true;
            this.lbMiddleTrims.IntegralHeight = false;
            this.lbMiddleTrims.ItemHeight = 16;
            this.lbMiddleTrims.Location = new Point(509, 43);
            this.lbMiddleTrims.Name = "lbMiddleTrims";
            this.lbMiddleTrims.Size = new Size(247, 87);
            this.lbMiddleTrims.TabIndex = 16;
            this.lbMiddleTrims.DrawItem += new DrawItemEventHandler(this.evListDrawItem);
            this.lbMiddleTrims.MeasureItem += new MeasureItemEventHandler(this.evListMesureItem);
            this.lbMiddleTrims.SelectedIndexChanged += new EventHandler(this.evListSelectionChanged);
            this.lbMiddleTrims.Enter += new EventHandler(this.evListGotFocus);
            this.lbMiddleTrims.MouseDoubleClick += new MouseEventHandler(this.evListDoubleClicked);
            // 
            // lCover
            // 
            this.lCover.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lCover.Location = new Point(762, 0);
            this.lCover.Name = "lCover";
            this.lCover.Size = new Size(249, 20);
            this.lCover.TabIndex = 3;
            this.lCover.Text = "__Cover";
            this.lCover.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lWindowCill
            // 
            this.lWindowCill.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lWindowCill.Location = new Point(3, 0);
            this.lWindowCill.Name = "lWindowCill";
            this.lWindowCill.Size = new Size(247, 20);
            this.lWindowCill.TabIndex = 5;
            this.lWindowCill.Text = "__Window Cill";
            this.lWindowCill.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbCovers
            // 
            this.lbCovers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbCovers.DrawMode = DrawMode.OwnerDrawFixed;
            this.lbCovers.FormattingEnabled = true;
            this.lbCovers.HorizontalScrollbar = true;
            this.lbCovers.IntegralHeight = false;
            this.lbCovers.ItemHeight = 16;
            this.lbCovers.Location = new Point(762, 43);
            this.lbCovers.Name = "lbCovers";
            this.tSettings.SetRowSpan(this.lbCovers, 4);
            this.lbCovers.Size = new Size(249, 208);
            this.lbCovers.TabIndex = 14;
            this.lbCovers.DrawItem += new DrawItemEventHandler(this.evListDrawItem);
            this.lbCovers.MeasureItem += new MeasureItemEventHandler(this.evListMesureItem);
            this.lbCovers.SelectedIndexChanged += new EventHandler(this.evListSelectionChanged);
            this.lbCovers.Enter += new EventHandler(this.evListGotFocus);
            this.lbCovers.MouseDoubleClick += new MouseEventHandler(this.evListDoubleClicked);
            // 
            // lbWindowCills
            // 
            this.lbWindowCills.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbWindowCills.DrawMode = DrawMode.OwnerDrawFixed;
            this.lbWindowCills.FormattingEnabled = true;
            this.lbWindowCills.HorizontalScrollbar = true;
            this.lbWindowCills.IntegralHeight = false;
            this.lbWindowCills.ItemHeight = 16;
            this.lbWindowCills.Location = new Point(3, 43);
            this.lbWindowCills.Name = "lbWindowCills";
            this.tSettings.SetRowSpan(this.lbWindowCills, 4);
            this.lbWindowCills.Size = new Size(247, 208);
            this.lbWindowCills.TabIndex = 17;
            this.lbWindowCills.DrawItem += new DrawItemEventHandler(this.evListDrawItem);
            this.lbWindowCills.MeasureItem += new MeasureItemEventHandler(this.evListMesureItem);
            this.lbWindowCills.SelectedIndexChanged += new EventHandler(this.evListSelectionChanged);
            this.lbWindowCills.Enter += new EventHandler(this.evListGotFocus);
            this.lbWindowCills.MouseDoubleClick += new MouseEventHandler(this.evListDoubleClicked);
            // 
            // pWindowCill
            // 
            this.pWindowCill.AutoSize = true;
            this.pWindowCill.Controls.Add(this.tbWindowCill);
            this.pWindowCill.Controls.Add(this.btnValidateWindowCill);
            this.pWindowCill.Dock = DockStyle.Fill;
            this.pWindowCill.Location = new Point(0, 20);
            this.pWindowCill.Margin = new Padding(0);
            this.pWindowCill.Name = "pWindowCill";
            this.pWindowCill.Padding = new Padding(3, 0, 3, 0);
            this.pWindowCill.Size = new Size(253, 20);
            this.pWindowCill.TabIndex = 18;
            // 
            // tbWindowCill
            // 
            this.tbWindowCill.Dock = DockStyle.Fill;
            this.tbWindowCill.Enabled = false;
            this.tbWindowCill.Location = new Point(3, 0);
            this.tbWindowCill.Name = "tbWindowCill";
            this.tbWindowCill.Size = new Size(227, 20);
            this.tbWindowCill.TabIndex = 0;
            // 
            // btnValidateWindowCill
            // 
            this.btnValidateWindowCill.Dock = DockStyle.Right;
            this.btnValidateWindowCill.ImageIndex = 0;
            this.btnValidateWindowCill.ImageList = this.imageList1;
            this.btnValidateWindowCill.Location = new Point(230, 0);
            this.btnValidateWindowCill.Name = "btnValidateWindowCill";
            this.btnValidateWindowCill.Size = new Size(20, 20);
            this.btnValidateWindowCill.TabIndex = 1;
            this.tTValidateButton.SetToolTip(this.btnValidateWindowCill, "__Apply new window cill");
            this.btnValidateWindowCill.UseVisualStyleBackColor = true;
            this.btnValidateWindowCill.Click += new EventHandler(this.evValidateLengthArticle);
            // 
            // lWall
            // 
            this.lWall.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lWall.Location = new Point(509, 133);
            this.lWall.Name = "lWall";
            this.lWall.Size = new Size(247, 20);
            this.lWall.TabIndex = 21;
            this.lWall.Text = "__Wall";
            this.lWall.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // spMainContainer
            // 
            this.spMainContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.spMainContainer.Location = new Point(12, 12);
            this.spMainContainer.Name = "spMainContainer";
            this.spMainContainer.Orientation = Orientation.Horizontal;
            this.spMainContainer.Panel1.Controls.Add(this.btnResetZoom);
            this.spMainContainer.Panel1.Controls.Add(this.gvcTrims);
            this.spMainContainer.Panel1.Controls.Add(this.pPreview);
            this.spMainContainer.Panel2.Controls.Add(this.gbSettings);
            this.spMainContainer.Panel2MinSize = 270;
            this.spMainContainer.Size = new Size(1020, 677);
            this.spMainContainer.SplitterDistance = 399;
            this.spMainContainer.SplitterWidth = 5;
            this.spMainContainer.TabIndex = 7;
            // 
            // btnResetZoom
            // 
            this.btnResetZoom.ImageIndex = 1;
            this.btnResetZoom.ImageList = this.imageList1;
            this.btnResetZoom.Location = new Point(219, 5);
            this.btnResetZoom.Name = "btnResetZoom";
            this.btnResetZoom.Size = new Size(23, 23);
            this.btnResetZoom.TabIndex = 6;
            this.tTAll.SetToolTip(this.btnResetZoom, "__Reset zoom");
            this.btnResetZoom.UseVisualStyleBackColor = true;
            this.btnResetZoom.Click += new EventHandler(this.evResetZoom);
            // 
            // gvcTrims
            // 
            this.gvcTrims.BackColor = Color.Gray;
            this.gvcTrims.Dock = DockStyle.Fill;
            this.gvcTrims.Location = new Point(213, 0);
            this.gvcTrims.Name = "gvcTrims";
            this.gvcTrims.Size = new Size(807, 399);
            this.gvcTrims.TabIndex = 4;
            this.gvcTrims.Resize += new EventHandler(this.evGraphicResized);
            // 
            // pPreview
            // 
            this.pPreview.Controls.Add(this.lLengthArticleId);
            this.pPreview.Controls.Add(this.gvcPreview);
            this.pPreview.Controls.Add(this.lLengthArticlePreview);
            this.pPreview.Dock = DockStyle.Left;
            this.pPreview.Location = new Point(0, 0);
            this.pPreview.Name = "pPreview";
            this.pPreview.Padding = new Padding(5);
            this.pPreview.Size = new Size(213, 399);
            this.pPreview.TabIndex = 5;
            // 
            // lLengthArticleId
            // 
            this.lLengthArticleId.AutoSize = true;
            this.lLengthArticleId.Location = new Point(8, 231);
            this.lLengthArticleId.Name = "lLengthArticleId";
            this.lLengthArticleId.Size = new Size(81, 13);
            this.lLengthArticleId.TabIndex = 6;
            this.lLengthArticleId.Text = "__Viewing @ID";
            // 
            // gvcPreview
            // 
            this.gvcPreview.BackColor = Color.Gray;
            this.gvcPreview.BorderStyle = BorderStyle.Fixed3D;
            this.gvcPreview.Location = new Point(8, 31);
            this.gvcPreview.Name = "gvcPreview";
            this.gvcPreview.Size = new Size(197, 197);
            this.gvcPreview.TabIndex = 5;
            // 
            // lLengthArticlePreview
            // 
            this.lLengthArticlePreview.Dock = DockStyle.Top;
            this.lLengthArticlePreview.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lLengthArticlePreview.Location = new Point(5, 5);
            this.lLengthArticlePreview.Name = "lLengthArticlePreview";
            this.lLengthArticlePreview.Size = new Size(203, 23);
            this.lLengthArticlePreview.TabIndex = 0;
            this.lLengthArticlePreview.Text = "__Length article preview";
            this.lLengthArticlePreview.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tTValidateButton
            // 
            this.tTValidateButton.AutoPopDelay = 5000;
            this.tTValidateButton.InitialDelay = 100;
            this.tTValidateButton.ReshowDelay = 100;
            this.tTValidateButton.ToolTipIcon = ToolTipIcon.Warning;
            this.tTValidateButton.ToolTipTitle = "__Modification detected";
            this.tTValidateButton.UseFading = false;
            // 
            // btnApplyAll
            // 
            this.btnApplyAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnApplyAll.Location = new Point(12, 695);
            this.btnApplyAll.Name = "btnApplyAll";
            this.btnApplyAll.Size = new Size(75, 23);
            this.btnApplyAll.TabIndex = 8;
            this.btnApplyAll.Text = "__Apply all";
            this.btnApplyAll.UseVisualStyleBackColor = true;
            this.btnApplyAll.Click += new EventHandler(this.evApplyAll);
            // 
            // TrimsViewer
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(1044, 730);
            this.Controls.Add(this.btnApplyAll);
            this.Controls.Add(this.spMainContainer);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(1060, 768);
            this.Name = "TrimsViewer";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "__Trims viewer";
            this.FormClosing += new FormClosingEventHandler(this.evFormClosing);
            this.gbSettings.ResumeLayout(false);
            this.tSettings.ResumeLayout(false);
            this.tSettings.PerformLayout();
            this.pWall.ResumeLayout(false);
            this.pWall.PerformLayout();
            this.pCover.ResumeLayout(false);
            this.pCover.PerformLayout();
            this.pMiddleTrims.ResumeLayout(false);
            this.pMiddleTrims.PerformLayout();
            this.pFlashing.ResumeLayout(false);
            this.pFlashing.PerformLayout();
            this.pWindowCill.ResumeLayout(false);
            this.pWindowCill.PerformLayout();
            this.spMainContainer.Panel1.ResumeLayout(false);
            this.spMainContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.spMainContainer)).EndInit();
            this.spMainContainer.ResumeLayout(false);
            this.pPreview.ResumeLayout(false);
            this.pPreview.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Groups the list box, code text box, label, apply button and candidate list of one trim
        /// type, so handlers can reach them by type index.
        /// </summary>
        private class TrimsTypeObjects {
            public ListBox LB;
            public TextBox TB;
            public Label L;
            public Button BTN;
            public List<HN_ContentItem> List;

            public TrimsTypeObjects(ListBox lb, TextBox tb, Label l, Button btn, List<HN_ContentItem> list) {
                this.LB = lb;
                this.TB = tb;
                this.L = l;
                this.BTN = btn;
                this.List = list;
            }
        }
    }
}
