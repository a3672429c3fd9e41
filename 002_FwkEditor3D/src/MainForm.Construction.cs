/*
 * Hosts a 3D framework editor as a WinForms user control: it builds the graphics panel and
 * culture, then loads a framework into a scene and wires the editing tools to it. The constructor
 * fixes culture, render API and anti-aliasing before translation runs. MainForm_Load adds the tab
 * pages, and InitData builds the camera, scene and tools and loads the wireframe. All of this
 * shares the framework3D and Scene state. Close, CloseWithoutSaving, DisplayEditObjects and the
 * selection helpers work on that same state. A timer, armed from any child control, hides a
 * context menu strip when the mouse is pressed outside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using Kernel.dotnet;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet.Framework;
using RenviRen.Structure;

using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Presentation.Winforms.Translation;
using Presentation.Winforms.Framework.Tools;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.Wireframe;
using System.Xml.Serialization;
using FwkEditor3D.FaceDivision;
using Welnevan.ParametricBlocks;
using FwkEditor3D.Forms;
using System.Reflection;

using RenviRenViewTypes = RenviRen.Tools.RenviRenViewTypes;

namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {
        /// <summary>
        /// Validator instances created once per form, so every caller that reaches them through
        /// this form shares the same object.
        /// </summary>
        HydroWireframeResourceValidator ResourceValidator = new HydroWireframeResourceValidator();
        public FaceDivisionResourceValidator FaceDivisionResourceValidator = new FaceDivisionResourceValidator();


        /// <summary>
        /// Null until InitData runs; BuildingType checks for this and falls back to a default,
        /// while most other members assume it is set.
        /// </summary>
        Framework3D.VirtualDatabase.Framework framework3D;


        /// <summary>
        /// The three stacks start empty and are only created here; this code never pushes to or
        /// pops from them.
        /// </summary>
        public Stack<NodeTypeReferenceList> NodeTypes { get; set; } = new Stack<NodeTypeReferenceList>();
        public Stack<EdgeTypeReferenceList> EdgeTypes { get; set; } = new Stack<EdgeTypeReferenceList>();
        public Stack<InfillTypeReferenceList> InfillTypes { get; set; } = new Stack<InfillTypeReferenceList>();

        public bool floorDimensions = true;

        public bool EnableF40Execution = true;

        /// <summary>
        /// Bit flags combined with OR; DisplayEditObjects passes this mask to SetVisibleExclusive
        /// to restore exactly these view types after an execution view.
        /// </summary>
        public ulong activeViewFilter = RenviRenViewTypes.Wireframe | RenviRenViewTypes.BuildingBlock;

        /// <summary>
        /// Stays IntPtr.Zero until InitData stores the handle passed by the host.
        /// </summary>
        public IntPtr ParentHWND = IntPtr.Zero;

        // this pointer handles selection visual feedback, navigation and all
        // the general purpose editing events
        Tools.NavigateTool navTool = new Tools.NavigateTool();
        /// <summary>
        /// Public so other forms can reach it; InitData gives it the framework and scene, and its
        /// command stack and block-change callbacks report back to this form.
        /// </summary>
        public Tools.BlockEditTool blockEditTool = new Tools.BlockEditTool();

        public float EndEdgeNumbersScale = 1.0f;

        bool navigationEnabled = true;
        bool tsmi_globalDimVisible = true;
        bool tsmi_calcDimVisible = true;
        bool tsmi_gridDimensionVisible = true;
        bool tsmi_overlapDimVisible = true;

        /// <summary>
        /// Read-only wrapper so the static CheckContextMenuStrip can reach the private timer of
        /// whichever MainForm it finds.
        /// </summary>
        public System.Windows.Forms.Timer HoribleTimerByFred
        {
            get { return horibleTimerByFred; }
        }

        /// <summary>
        /// Called from any control inside the editor when a menu opens; it walks up the Parent
        /// chain to find the owning MainForm and arms that form's timer with the menu, plus the
        /// strip button if one is given.
        /// </summary>
        public static void CheckContextMenuStrip(Control control, ContextMenuStrip menu, EvnoroComponents.VelranexMenuStripButton stripMenuButton)
        {
            // The cast and the type test make the loop stop at the first ancestor that is a
            // MainForm; if none exists, control ends as null and nothing is armed.
            while (control != null && !((control as MainForm) is MainForm))
            {
                control = control.Parent;
            }

            MainForm myMainForm = control as MainForm;
            List<object> ObjectsToCheck = new List<object>();
            ObjectsToCheck.Add(menu);
            if (stripMenuButton != null)
            {
                ObjectsToCheck.Add(stripMenuButton); 
            }
            // Stop before changing Tag so a tick can never read a half-replaced list; Start then
            // restarts the interval from now.
            if (myMainForm!= null)
            {
                myMainForm.HoribleTimerByFred.Stop();
                myMainForm.HoribleTimerByFred.Tag = ObjectsToCheck;
                myMainForm.HoribleTimerByFred.Start();
            }
        }

        /// <summary>
        /// Polls while a menu is armed: it does nothing until a mouse button is down, then hides
        /// the menu and stops polling if the press lies outside the allowed area.
        /// </summary>
        private void horibleTimerByFred_Tick(object sender, EventArgs e)
        {
            if (Control.MouseButtons == MouseButtons.None)
            {
                return;
            }
            // Tag holds one entry (menu only) or two (menu and strip button), as built by
            // CheckContextMenuStrip.
            List<object> ObjectsToCheck = (List<object>)horibleTimerByFred.Tag;

            ContextMenuStrip menu = (ObjectsToCheck.ElementAt(0) as ContextMenuStrip);

            // Menu-only case: any press outside the menu's client rectangle closes it.
            if (ObjectsToCheck.Count == 1)
            {
                if(menu != null)
                {
                    System.Drawing.Point caretLocation = menu.PointToClient(Cursor.Position);
                    // Bounds are half-open, so a point at X equal to Width is already outside; for
                    // a 200-pixel-wide menu, X 199 stays open and X 200 closes it.
                    if (caretLocation.X < 0 || caretLocation.Y < 0 || caretLocation.X >= menu.Size.Width || caretLocation.Y >= menu.Size.Height)
                    {
                        menu.Visible = false;
                        horibleTimerByFred.Stop();
                    }
                }
            }
            else
            {

                // With a strip button, a press outside the menu still keeps it open when it falls
                // in the band above the menu's top edge and within the button's width.
                EvnoroComponents.VelranexMenuStripButton stripMenuButton = (ObjectsToCheck.ElementAt(1) as EvnoroComponents.VelranexMenuStripButton);

                System.Drawing.Point caretLocation = menu.PointToClient(Cursor.Position);
                if (caretLocation.X < 0 || caretLocation.Y < 0 || caretLocation.X >= menu.Size.Width || caretLocation.Y >= menu.Size.Height)
                {
                    // The band runs from Y = -MenuAreaWidth up to, but not including, Y = 0. With
                    // MenuAreaWidth 30, a press at Y -10 and X inside the button keeps the menu,
                    // while Y -31 or X past the button's Width closes it.
                    if (caretLocation.Y < - stripMenuButton.MenuAreaWidth || caretLocation.Y >= 0 || caretLocation.X < 0 || caretLocation.X >= stripMenuButton.Width)
                    {
                        menu.Visible = false;
                        horibleTimerByFred.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: culture settings must be in place before InitializeComponent and
        /// translation run, and the render API must be chosen before the panel's load state is
        /// checked.
        /// </summary>
        public MainForm()
        {
            Application.EnableVisualStyles();

            // Copies the current culture by name so that only the decimal separator changes;
            // number parsing and formatting on this thread then always use "." whatever the
            // regional settings.
            CultureInfo customCulture = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            customCulture.NumberFormat.NumberDecimalSeparator = ".";

            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;


            // Picks the UI culture from the host's language code; any language not listed here,
            // including English, falls back to en-GB.
            switch ((UILanguage) InheritedInterface.UILanguage())
            {
                case UILanguage.L_GERMAN:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                    break;

                case UILanguage.L_FRENCH:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                    break;

                case UILanguage.L_ITALIAN:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                    break;

                case UILanguage.L_PORTUGUESE_PORTUGAL:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                    break;

                case UILanguage.L_SPANISH:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                    break;

                default:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
                    break;
            }

            // performs all the UI initialization, construct all the graphic components
            // such as the 3D View and the various forms.
            InitializeComponent();

            // sets the rendering API for the panel.
            // The value is read from the velranex.ini file.
            // Each ACB inherits the Velranex.ini value of its underlying project.  
            // This option of the RENDER_API supersedes the previously used 
            // configurator option Panel3D.GraphicsAPI = Presentation.Winforms.GraphicPanel.GraphicsAPI.OpenGL;

            if (InheritedInterface.GetRENDERAPI() == "OPENGL")
            {
                // A RENDER_API value other than OPENGL, DIRECTX or XNA leaves the panel's
                // GraphicsAPI at its designer default.
                this.panel_3D1.GraphicsAPI = Presentation.Winforms.GraphicPanel.GraphicsAPI.OpenGL;
            }
            else
                if (InheritedInterface.GetRENDERAPI() == "DIRECTX" ||
                    InheritedInterface.GetRENDERAPI() == "XNA")
            {
                this.panel_3D1.GraphicsAPI = Presentation.Winforms.GraphicPanel.GraphicsAPI.DirectX;
            }
        
            

            // A failed load only shows a warning; construction goes on, so later code runs even
            // when the panel has no graphics API.
            if (!this.panel_3D1.isAPILoaded)
            {
                H_Translate tl = new H_Translate("FRMW3D");
                DialogResult dr = MessageBox.Show(tl.TranslateMessage("FRMW3D", 375, "__Couldn't load graphics. Try changing the value of RENDER_API in Velranex.ini to DIRECTX instead of OPENGL."),
                               tl.TranslateMessage("FRMW3D", 374, "__Graphics Loading Error"),
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Hand);
            }

            int nCCSANTIALIASING = InheritedInterface.GetANTIALIASING();
            // The value from Velranex.ini is accepted only if it matches a defined AALevel member. Any
            // other number falls back to AA8, so zero turns anti-aliasing off only if AALevel
            // defines a member for zero.
            if (Enum.IsDefined(typeof(Presentation.Winforms.GraphicPanel.AALevel), nCCSANTIALIASING))
            {
                this.panel_3D1.AntiAliasing = (Presentation.Winforms.GraphicPanel.AALevel)nCCSANTIALIASING;
            }
            else
            {
                this.panel_3D1.AntiAliasing = Presentation.Winforms.GraphicPanel.AALevel.AA8; //I like the anti-aliasing, 
                                                                                              //just get rid of it by setting VELRANEXAntialiasing =0 in velranex.ini
            }

            // Forces the render context to match the panel size after the API and anti-aliasing
            // settings have changed.
            this.panel_3D1.ForceContextResize();


            // sets the translation for labels and buttons, reading from the translation files
            H_Translate hTr = new H_Translate("FRMW3D");
            // Translation runs after InitializeComponent because it walks the controls that
            // InitializeComponent created.
            Translate(hTr);
            hTr.InitControlColor(Controls);
            hTr.InitEventOnTranslationControls(Controls);

            // Layout is suspended while debug-only controls are dropped or hidden, so the form
            // lays out once for all of these changes.
            this.SuspendLayout();

 			cb_display_EndEdgeNumbers = null;
			cb_BlockDimensionCotationType = null;
			lb_BlockDimensionType = null;

			// Takes the variables page out of the debug tab control; inspire_a_new_debug adds
			// content to that page object, which is no longer shown in the tabs.
			tc_debug.Controls.Remove(tcp_variables);
			buttonXFaceDivision.Enabled = false;
			p_faceDivision.Visible = false;

            this.ResumeLayout(false);

            // Both work-plane steps get the same value, so small and large step moves are equal.
            Welnevan.Math.WorkPlane.SmallStep = 1000;
            Welnevan.Math.WorkPlane.LargeStep = 1000;
        }

        
        /// <summary>
        /// Creates a fresh debug variables view, fills its page with it, and keeps it in
        /// debugVariablesTypeReference.
        /// </summary>
        private void inspire_a_new_debug()
        {
            debugVariablesTypeReference = new Forms.DebugVariablesTypeReference();
            debugVariablesTypeReference.Dock = System.Windows.Forms.DockStyle.Fill;
            tcp_variables.Controls.Add(debugVariablesTypeReference);

        }
        private void inspire_a_new_world()
        {

            // to inspire a new debug page
            // should always be at the start for be able of capturing all errors
            inspire_a_new_debug();


            cb_display_EndEdgeNumbers.Visible = true;
            cb_BlockDimensionCotationType.Visible = true;
            lb_BlockDimensionType.Visible = true;



        }

        /// <summary>
        /// Builds the wireframe's group only when it has none, so repeated calls keep an existing
        /// group, and then updates the camera.
        /// </summary>
        public void ResetModel(HydroWireframeModel _wireframe)
        {
            if (_wireframe.CGGroup == null)
            {
                _wireframe.CGGroup = _wireframe.CreateWireframeGroup();
            }
            
            UpdateCamera();
        }

        /// <summary>
        /// Initializes the UI and update the graphics
        /// </summary>
        /// <param name="framework"></param>
        public void InitData(H_ErrorPtr E, FrameworkPtr framework, IntPtr parentHWND, bool bEnableF40Execution = true)
        {
            // Turns on serialization tracing and skips one named assembly before any loading
            // happens in this method.
            Welnevan.Serialization.SerializationProfile.TracingEnabled= true;
            Welnevan.Serialization.SerializationProfile.SkipAssemblies("MFCM140d");

            ParentHWND = parentHWND;

            // Stored before InitView runs further down, because InitView reads it to show or hide
            // the two F40 buttons.
            this.EnableF40Execution = bEnableF40Execution;

            // Wraps the host's framework pointer; every later step in this method, including
            // InitView's building-type checks, reads from this object.
            framework3D = new Framework3D.VirtualDatabase.Framework(framework);

            this.SuspendLayout();

            // The camera takes the panel's current pixel size, so it has to be created after
            // InitializeComponent has sized panel_3D1.
            mCamera = new Camera(panel_3D1.Width, panel_3D1.Height, new GlmSharp.vec3(0, 0, 1000), 6000, -(float)Math.PI / 4, (float)Math.PI / 4);
            mCamera.GridSlide = false;
            // The scene is built on the framework's structure before the camera is assigned, and
            // Invalidate on its root marks it for rebuilding.
            Scene = new FrameworkScene(framework3D.Structure);

            Framework3D.Wireframe.Scene_Updater = Scene.Scene_Updater;
            Scene.Camera = mCamera;
            Scene.Invalidate(Scene.Root);
            
            // Both selection tools take the scene, so they must come after it; InitView follows
            // because it needs the framework's building type.
            selectTool = new Tools.SelectTool(Scene);
            coveringPlaneSelectionTool = new Tools.CoveringPlaneSelectionTool(Framework3D, Scene);
            InitView();

            GridDimensionTool = new Tools.DimensionEditTool(Scene, framework3D);
            // Construction dimensions are shown only for veranda and pergola block frameworks, and
            // covering-face dimensions only for grid and sash.
            GridDimensionTool.ShowConstructionDimension = framework3D.BuildingType == BuildingTypeEnum.Enum_Veranda || framework3D.BuildingType == BuildingTypeEnum.Enum_PergolaBlock;
            GridDimensionTool.ShowCoveringFaceDimension = framework3D.BuildingType == BuildingTypeEnum.Enum_Grid || framework3D.BuildingType == BuildingTypeEnum.Enum_Sash;
            GridDimensionTool.ShowGlobalDimensions = false;
            GridDimensionTool.ShowOverlapDimensions = true;
            GridDimensionTool.camera = mCamera;
            GridDimensionTool.MainForm = this;

            InfillEqTool = new Tools.InfillEqualTool(this);

            // The wireframe loads only after the tools exist, because loading ends in ResetModel
            // and UpdateCamera on the same scene.
            LoadFromAmadeus(E);

            TPFormInfill.InitDialog();

            Vect3F camVect = new Vect3F(framework3D.CFramework.Camera.X, framework3D.CFramework.Camera.Y, framework3D.CFramework.Camera.Z);

            this.ResumeLayout(false);

            // These delegates tie the dimension tool and the select tool together in both
            // directions: dimension clicks go to the dimension tool, and its selection requests go
            // back to the select tool.
            GridDimensionTool.SelectElements = (elements, refresh) => selectTool.Highlight(elements);
            GridDimensionTool.DeselectAllElements = () => selectTool.DeselectAll();

            selectTool.LockDimensionClicked = (lockableDim) => { GridDimensionTool.setDimensionLock(lockableDim); };
            selectTool.DimensionClicked = (dim, mousePos, parentRect) => { GridDimensionTool.OnDimensionClicked(dim, mousePos, parentRect); };

            selectTool.DoubleclickOnNothing = OnDoubleClickOnNothing;
            // Selection state is shown by swapping the element's material in the scene: true when
            // selected, false when deselected.
            selectTool.SelectAction = (elem) => Scene.UpdateMaterial(elem, true);
            selectTool.DeselectAction = (elem) => Scene.UpdateMaterial(elem, false);

            // set the phase on the form editing
            switch (framework3D.BuildingType)
            {
                // A building type not listed below keeps the default tab and phase.
                case BuildingTypeEnum.Enum_Veranda:
                    tc_main.SelectedTab = verandaBlocksExpandablePanel;
                    Phase = UIPhase.VerandaBlock;
                    break;

                // Grid and sash open in the 2D view on the edge page.
                case BuildingTypeEnum.Enum_Grid:
                case BuildingTypeEnum.Enum_Sash:
                    ChangeCameraPerspective();
                    mCamera.View = DefaultView.V2D;
                    tc_main.SelectedTab = TPFormEdge;
                    Phase = UIPhase.Edge;
                    var group = framework3D.Wireframe.RootConstructions.FirstOrDefault();
                    // A covering face is preselected only when a root construction exists and
                    // there is exactly one covering face; with two or more, the user has to
                    // choose.
                    if (group != null && framework3D.Wireframe.CoveringFaces.Count() == 1)
                    {
                        GridDimensionTool.SelectedCoveringFace = framework3D.Wireframe.CoveringFaces.First();
                    }
                    GridDimensionTool.OperationGroup = group;
                    break;

                case BuildingTypeEnum.Enum_PergolaBlock:
                    tc_main.SelectedTab = pergolaBlockPanel;
                    Phase = UIPhase.PergolaBlock;
                    break;
            }

            GridDimensionTool.RefreshScene = () => panel_3D1.Invalidate();

            GridDimensionTool.UpdateViews(true);

            // zoom on the wireframe
            Scene.updateBB();
            mCamera.Focus(Scene, Scene.Root);

            // add the NavigateTool
            this.navTool.Camera = mCamera;

            selectTool.MainForm = this;

            selectTool.ElementsDeleted += OnElementsDeleted;
            // Multicast handlers run in the order they were added: vertex sorting first, then the
            // general apply handling and symbol refresh, then removal of empty blocks.
            selectTool.Applyed += Sender =>
            {
                // ordinary sash need to sort again the vertices after editing
                HydroWireframeInfillGroup infillGroup = GridDimensionTool.OperationGroup as HydroWireframeInfillGroup;

                // Runs only when the dimension tool's operation group is an infill group;
                // otherwise the cast yields null and nothing is sorted.
                if (infillGroup != null)
                {
                    foreach (var sash in infillGroup.Sash)
                        sash.SortVertices();
                }
            };

            selectTool.Applyed += Sender =>
            {
                OnToolApplyed(Sender);
                updateInfillSymbolDisplay();
            };

            selectTool.Applyed += Sender =>
            {
                blockEditTool.DeleteEmptyBlocks();
            };

            // Tools and selection changes from both selection tools go to the same form handlers,
            // so both tools update the UI the same way.
            selectTool.SwitchedToColinear += SwitchToColinear;

            selectTool.ElementsSelected += OnElementsSelected; 
            selectTool.ElementsDeselected += OnElementsDeselected;
            selectTool.SelectionChanged += OnSelectionChanged;

            coveringPlaneSelectionTool.ElementsSelected += OnElementsSelected;
            coveringPlaneSelectionTool.ElementsDeselected += OnElementsDeselected;
            coveringPlaneSelectionTool.SelectionChanged += OnSelectionChanged;

            InfillEqTool.Scene = Scene;

            blockEditTool.Framework = framework3D;
            blockEditTool.Scene = Scene;
            blockEditTool.CommandStack.AfterExecution += CommandStack_AfterExecution;
            blockEditTool.BlocksChanged = () => { updateInfillSymbolDisplay(); };

            // The single-segment tool starts horizontal; it gets the framework, scene and camera
            // that were built earlier in this method.
            singleSegmentTool = new Tools.Modeler.SingleSegmentTool(
                Framework3D, Scene, mCamera, Tools.Modeler.ModelerSegmentOrientation.Horizontal, true);

            singleSegmentTool.Applyed += Sender =>
            {
                OnToolApplyed(Sender);
                updateInfillSymbolDisplay();
            };

            singleSegmentTool.DoubleclickOnNothing = OnDoubleClickOnNothing;
            singleSegmentTool.ChangeToSelectTool = (sender, e, element) => { OnChangeToSelectTool(sender, e, element); };

            // Only the navigate tool is added to the panel's tool list here.
            panel_3D1.Tools.Add(navTool);

            updateInfillSymbolDisplay();

            crosssectionTool = new Tools.CrossSectionTool(Scene);
            crosssectionTool.Framework = framework3D;

            // Trims are enabled from the external interface's answer for this framework.
            UpdateFrameworkStatus();

            // trims do not exists in project defintion, ask the amadeus database
            this.buttonTrims.Enabled = global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.isTrimsEnabled(this.Framework3D);
        }

        /// <summary>
        /// Callback for the select tool; entering the colinear phase lets the Phase setter switch
        /// the UI.
        /// </summary>
        void SwitchToColinear()
        {
            Phase = UIPhase.ColinearEdge;
        }

        /// <summary>
        /// Applies the colour table from the XML file, initialises the panel dialogs, then shows or
        /// hides buttons by building type. Framework3D must be set first, because every visibility
        /// check reads its BuildingType.
        /// </summary>
        public void InitView()
        {
            HColorSetting.HN_ColorSetting hColorSetting = new HColorSetting.HN_ColorSetting();

            hColorSetting.loadXML("VelranexCol.xml");

            hColorSetting.SetButtonColorTable();

            // The colour setting object is disposed right after it has applied its table, so it is
            // not kept past this call.
            hColorSetting.Dispose();

            TPFormEdge.InitDialog();

            TPFormNode.InitDialog();

            verandaBlocksExpandablePanel.InitDialog();
            pergolaBlockPanel.InitDialog();

            UpdateStrap();

            cbtnLassoSelectionGroup.Visible = Framework3D.BuildingType == BuildingTypeEnum.Enum_Veranda;
            cbtnLassoSelectionPergolaBlocks.Visible = Framework3D.BuildingType == BuildingTypeEnum.Enum_PergolaBlock;

            bt_CreateGrid.Visible = Framework3D.BuildingType == BuildingTypeEnum.Enum_Grid;
            bt_CreateSash.Visible = Framework3D.BuildingType == BuildingTypeEnum.Enum_Sash;

            // Segment, mullion and transom buttons are hidden for pergola blocks and verandas and
            // shown for every other building type.
            bt_AddHorizontalSegment.Visible = Framework3D.BuildingType != BuildingTypeEnum.Enum_PergolaBlock && Framework3D.BuildingType != BuildingTypeEnum.Enum_Veranda;
            bt_AddVerticalSegment.Visible = Framework3D.BuildingType != BuildingTypeEnum.Enum_PergolaBlock && Framework3D.BuildingType != BuildingTypeEnum.Enum_Veranda;

            bt_mullion.Visible = Framework3D.BuildingType != BuildingTypeEnum.Enum_PergolaBlock && Framework3D.BuildingType != BuildingTypeEnum.Enum_Veranda;
            bt_transom.Visible = Framework3D.BuildingType != BuildingTypeEnum.Enum_PergolaBlock && Framework3D.BuildingType != BuildingTypeEnum.Enum_Veranda;

            labelGeomTools.TextAlign = Framework3D.BuildingType != BuildingTypeEnum.Enum_PergolaBlock ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;

            cbtnLassoSelectionCoveringFace.Visible = Framework3D.BuildingType == BuildingTypeEnum.Enum_Veranda || Framework3D.BuildingType == BuildingTypeEnum.Enum_PergolaBlock;

            buttonXF40.Visible = EnableF40Execution;
            buttonXF40HD.Visible = EnableF40Execution;
        }

        /// <summary>
        /// Returns veranda while no framework is loaded, so callers before InitData still get a
        /// value.
        /// </summary>
        public BuildingTypeEnum BuildingType
        {
            get
            {
                if (framework3D != null)
                    return framework3D.BuildingType;

                return BuildingTypeEnum.Enum_Veranda;
            }
        }

        public Framework3D.VirtualDatabase.Framework Framework3D
        {
            get { return framework3D; }
        }

        /// <summary>
        /// Opens the infill framework editor only for a face whose normal is horizontal and whose
        /// section code has an infill framework.
        /// </summary>
        public void EditInfillFramework(HydroWireframeFace face)
        {
            // "---" is the section code used when the face has no valid face resource.
            string sectionCode = "---";

            HydroWireframeFaceResource resource = face.ValidResource as HydroWireframeFaceResource;
            if (resource != null)
            {
                sectionCode = resource.Name;
            }

            // A face with |normal.z| under 1e-5 is vertical. A normal of (1,0,0) passes, while
            // (0,0,1) for a horizontal face is rejected.
            if ((Math.Abs(face.Normal.z) < 1e-5) && global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.HasInfillFramework(Framework3D, sectionCode))
            {
                global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.EditInfillFramework(Framework3D, face);
            }
        }

        /// <summary>
        /// Leaves the execution view. The back-to-edit button being visible is the flag that this
        /// view is active, so a second call does nothing.
        /// </summary>
        public void DisplayEditObjects()
        {
            if (bt_backToEditMode.Visible)
            {
                bt_backToEditMode.Visible = false;
                buttonXF40.Visible = true;
                buttonXF40HD.Visible = true;
                buttonTrims.Visible = true;

                Scene.RootModel.Visible = true;
                // The execution root is post-rendered before its reference is dropped, and the ID
                // overlays and their menu items are cleared with it.
                Scene.RootExecution.Postrender();
                Scene.RootExecution = null;

                EdgeIDs = null;
                NodeIDs = null;
                InfillIDs = null;

                edgeIDsToolStripMenuItem.Visible = false;
                nodeIDsToolStripMenuItem.Visible = false;
                infillIDsToolStripMenuItem.Visible = false;


                Framework3D.structure.SetVisibleExclusive(activeViewFilter, true);

                // A previous phase of Tool is not restored; it becomes Infill, and any other phase
                // comes back unchanged.
                Phase = previousPhase == UIPhase.Tool ? UIPhase.Infill : previousPhase;
            }
        }
        /// <summary>
        /// Pages are created and added in a fixed order. InitView and InitData both call InitDialog
        /// on these objects, so this handler must run before them.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            verandaBlocksExpandablePanel = new Forms.VerandaBlocksExpandablePanel(this);
            tc_main.AddPage(verandaBlocksExpandablePanel);

            pergolaBlockPanel = new Forms.PergolaBlockPanel(this);
            tc_main.AddPage(pergolaBlockPanel);
            

            TPFormEdge = new EdgesForm(this);
            tc_main.AddPage(TPFormEdge);
            TPFormEdge.Dock = DockStyle.Fill;

            TPFormNode = new NodesForm(this);

            tc_main.AddPage(TPFormNode);
            TPFormNode.Dock = DockStyle.Fill;

            TPFormInfill = new InfillsForm(this);
            tc_main.AddPage(TPFormInfill);
            TPFormInfill.Dock = DockStyle.Fill;


            // The face division page is a plain empty panel.
            TPFormFaceDivision = new Panel();

            tc_main.AddPage(TPFormFaceDivision);
        }

        /// <summary>
        /// Order: pop host variables, save, free wireframe objects, then release the scene and
        /// dispose the panel.
        /// </summary>
        public void Close()
        {
            global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.PopVariable1UntilRoot(Framework3D.CFramework);

            // Changes are saved before the wireframe objects are freed.
            framework3D.SaveChanges();

            framework3D.FreeWireframeModelObjects();

            Scene.Postrender();
            Scene.Release();
            panel_3D1.Dispose();
        }

        public void SaveFramework()
        {
            // Save any changes to the database
            framework3D.SaveChanges();
        }

        /// <summary>
        /// Same teardown as Close, but without the variable pop and the save, so unsaved edits are
        /// dropped.
        /// </summary>
        public void CloseWithoutSaving()
        {
            framework3D.FreeWireframeModelObjects();

            Scene.Postrender();
            Scene.Release();
            panel_3D1.Dispose();
        }

        private void checkBoxEdgeColor_Click(object sender, EventArgs e)
        {
            UseDifferentColorsForEdges(checkBoxEdgeColor.Checked);
        }

        private void checkBoxNodeColor_Click(object sender, EventArgs e)
        {
            UseDifferentColorsForNodes(checkBoxNodeColor.Checked);
        }

        private void cb_ShowFacesAlignement_Click(object sender, EventArgs e)
        {
            ShowFacesAlignement(cb_ShowFacesAlignement.Checked);
            Scene.Update();
            panel_3D1.Invalidate();
        }

        private void cb_ShowCutPlanes_Click(object sender, EventArgs e)
        {
            ShowCutPlanes(cb_ShowCutPlanes.Checked);
            Scene.Update();
            panel_3D1.Invalidate();
        }

        private void buttonOpenEdgeColorPalette_Click(object sender, EventArgs e)
        {
            var dlg = new EdgeColorPaletteForm();
            dlg.Show();
        }


        #region Interface to command classes

        /// <summary>
        /// The flag is not read; invalidating the edges makes the next redraw re-evaluate their
        /// colours. The left and right position variants below do the same.
        /// </summary>
        public void UseDifferentColorsForEdges(bool b)
        {
            Framework3D.Wireframe.EdgesInvalidate();
        }

        public void UseDifferentColorsForEdgePositionLeft(bool b)
        {
            Framework3D.Wireframe.EdgesInvalidate();
        }

        public void UseDifferentColorsForEdgePositionRight(bool b)
        {
            Framework3D.Wireframe.EdgesInvalidate();
        }

        /// <summary>
        /// Empty: checking the node colour box has no effect.
        /// </summary>
        public void UseDifferentColorsForNodes(bool b)
        {
        }

        /// <summary>
        /// Ignores the flag and only invalidates the edges; the caller then updates the scene and
        /// repaints.
        /// </summary>
        public void ShowCutPlanes(bool b)
        {
            Framework3D.Wireframe.EdgesInvalidate();
        }

        public void ShowFacesAlignement(bool b)
        {
        }

        public void DisplayFeedBackLines(bool b)
        {
        }

        #endregion

        internal void ClearSelection()
        {
            selectTool.DeselectAll();
        }

        /// <summary>
        /// Maps each wireframe element to its scene object before selecting it: edge to SceneEdge,
        /// face to SceneInfill and vertex to SceneNode. Any other type is skipped.
        /// </summary>
        internal void SelectElements(List<WireframeElement> SelectedelementList)
        {
            foreach (var element in SelectedelementList)
            {
                if (element is HydroWireframeEdge)
                {
                    selectTool.Select((element as HydroWireframeEdge).SceneEdge);
                    continue;
                }

                if (element is HydroWireframeFace)
                {
                    selectTool.Select((element as HydroWireframeFace).SceneInfill);
                    continue;
                }

                if (element is HydroWireframeVertex)
                {
                    selectTool.Select((element as HydroWireframeVertex).SceneNode);
                    continue;
                }
            }
        }

        private void checkBoxItemDisplayFBlines_CheckedChanged(object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
        {
            DisplayFeedBackLines(checkBoxItemDisplayFBlines.Checked);
        }

        private void checkBoxItemDisplayNormalFaces_CheckedChanged(object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
        {
        }

        private void buttonItemSave2File_Click(object sender, EventArgs e)
        {
            // The file name is relative, so the file is written to the process's current working
            // directory.
            framework3D.SaveWireframeToFile("XmlSaveFile.txt");
        }

        private void buttonItemSave2Amadeus_Click(object sender, EventArgs e)
        {
            framework3D.SaveWireframeToAmadeus();
        }

        private void buttonItemLoadFromFile_Click(object sender, EventArgs e)
        {

        }

        private void buttonItemLoadFromAmadeus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The error object created here is used for loading; what loading appends to it is then
        /// handed on to the E argument that was passed in.
        /// </summary>
        private void LoadFromAmadeus(H_ErrorPtr E)
        {
            // A fresh error object is used so only load errors are merged into E.
            var error = new Kernel.dotnet.M_Error();

            framework3D.LoadWireframeFromAmadeus(error);
            E.Merge(error);

            // The structure is reassigned after loading so the scene points at whatever structure
            // the load produced.
            Scene.Structure = framework3D.Structure;
            ResetModel(framework3D.Wireframe);

            // ResetModel comes before the full update so the wireframe group exists when the scene
            // is rebuilt.
            Scene.UpdateAll();
        }
    }
}
