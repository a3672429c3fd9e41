using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GdiDrawingControl;
using RenviRen.Common;
using RenviRen.Common.Controls;
using RenviRen.Common.Documentation;
using RenviRen.Common.Panels;
using RenviRen.Common.ProjectViews;
using RenviRen.Structure;
using RenviRen.Structure.GridManager;
using RenviRen.Tools;
using Welnevan.AppFwExt.Workflow;
using Welnevan.GridManager.ViewManagement;
using Welnevan.ImportExport;
using Welnevan.ImportExport.Export;
using Welnevan.Math;
using Welnevan.LibraryManager;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.Serialization;
using Welnevan.UIControls;
using Welnevan.Utils;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

namespace RenviRen.App
{
    /// <summary>
    /// The RenviRen application: a structure of building blocks on a wireframe, shown in the 3-D
    /// view beside the product library of the Content folder, with the blocks and documentation
    /// phases; structures are saved to and opened from files, and the scene is exported through
    /// the exporters of the import/export part.
    /// </summary>
    public class RenviRenApplication : ContentApplication
    {
        public const string FileExtension = ".renviren";

        private MenuStrip _menu;
        private StatusStrip _statusBar;
        private ToolStripStatusLabel _statusLabel;
        private ToolStrip _toolBar;
        private RenviRenAccordion _accordion;
        private ContentContainer _content;
        private RenviRenPhases _phases;
        private readonly ProjectViewCollection _projectViews = new ProjectViewCollection();

        public RenviRenApplication() : base("RenviRen") { }

        public XmlLibrary Library { get; private set; }

        public VisualizationBase Visualization { get; private set; }

        public VisualScene Scene { get { return Visualization.Scene; } }

        public RenviRenViewContext ViewContext { get; private set; }

        public RenviRen.Structure.Structure Structure { get; private set; }

        public BuildingBlockManager BlockManager { get; private set; }

        public DocumentData DocumentData { get; private set; }

        public DocumentationPanel DocumentationPanel { get; private set; }

        /// <summary>
        /// Divides the covering planes of the structure in the divisions phase.
        /// </summary>
        public ExtendedDivisionManager DivisionManager { get; private set; }

        private DivisionEditor _divisionEditor;

        #region ContentApplication

        public override Image Image { get { return Icon.ToBitmap(); } }
        public override Icon Icon { get { return SystemIcons.Application; } }
        public override Size MinimumSize { get { return new Size(800, 600); } }
        public override string HandledExtension { get { return FileExtension; } }
        public override string ApplicationIdentifier { get { return "RenviRen"; } }
        public override string OpenExtensionFilter { get { return "RenviRen (*" + FileExtension + ")|*" + FileExtension; } }
        public override string SaveExtensionFilter { get { return OpenExtensionFilter; } }
        public override string Caption { get { return "RenviRen"; } }
        public override string ApplicationAppDataName { get { return "RenviRen"; } }

        /// <summary>
        /// The program's name and version, and an OK button that closes the box (also on Enter and Escape).
        /// </summary>
        public override Form AboutForm
        {
            get
            {
                var form = new Form { Text = Caption, Icon = Icon, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(240, 80) };
                var about = new System.Windows.Forms.Label { Text = Caption + " " + GetType().Assembly.GetName().Version, Location = new Point(8, 12), AutoSize = true };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(157, 45) };
                form.Controls.AddRange(new Control[] { about, ok });
                form.AcceptButton = ok;
                form.CancelButton = ok;
                return form;
            }
        }

        public override MenuStrip Menu { get { return _menu; } }
        public override StatusStrip StatusBar { get { return _statusBar; } }
        public override ToolStripStatusLabel StatusLabel { get { return _statusLabel; } }
        public override Control ToolBar { get { return _toolBar; } }
        public override PhaseAccordion Accordion { get { return _accordion; } }
        public override UserControl Content { get { return _content; } }
        public override PhaseGroup RootPhaseGroup { get { return _phases; } }
        public override ProjectViewCollection ProjectViews { get { return _projectViews; } }

        public override ViewTypeNamePair[] ViewTypeNames
        {
            get
            {
                return new[]
                {
                    new ViewTypeNamePair("Wireframe", "Wireframe"),
                    new ViewTypeNamePair("CoveringPlane", "Covering planes"),
                };
            }
        }

        #endregion

        /// <summary>
        /// The product library over the Content folder. Its interpreter starts by running Ruby,
        /// which the Ruby stand-in refuses; the library of the 3-D models over the same folder is
        /// then used, without the scripted products.
        /// </summary>
        protected virtual XmlLibrary CreateLibrary()
        {
            try
            {
                return new RenviRenDatabase().Library;
            }
            catch (Microsoft.Scripting.SyntaxErrorException e)
            {
                Log.Error(e, "The scripted product library is not available.");
                var library = new XmlLibrary(ContentRootFolder);
                library.RegisterVisualModelerManagers();
                library.CloseRegistrations();
                return library;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            // The control makes its renderer with its window, which the scene draws with.
            GraphicsControl.CreateControl();
            Library = CreateLibrary();
            Visualization = new VisualizationBase(GraphicsControl, Library, FrameworkPreferences.GraphicsSettings);
            OffscreenRenderer = Visualization.OffscreenRenderer;
            ViewContext = new RenviRenViewContext(Scene);
            _gdiControl = new GdiUserControl(_drawing);
            _viewPalette.ViewsChanged += OnViewsChanged;
            DocumentData = new DocumentData();

            var workplane = new VisualWorkplane(new WorkPlane(Vect3.UnitX, Vect3.UnitY, Vect3.Zero,
                new AABB2(new Vect2(-50000, -50000), new Vect2(50000, 50000))));
            Scene.Add(workplane);
            // The view starts in front of the work plane's middle, some metres away and above it,
            // so that what is placed there (blocks some metres wide) is seen whole.
            var camera = (PerspectiveCamera)GraphicsControl.Renderer.Camera;
            camera.LookAtPoint = Vect3F.Zero;
            camera.EyeLocation = new Vect3F(0, -20000, 10000);
            // The block types of the Content folder's Libraries.xml, which the manager reads at the
            // content container's Init.
            var libraryManager = new LibraryManagerUC(Path.Combine(ContentRootFolder, "Libraries.xml"));
            _content = new ContentContainer(libraryManager, GraphicsControl) { Dock = DockStyle.Fill };
            CreateStructure();
            BlockManager = new BuildingBlockManager(Structure, Scene, GraphicsControl, workplane, ViewContext, CommandStack,
                new DefaultWireframeResourceValidator(), libraryManager);

            _phases = new RenviRenPhases();
            _phases.Blocks.Entered += c => { _content.SwitchToModel(); GraphicsControl.UserTool = BlockManager.SelectionTool; };
            var divisionsPanel = CreateDivisions();
            DocumentationPanel = new DocumentationPanel(this);
            _accordion = new RenviRenAccordion { Dock = DockStyle.Fill, CommandStack = CommandStack };
            // A panel taken out of the accordion leaves its phase, so it can be given to it again.
            _accordion.ControlRemoved += (s, e) => (e.Control as PhasePanel)?.Reset();
            _accordion.Panels = new List<PhasePanel> { new BlocksPanel(BlockManager, this), divisionsPanel, CreatePhotoMatch(), CreateDrawing2D(), DocumentationPanel };
            _phases.Start();
            // Every phase can be entered from the accordion's buttons.
            _phases.EnableAll();
            _accordion.PhaseGroup = _phases;

            CreateMenu();
            _toolBar = new ToolStrip();
            _toolBar.Items.Add("Undo", null, (s, e) => CommandStack.Undo());
            _toolBar.Items.Add("Redo", null, (s, e) => CommandStack.Redo());
            _statusLabel = new ToolStripStatusLabel();
            _statusBar = new StatusStrip();
            _statusBar.Items.Add(_statusLabel);
        }

        #region Divisions

        /// <summary>
        /// The division manager over the 3-D and 2-D controls, with the plainest division resources,
        /// and the panel of its phase: covering planes are picked in the 3-D view, then divided in
        /// the 2-D view of the division editor.
        /// </summary>
        private DivisionsPanel CreateDivisions()
        {
            var watcher = new DivisionResourceWatcher(ViewContext);
            // The structure's world is in millimetres, the unit the editor shows and takes sizes in.
            var view = ViewConfiguration.Default;
            view.World2MeasurementUnitScale = 1;
            var configuration = new ExtendedGridManagerConfiguration(view, watcher, 0);
            DivisionManager = new ExtendedDivisionManager(CommandStack, Scene, ViewContext, new DivisionResourceValidator(watcher.ResourcePrototypes), configuration)
            {
                GraphicsControl = GraphicsControl,
                GdiControl = _gdiControl,
            };
            _divisionEditor = new DivisionEditor(DivisionManager) { Dock = DockStyle.Fill };
            DivisionManager.StateChanging += OnDivisionStateChanging;
            DivisionManager.StateChanged += OnDivisionStateChanged;
            _phases.Divisions.Entered += c => EnterDivisions();
            _phases.Divisions.Left += c => LeaveDivisions();
            return new DivisionsPanel(this, DivisionManager);
        }

        /// <summary>
        /// The covering planes are shown so that they can be picked.
        /// </summary>
        private void EnterDivisions()
        {
            _content.SwitchToModel();
            Structure.SetVisibility(true, RenviRenViewTypes.CoveringPlane);
            UpdateScene();
            DivisionManager.Enter(Structure);
        }

        /// <summary>
        /// Divisions being defined are dropped.
        /// </summary>
        private void LeaveDivisions()
        {
            if (DivisionManager.CurrentState == ExtendedDivisionManager.State.ComplexDivisionDefinition)
                DivisionManager.EndComplexDivisionDefinition(false);
            if (DivisionManager.CurrentState == ExtendedDivisionManager.State.SelectingCP)
                DivisionManager.Leave();
            Structure.SetVisibility(false, RenviRenViewTypes.CoveringPlane);
            UpdateScene();
        }

        /// <summary>
        /// The manager is asked to prepare the 2-D definition as it begins, with the 2-D control
        /// shown in the division editor.
        /// </summary>
        private void OnDivisionStateChanging(ExtendedDivisionManager manager, ExtendedDivisionManager.StateTransitionType transition)
        {
            if (transition != ExtendedDivisionManager.StateTransitionType.BeginComplexDefinition)
                return;
            _divisionEditor.Host(_gdiControl);
            _content.SwitchToContentPanel(_divisionEditor);
            manager.InitComplexDivisionDefinition();
        }

        private void OnDivisionStateChanged(ExtendedDivisionManager manager, ExtendedDivisionManager.StateTransitionType transition)
        {
            if (transition == ExtendedDivisionManager.StateTransitionType.SaveComplexDefinition
                || transition == ExtendedDivisionManager.StateTransitionType.CancelComplexDefinition)
                _content.SwitchToModel();
        }

        #endregion

        /// <summary>
        /// The photo is shown behind the 3-D view, whose panel takes the photo's proportions while
        /// the phase lasts. The work plane, which the sub-phases hide, is shown again when the phase
        /// is left, also when it was only passed through.
        /// </summary>
        private PhotoMatchPanel CreatePhotoMatch()
        {
            _phases.PhotoMatch.Left += c =>
            {
                _content.ContainerPanel.Dock = DockStyle.Fill;
                BlockManager.Workplane.IsVisible = true;
                UpdateScene();
            };
            return new PhotoMatchPanel(this);
        }

        /// <summary>
        /// The 2-D drawing is shown in place of the 3-D view while the phase lasts.
        /// </summary>
        private RenviRenCustom2DPanel CreateDrawing2D()
        {
            _phases.Drawing2D.Entered += c => _content.SwitchToContentPanel(_gdiControl);
            _phases.Drawing2D.Left += c => _content.SwitchToModel();
            return new RenviRenCustom2DPanel(this);
        }

        /// <summary>
        /// Shows the structure: its elements get their views in the scene.
        /// </summary>
        private void SetStructure(RenviRen.Structure.Structure structure)
        {
            bool dividing = DivisionManager != null && DivisionManager.CurrentState != ExtendedDivisionManager.State.Inactive;
            if (dividing)
                LeaveDivisions();
            if (Structure != null)
            {
                // The views leave the scene at their update.
                Structure.DeactivateViews();
                Structure.UpdateViews();
            }
            Structure = structure;
            if (BlockManager != null)
                SetBlockManager(new BuildingBlockManager(Structure, Scene, GraphicsControl, BlockManager.Workplane, ViewContext, CommandStack,
                    BlockManager.ResourceValidator, BlockManager.LibraryManager));
            UpdateScene();
            if (dividing)
                EnterDivisions();
        }

        /// <summary>
        /// The blocks' tool bar and the 3-D view's tool go over to the manager of the structure now
        /// shown; the old manager leaves the library.
        /// </summary>
        private void SetBlockManager(BuildingBlockManager manager)
        {
            var old = BlockManager;
            BlockManager = manager;
            old.Dispose();
            var panels = _accordion.Panels;
            var toolbar = panels[0];
            panels[0] = new BlocksPanel(manager, this);
            _accordion.Panels = panels;
            _accordion.SelectItem(_phases.CurrentPhase);
            toolbar.Dispose();
            if (GraphicsControl.UserTool == old.SelectionTool || GraphicsControl.UserTool == old.PlacementTool
                || GraphicsControl.UserTool == old.BalustradingPlacementTool)
                GraphicsControl.UserTool = manager.SelectionTool;
        }

        public void UpdateScene()
        {
            Structure.UpdateViews();
            Scene.CommitChanges();
            GraphicsControl.Invalidate();
        }

        private void OnViewsChanged(IDictionary<string, bool> viewTypeNames)
        {
            foreach (var pair in viewTypeNames)
            {
                ulong viewType = pair.Key == "CoveringPlane" ? RenviRenViewTypes.CoveringPlane : RenviRenViewTypes.Wireframe;
                Structure.SetVisibility(pair.Value, viewType);
            }
            UpdateScene();
        }

        protected override void OnCommandExecUnexec(Welnevan.Commands.CommandStack.StateChangeTrigger trigger, Welnevan.Commands.Command[] commands)
        {
            UpdateScene();
        }

        #region Files

        /// <summary>
        /// A new, empty structure replaces the open one; it has no file yet and nothing to undo.
        /// </summary>
        public override void CreateStructure()
        {
            CommandStack.Reset();
            SetStructure(new RenviRen.Structure.Structure(new RenviRenWireframeModel(ViewContext), ViewContext));
            ResetFileNameAndNumberOfCommands();
        }

        public override bool OpenStructure(string filename)
        {
            var ctx = new DeserializationContext(filename, null);
            RegisterSerializedTypes();
            RenviRenSerialization.Init(ctx.Profile);
            var structure = ctx.Deserialize<RenviRen.Structure.Structure>();
            structure.ViewContext = ViewContext;
            CommandStack.Reset();
            SetStructure(structure);
            return base.OpenStructure(filename);
        }

        public override bool SaveStructure(string filename)
        {
            // The licence is checked by the base before anything is written.
            bool saved = base.SaveStructure(filename);
            using (var file = File.Create(filename))
                SaveProject(file);
            return saved;
        }

        private void SaveProject(Stream stream)
        {
            RegisterSerializedTypes();
            SerializationContext ctx = RenviRenSerialization.CreateSerializationContext();
            ctx.Serialize(Structure);
            ctx.Save(stream, null);
        }

        /// <summary>
        /// The structure's types, and the application's own: the resources of the divisions.
        /// </summary>
        private static void RegisterSerializedTypes()
        {
            SerializationProfile.EnsureComponentRegistered<DivisionResource>();
        }

        #endregion

        #region Exports

        /// <summary>
        /// The visible scene, without the work plane.
        /// </summary>
        private IEnumerable<VisualNode> ExportedNodes
        {
            get { return Scene.Children.Where(n => !(n is VisualWorkplane)); }
        }

        public override bool ExportCollada(string filename)
        {
            return Export(() => new ColladaExporter(ExportedNodes, Scene.GetTextureCache(0)).WriteToFile(filename));
        }

        public override bool Export3DS(string filename)
        {
            return Export(() => new _3DSExporter(ExportedNodes, Scene.GetTextureCache(0)).WriteToFile(filename));
        }

        /// <summary>
        /// Goes through the SketchUp SDK's native library, which only a Windows installation has.
        /// </summary>
        public override bool ExportSketchup(string filename)
        {
            return Export(() => new SketchupExporter(Scene, ExportedNodes).WriteToFile(filename));
        }

        /// <summary>
        /// The IFC exporter of the tree (005) writes what the native engine filled in for a 3-D
        /// framework; nothing leads from a RenviRen structure to it.
        /// </summary>
        public override bool ExportIFC(string filename)
        {
            return false;
        }

        public override bool ExportAmadeus(string filename)
        {
            return ExportAmadeus(exporter => exporter.Export(filename));
        }

        public override bool ExportExplodedAmadeus(string filename)
        {
            return ExportAmadeus(exporter => exporter.ExportExploded(filename));
        }

        /// <summary>
        /// The structure with the project as it would be saved.
        /// </summary>
        private bool ExportAmadeus(Action<AmadeusExporter> export)
        {
            return Export(() =>
            {
                using (var project = new MemoryStream())
                {
                    SaveProject(project);
                    export(new AmadeusExporter(Structure, project));
                }
            });
        }

        private static bool Export(Action export)
        {
            try
            {
                export();
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Export failed!");
                return false;
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// The settings of the structure's presentation: the graphics settings, kept in the
        /// preferences for the next start.
        /// </summary>
        public override void StructureSettings()
        {
            using (var form = new Welnevan.VisualModeler3.Utils.GraphicsSettingsForm(FrameworkPreferences.GraphicsSettings))
            {
                if (form.ShowDialog(MainForm) == DialogResult.OK)
                {
                    FrameworkPreferences.GraphicsSettings = form.GraphicsSettings;
                    FrameworkPreferences.SavePreferences();
                }
            }
        }

        public override void LanguageSettings()
        {
            var localization = FrameworkLocalization.Instance;
            using (var form = new Form { Text = "Language", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(220, 60) })
            {
                var languages = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(8, 8), Width = 120 };
                languages.Items.AddRange(localization.LanguageNames.Cast<object>().ToArray());
                languages.SelectedItem = localization.CurrentLanguageName;
                var ok = new Button { Text = localization["Ok"], DialogResult = DialogResult.OK, Location = new Point(136, 7) };
                form.Controls.AddRange(new Control[] { languages, ok });
                form.AcceptButton = ok;
                if (form.ShowDialog(MainForm) != DialogResult.OK || languages.SelectedItem == null)
                    return;
                localization.CurrentLanguage = localization.GetLanguageId((string)languages.SelectedItem);
                FrameworkPreferences.Language = localization.CurrentLanguage;
                FrameworkPreferences.SavePreferences();
                OnCurrentLanguageChanged();
            }
        }

        /// <summary>
        /// No update service is known to the program.
        /// </summary>
        public override void CheckForUpdates()
        {
            MessageBox.Show(MainForm, "No update service is configured.", Caption);
        }

        #endregion

        private void CreateMenu()
        {
            var localization = FrameworkLocalization.Instance;
            _menu = new MenuStrip();
            var file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("New", null, (s, e) => CreateStructure());
            file.DropDownItems.Add("Open...", null, (s, e) => OpenStructure());
            file.DropDownItems.Add("Save", null, (s, e) => SaveStructure());
            file.DropDownItems.Add(localization["SaveAs"] + "...", null, (s, e) => SaveStructureAs());
            var export = new ToolStripMenuItem("Export");
            export.DropDownItems.Add(localization["Export3DSMenuItem"], null, (s, e) => Export3DS());
            export.DropDownItems.Add(localization["ExportColladaMenuItem"], null, (s, e) => ExportCollada());
            export.DropDownItems.Add(localization["ExportSketchupMenuItem"], null, (s, e) => ExportSketchup());
            export.DropDownItems.Add(localization["ExportIFCMenuItem"], null, (s, e) => ExportIFC());
            export.DropDownItems.Add(localization["ExportAmadeusMenuItem"], null, (s, e) => ExportAmadeus());
            export.DropDownItems.Add(localization["ExportAmadeusMenuItem"] + " (unpacked)", null, (s, e) => ExportExplodedAmadeus());
            export.DropDownItems.Add(localization["ExportImageMenuItem"], null, (s, e) => ExportImage());
            file.DropDownItems.Add(export);
            file.DropDownItems.Add("Exit", null, (s, e) => MainForm.Close());
            var edit = new ToolStripMenuItem("Edit");
            edit.DropDownItems.Add("Undo", null, (s, e) => CommandStack.Undo());
            edit.DropDownItems.Add("Redo", null, (s, e) => CommandStack.Redo());
            var extras = new ToolStripMenuItem("Extras");
            extras.DropDownItems.Add("Settings...", null, (s, e) => StructureSettings());
            extras.DropDownItems.Add("Language...", null, (s, e) => LanguageSettings());
            extras.DropDownItems.Add("Check for updates", null, (s, e) => CheckForUpdates());
            extras.DropDownItems.Add("About", null, (s, e) => AboutForm.ShowDialog(MainForm));
            _menu.Items.AddRange(new ToolStripItem[] { file, edit, extras });
        }
    }
}
