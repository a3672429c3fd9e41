/*
 * Hosts the 3D view of a static construction and the results of its calculation on a graphics
 * panel, using DirectX or OpenGL. A Static3DFramework handed to SetStatic3DFramework supplies the
 * scene, and the first one also triggers creation of the editing tools. On every call the
 * control's long-lived groups (supports, point and line loads, edge measurements, window infills)
 * are attached to that scene and rebuilt from its lists. ViewMode decides which of these groups,
 * the wireframe and the result view are visible. Result views are built on a background task that
 * can be cancelled and awaited. CommitChanges invalidates the scene root and repaints the control,
 * and it runs after each visible change.
 */
using Kernel.dotnet.FrameworkAppHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Kernel.StaticConstruction.FrameworkHelper;
using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.View3d.Tool;
using Presentation.StaticConstruction.View3d;
using Presentation.Winforms.GraphicPanel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Presentation.StaticConstruction.Localization;
using Kernel.dotnet.SceneGraph;
using Presentation.StaticConstruction.Dialog.Control;
using System.Windows.Forms.Design;
using Kernel.dotnet;
using GlmSharp;

namespace Presentation.StaticConstruction.Dialog.Control
{
    public class StaticCalculation3DControl : Panel_3D
    {
        ViewToolsManager _viewToolsManager;
        Camera _camera;
        Static3DFramework _framework3D;
        StaticCalculationPropertyControl _propertiesControl;
        /// <summary>
        /// Set when the mouse moves with the right button held, so that releasing the button after
        /// a drag does not open the context menu.
        /// </summary>
        bool _mouseMove;
        StaticMaterialContext _materialContext;
        TextViewManager _textViewManager;
        /// <summary>
        /// Read by InitializeScene to apply a framework after the tools exist; it is cleared once
        /// applied.
        /// </summary>
        Static3DFramework _frameworkToSet;
        SceneContextMenuManager _sceneContextMenuManager;
        /// <summary>
        /// Hidden text box created on first SetFocus; selecting it gives keyboard focus to
        /// something other than the panel.
        /// </summary>
        System.Windows.Forms.Control _focusContainer;
        /// <summary>
        /// These groups and managers are created once for the control's lifetime and re-attached to
        /// the scene of whichever framework is current.
        /// </summary>
        SupportView3dGroup       _supportsGroup       = new  SupportView3dGroup();
        PointsLoadView3dGroup    _pointLoadsGroup     = new  PointsLoadView3dGroup();
        LineLoadView3dGroup      _lineLoadGroup       = new  LineLoadView3dGroup();
        EdgeMeasurmentGroup      _edgeMeasurmentGroup = new  EdgeMeasurmentGroup();
        ConstructionResultView   _constructionResultView    = new ConstructionResultView();
        EdgeEditManager          _edgeEditManager           = new EdgeEditManager();
        WindowInfillManager      _windowInfillManager = new WindowInfillManager();
        StaticLoadToSizeManager  _loadToSizeManager   = new StaticLoadToSizeManager();
        ViewControlMode            _viewMode = ViewControlMode.None;
        /// <summary>
        /// Background task that builds the result view; null until the first result view is
        /// requested.
        /// </summary>
        System.Threading.Tasks.Task _resultViewGenerate;
        /// <summary>
        /// Beams for a result view requested before the framework had a scene; replayed at the end
        /// of SetStatic3DFramework.
        /// </summary>
        List<StaticBeamResult> _pendingResultViewBeams = null;

        /// <summary>
        /// When false, SetFocus only moves focus if the caller forces it.
        /// </summary>
        public bool CatchFocus { get; set; } = true;

        public Presentation.StaticConstruction.View3d.Tool.ViewToolsManager ViewToolsManager
        {
            get { return _viewToolsManager; }
            private set { _viewToolsManager = value; }
        }
        public virtual PointsLoadView3dGroup PointLoadsGroup
        {
            get { return _pointLoadsGroup; }
        }
        public virtual EdgeEditManager EdgeEditManager
        {
            get { return _edgeEditManager; }
        }

        public StaticCalculationPropertyControl Properties
        {
            get { return _propertiesControl; }
            private set { _propertiesControl = value; }
        }

        public TextViewManager TextViewManager
        {
            get { return _textViewManager; }
            private set { _textViewManager = value; }
        }

        /// <summary>
        /// Read from the main controller's model on each access, not cached.
        /// </summary>
        public virtual ShapeType ShapeType
        {
            get { return MainForm._mainController.Model.ShapeModel.ShapeType; }
        }

        public SceneContextMenuManager SceneContextMenuManager
        {
            get { return _sceneContextMenuManager; }
            private set
            {
                _sceneContextMenuManager = value;
            }
        }

        public StaticMaterialContext MaterialContext
        {
            get { return _materialContext; }
            private set
            {
                _materialContext = value;
            }
        }

        public virtual ViewControlMode ViewMode
        {
            get { return _viewMode; }
            set
            {
                ChangeViewMode(value);
            }
        }

        /// <summary>
        /// Tools[0] is always the NavigateTool added in InitializeControl, so the user tool
        /// occupies slot 1.
        /// </summary>
        public virtual Presentation.Winforms.GraphicPanel.Tool UserTool
        {
            get
            {
                if (Tools.Count > 1)
                    return Tools[1];
                return null;
            }
            set
            {
                // Removes every tool after the navigation tool, so at most one user tool is
                // installed; assigning null only clears.
                while (Tools.Count > 1)
                    Tools.RemoveAt(1);
                if (value != null)
                    Tools.Add(value);
            }
        }

        public StaticCalculationMainForm MainForm { get; private set; }

        public StaticCalculation3DControl(StaticCalculationMainForm mainForm)
        {           
            // Must run first because it creates _camera and the navigation tool that the rest of
            // the control relies on.
            InitializeControl();
            this.GraphicsAPI = Presentation.Winforms.GraphicPanel.GraphicsAPI.Directx11;
            AntiAliasing = Presentation.Winforms.GraphicPanel.AALevel.MSAA_x16;

            MaterialContext = new StaticMaterialContext();
            // The text view manager takes the material context, so the context has to be created
            // before it.
            TextViewManager = new TextViewManager(MaterialContext);

            ViewToolsManager = new ViewToolsManager(this);
            
            _viewMode = ViewControlMode.None;
            MainForm = mainForm;
            // Unsubscribed again in CloseApplication.
            mainForm.OnProcessKeyPreview += OnProcessKeyPreview;

            // Needs the tools manager, which is why ViewToolsManager is created earlier.
            SceneContextMenuManager = new SceneContextMenuManager(ViewToolsManager, this);

            MouseDown  += StaticCalculation3DControl_MouseDown;
            MouseUp    += StaticCalculation3DControl_MouseUp;
            MouseMove  += StaticCalculation3DControl_MouseMove;
            Resize     += StaticCalculation3DControl_Resize;
            Render     += StaticCalculation3DControl_Render;
        }

        /// <summary>
        /// Draws with whichever backend the panel created; with no framework set, neither branch
        /// draws anything.
        /// </summary>
        private void StaticCalculation3DControl_Render(object sender, RenderEventArgs e)
        {
            if (e.Context is Presentation.Winforms.GraphicPanel.GlContext)
            {
                _framework3D?.Scene.PrerenderGL();
                _framework3D?.Scene.RenderGL();
                return;
            }
            var dxctx = e.Context as Presentation.Winforms.GraphicPanel.DxContext;
            if (dxctx != null)
            {
                // The DirectX device is handed to Scene on every frame, before prerendering.
                Scene.SetDevicePtr(dxctx.Device);
                _framework3D?.Scene.PrerenderDX();
                _framework3D?.Scene.RenderDX(dxctx.DeviceContext);
            }
        }

        private void StaticCalculation3DControl_Resize(object sender, EventArgs e)
        {
            // Before a framework exists there is no scene camera whose projection could be
            // updated.
            if (_framework3D == null)
                return;
            _framework3D.Scene.Camera.UpdateProjection(this.Width, this.Height);
        }

        /// <summary>
        /// Applies a view mode by hiding every group and then showing only the subset that mode
        /// needs. Assigning the current mode returns early, which is why callers reset _viewMode to
        /// None before reassigning it to force a refresh. Without a scene only the mode is stored,
        /// and it takes effect later when SetStatic3DFramework reapplies it.
        /// </summary>
        private void ChangeViewMode(ViewControlMode value)
        {
            if (value == _viewMode)
                return;

            if (_framework3D != null && _framework3D.Scene != null)
            {
                CommitChanges();

                // Hides all groups and detaches the result view; each case below turns visibility
                // back on selectively. The wireframe is not touched there, so each case sets it
                // itself.
                ClearSceneRoot();

                switch (value)
                {
                    case ViewControlMode.Framework:
                    case ViewControlMode.FrameworkWithoutSupports:
                        if (_framework3D != null)
                        {
                            _pointLoadsGroup.IsVisible = true;
                            _lineLoadGroup.IsVisible = true;
                            _edgeMeasurmentGroup.IsVisible = true;
                            // Framework shows supports and FrameworkWithoutSupports hides them;
                            // loads, measurements, infills and wireframe are shown in both.
                            _supportsGroup.IsVisible = value != ViewControlMode.FrameworkWithoutSupports;
                            _windowInfillManager.IsVisible = true;
                            _framework3D.WireframeModelSceneGroup.Visible = true;
                        }
                        break;
                    case ViewControlMode.Results:
                    case ViewControlMode.ResultsWithoutSupports:
                    case ViewControlMode.ResultsWithoutValues:
                    case ViewControlMode.ResultsWithoutValuesAndSupports:
                        // Once the result view exists it replaces the wireframe, and loads and
                        // infills stay hidden. Until then the construction is shown as in
                        // framework mode.
                        if(_constructionResultView.IsViewGenerated)
                        {
                            ChangeResultViewVisibility(true);
                            _edgeMeasurmentGroup.IsVisible = true;
                            _framework3D.WireframeModelSceneGroup.Visible = false;
                        }
                        else if (_framework3D != null)
                        {
                            _pointLoadsGroup.IsVisible = true;
                            _lineLoadGroup.IsVisible = true;
                            _edgeMeasurmentGroup.IsVisible = true;
                            _windowInfillManager.IsVisible = true;
                            _framework3D.WireframeModelSceneGroup.Visible = true;
                        }

                        // Supports are shown for Results and ResultsWithoutValues and stay hidden
                        // for the two "WithoutSupports" variants. Example: ResultsWithoutValues
                        // with a generated view shows the result view, measurements and supports,
                        // hides the wireframe, and turns values off.
                        switch (value)
                        {
                            case ViewControlMode.ResultsWithoutSupports:
                            case ViewControlMode.ResultsWithoutValuesAndSupports:
                                break;
                            default:
                                _supportsGroup.IsVisible = true;
                                break;
                        }
                        if(value == ViewControlMode.ResultsWithoutValues || value == ViewControlMode.ResultsWithoutValuesAndSupports)
                        {
                            _constructionResultView.ShowValues = false;
                        }
                        else
                        {
                            _constructionResultView.ShowValues = true;
                        }
                        break;

                    // Raw results add the result view even if it has not been generated. Values,
                    // wireframe, measurements, loads, infills and supports all stay hidden.
                    case ViewControlMode.ResultsRaw:
                        ChangeResultViewVisibility(true);
                        _constructionResultView.ShowValues = false;
                        _framework3D.WireframeModelSceneGroup.Visible = false;
                        break;
                }

                CommitChanges();
            }
            _viewMode = value;
        }

        /// <summary>
        /// The Contains checks make adding and removing idempotent, so the result view is never in
        /// the root twice and removing it when absent does nothing.
        /// </summary>
        private void ChangeResultViewVisibility(bool visible)
        {
            if (visible)
            {
                if (!_framework3D.Scene.Root.Children.Contains(_constructionResultView))
                    _framework3D.Scene.Root.Children.Add(_constructionResultView);
            }
            else
            {
                if (_framework3D.Scene.Root.Children.Contains(_constructionResultView))
                    _framework3D.Scene.Root.Children.Extract(_constructionResultView);
            }
        }

        /// <summary>
        /// Copies the model's stored camera tuple (vision center, look direction, distance) onto
        /// _camera when one exists; otherwise _camera keeps its current values. Either way _camera
        /// becomes the scene camera, so _framework3D must already be set.
        /// </summary>
        public void UpdateCameraByModel()
        {
            var cam = MainForm._mainController.Model.CameraPosition;
            if (cam != null)
            {
                _camera.VisionCenter = cam.Item1;
                _camera.LookDirection = cam.Item2;
                _camera.DistFromVisionCenter = cam.Item3;
                CommitChanges();
            }
            _framework3D.Scene.Camera = _camera;
        }
        
        /// <summary>
        /// Builds the three tool sets once per control: PointLineLoad (point and line load tools),
        /// geometryEdit (edge select, edge measurement, measurement edit and support edit) and
        /// oneBeamEdit (a support editor only). SetStatic3DFramework later looks these up by type
        /// to initialize them.
        /// </summary>
        private void InitializeScene()
        {
            if (_framework3D == null)
                return;

            UpdateCameraByModel();

            var pointLoadTool = new MultiTool(_framework3D.Scene,this);
            pointLoadTool.Tools.TryAdd(MultiToolElementType.PointLoad, new PointLoadTool(pointLoadTool));
            pointLoadTool.Tools.TryAdd(MultiToolElementType.LineLoad, new LineLoadTool(pointLoadTool));
            ViewToolsManager.AddTool(ViewToolType.PointLineLoad,pointLoadTool);

            var edgeTool = new MultiTool(_framework3D.Scene, this);
            edgeTool.Tools.TryAdd(MultiToolElementType.EdgeSelect, new EdgeSelectTool(edgeTool));
            EdgeMeasurementTool emt = new EdgeMeasurementTool(edgeTool);
            // Any edge change resets the Geometry wizard step; the handler is removed in
            // CloseApplication.
            emt.EdgeModified += OnEdgeModified;

            edgeTool.Tools.TryAdd(MultiToolElementType.EdgeMeasurment, emt);
            edgeTool.Tools.TryAdd(MultiToolElementType.MeasurmentEdit, new MeasurmentEditTool(edgeTool));
            edgeTool.Tools.TryAdd(MultiToolElementType.SupportsEdit, new SupportEditTool(edgeTool));
            ViewToolsManager.AddTool(ViewToolType.geometryEdit, edgeTool);

            MultiTool oneBeamEditTool = new MultiTool(_framework3D.Scene, this);
            SupportEditTool    be = new SupportEditTool(oneBeamEditTool);
            // The single-beam editor shows measurements and cannot remove supports, unlike the
            // support editor in the geometry tool set.
            be.ShowMeasurements = true;
            be.SupportsRemoveEnabled = false;
            oneBeamEditTool.Tools.TryAdd(MultiToolElementType.SupportsEdit, be);
            ViewToolsManager.AddTool(ViewToolType.oneBeamEdit, oneBeamEditTool);

            if (_frameworkToSet != null)
            {
                SetStatic3DFramework(_frameworkToSet);
                _frameworkToSet = null;
            }
        }

        /// <summary>
        /// The first framework assigned creates the tools. A different framework replaces the
        /// current one, and the same framework skips straight to the refresh below. In the first
        /// two cases the current view mode is reapplied through the None reset. After that, every
        /// call re-attaches the groups, rebuilds them from the framework's lists and re-initializes
        /// each tool against them.
        /// </summary>
        internal void SetStatic3DFramework(Static3DFramework framework3D)
        {
            if (_framework3D == null)
            {
                _framework3D = framework3D;
                InitializeScene();
                var tmp = _viewMode;
                _viewMode = ViewControlMode.None;
                ViewMode = tmp;
            }
            else if (_framework3D != framework3D)
            {
                _framework3D = framework3D;
                var tmp = _viewMode;
                _viewMode = ViewControlMode.None;
                ViewMode = tmp;
            }

            // The Contains checks let repeated calls reuse the same groups without adding
            // duplicates to the root.
            if (!_framework3D.Scene.Root.Children.Contains(_supportsGroup))
            {
                _framework3D.Scene.Root.Children.Add(_supportsGroup);
            }
            if (!_framework3D.Scene.Root.Children.Contains(_edgeMeasurmentGroup))
            {
                _framework3D.Scene.Root.Children.Add(_edgeMeasurmentGroup);
            }
            if (!_framework3D.Scene.Root.Children.Contains(_pointLoadsGroup))
                _framework3D.Scene.Root.Children.Add(_pointLoadsGroup);

            if (!_framework3D.Scene.Root.Children.Contains(_lineLoadGroup))
                _framework3D.Scene.Root.Children.Add(_lineLoadGroup);

            if (!_framework3D.Scene.Root.Children.Contains(_windowInfillManager))
                _framework3D.Scene.Root.Children.Add(_windowInfillManager);

            // Each group is emptied before being refilled, so a call with the same framework
            // rebuilds the groups rather than appending to them.
            _supportsGroup.Cleanup();
            _supportsGroup.FromList(framework3D.Supports, MaterialContext);

            _pointLoadsGroup.Cleanup();
            _pointLoadsGroup.SetSizeManager(_loadToSizeManager);
            _pointLoadsGroup.FromList(framework3D.PointLoads, framework3D.Wireframe, _framework3D, MaterialContext);
            var plt = MultiToolHelper.GetPointLoadTool(ViewToolsManager);
            if (plt != null)
            {
                plt.Initialize(_pointLoadsGroup, framework3D, MaterialContext);
            }

            _lineLoadGroup.Cleanup();
            _lineLoadGroup.Initialize(_loadToSizeManager, MaterialContext);
            // The size manager gets the framework before the line loads are built. UpdateSize runs
            // only after both load groups are filled.
            _loadToSizeManager.SetFramework(framework3D);
            _lineLoadGroup.FromList(framework3D.LineLoads);
            var llt = MultiToolHelper.GetLineLoadTool(ViewToolsManager);
            if (llt != null)
            {
                llt.Initialize(_lineLoadGroup, framework3D);
            }
            _loadToSizeManager.UpdateSize(false);


            var gt = ViewToolsManager.GetTool(ViewToolType.geometryEdit) as MultiTool;
            if (gt != null)
            {
                MultiToolElement te;
                EdgeSelectTool est = null;
                if (gt.Tools.TryGetValue(MultiToolElementType.EdgeSelect, out te))
                {
                    // The edge select tool is captured so the measurement and measurement-edit
                    // tools can be linked to it; it stays null if the geometry tool set has none.
                    est = te as EdgeSelectTool;
                    if (est != null)
                    {
                        est.Initialize(framework3D, _edgeMeasurmentGroup, MaterialContext);
                        if (_edgeEditManager != null)
                        {
                            _edgeEditManager.SetEdgeSelectTool(est);
                        }
                    }
                }
                EdgeMeasurementTool emt = null;
                if (gt.Tools.TryGetValue(MultiToolElementType.EdgeMeasurment, out te))
                {
                    emt = te as EdgeMeasurementTool;
                    if (emt != null)
                    {
                        // The edit manager receives the measurement tool before emt.Initialize is
                        // handed the manager.
                        if (_edgeEditManager != null)
                        {
                            _edgeEditManager.SetEdgeMeasurementTool(emt);
                        }
                        emt.Initialize(_edgeEditManager, framework3D, _edgeMeasurmentGroup, MaterialContext);
                        emt.SetEdgeSelectTool(est);
                        emt.RefreshDimensions(false);
                    }
                }
                if (gt.Tools.TryGetValue(MultiToolElementType.MeasurmentEdit, out te))
                {
                    MeasurmentEditTool met = te as MeasurmentEditTool;
                    if (met != null)
                    {
                        met.Initialize(framework3D, _edgeMeasurmentGroup, emt, est);                       
                    }
                }
                if (gt.Tools.TryGetValue(MultiToolElementType.SupportsEdit, out te))
                {
                    SupportEditTool se = te as SupportEditTool;
                    if (se != null)
                    {
                        se.Initialize(_supportsGroup, framework3D);
                    }
                }                
            }
           
            var oet = ViewToolsManager.GetTool(ViewToolType.oneBeamEdit) as MultiTool;
            MultiToolElement oet_te;
            if (oet != null && oet.Tools.TryGetValue(MultiToolElementType.SupportsEdit, out oet_te))
            {
                SupportEditTool se = oet_te as SupportEditTool;
                if (se != null)
                {
                    se.Initialize(_supportsGroup, framework3D);
                }
            }
            SceneContextMenuManager.Initialize(_edgeEditManager);
            
            // Window infills depend on the shape model as well as the framework, so they are
            // rebuilt on every call.
            _windowInfillManager.Initialize(framework3D, MainForm._mainController.Model.ShapeModel);
            _windowInfillManager.CreateInfils();

            _framework3D.Update();

            CommitChanges();

            // Replays a result view requested while the framework had no scene.
            if(_pendingResultViewBeams != null)
            {
                CreateNewResultView(_pendingResultViewBeams);
                _pendingResultViewBeams = null;
            }
        }
        
        /// <summary>
        /// Sets panel layout, creates the working camera from the control's current size, and
        /// installs NavigateTool as the only tool. This makes it tool 0, which UserTool leaves in
        /// place.
        /// </summary>
        private void InitializeControl()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.White;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "StaticCalculation3DControl";

            Welnevan.Serialization.SerializationProfile.TracingEnabled = true;
            Welnevan.Serialization.SerializationProfile.SkipAssemblies("MFCM140d");
            
            _camera = new Camera(this.Width, this.Height, new vec3(0), 6000, 0, (float)(3.0 * Math.PI / 4.0));
            _camera.GridSlide = false;
            
            this.Tools.Clear();
            this.Tools.Add(new NavigateTool(_camera));

            this.ResumeLayout();

        }

        /// <summary>
        /// Does nothing without a framework; otherwise hides every group and detaches the result
        /// view, leaving the wireframe untouched.
        /// </summary>
        private void ClearSceneRoot()
        {
            if (_framework3D == null)
                return;

            _pointLoadsGroup.IsVisible = false;
            _lineLoadGroup.IsVisible = false;
            _edgeMeasurmentGroup.IsVisible = false;
            _supportsGroup.IsVisible = false;
            _windowInfillManager.IsVisible = false;
            ChangeResultViewVisibility(false);
        }
               
        /// <summary>
        /// Pushes pending edge edits into the framework before converting the internal framework
        /// back to the native model, so that the conversion includes the edits. It is a no-op
        /// before a framework is set.
        /// </summary>
        public void UpdateNative(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            if (_framework3D == null)
                return;

            //apply changes to edge measurement group
            if (_edgeEditManager != null)
            {
                _edgeEditManager.ApplyChanges(_framework3D);
            }

            ShapeGeometryHelper.Internal3DFrameworkToNative(model);
            
        }

        /// <summary>
        /// Stores the current scene camera into the model as the same tuple UpdateCameraByModel
        /// reads back.
        /// </summary>
        public void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
             var camPos = _framework3D.Scene.Camera.VisionCenter;
             var look   = _framework3D.Scene.Camera.LookDirection;
             var dist   = _framework3D.Scene.Camera.DistFromVisionCenter;
             model.CameraPosition = new Tuple<vec3, vec3, float>(camPos, look, dist);
        }

        /// <summary>
        /// The result task is cancelled and awaited first, before the views and the scene are
        /// released. Event handlers are detached next. The result view is then detached from the
        /// root, and it and the scene are post-rendered and released separately before the control
        /// is disposed.
        /// </summary>
        public void CloseApplication()
        {
            ResultViewGenerateCancelWait();
            _edgeEditManager?.Dispose();
            _edgeMeasurmentGroup.Cleanup();

            MainForm.OnProcessKeyPreview -= OnProcessKeyPreview;
            
            var gt = (ViewToolsManager.GetTool(ViewToolType.geometryEdit) as MultiTool);
            MultiToolElement te;
            if (gt != null && gt.Tools.TryGetValue(MultiToolElementType.EdgeMeasurment, out te) && te is EdgeMeasurementTool)
            {
                (te as EdgeMeasurementTool).EdgeModified -= OnEdgeModified;  
            }

            ChangeResultViewVisibility(false);
            _constructionResultView.Postrender();
            _constructionResultView.Release();
            _framework3D.Scene.Postrender();
            _framework3D.Scene.Release();
            base.Dispose();
        }

        public void CreateNewResultView(CancelRequestHandle cancelHandle)
        {
            CreateNewResultView(cancelHandle, null);
        }

        public void CreateNewResultView(List<StaticBeamResult> beams)
        {
            CreateNewResultView(null, beams);
        }

        /// <summary>
        /// If a framework exists but has no scene yet, the beams are stored and the call returns.
        /// Otherwise the size is computed, any running generation is cancelled and awaited, and the
        /// view is re-initialized with the new beams. The caller's handle is checked only before
        /// the task starts; the task itself receives the result view as its cancel handle.
        /// </summary>
        public void CreateNewResultView(CancelRequestHandle cancelHandle, List<StaticBeamResult> beams)
        {
            if(_framework3D != null && _framework3D.Scene == null)
            {
                _pendingResultViewBeams = beams;
                return;
            }
            var min = vec3.Zero;
            var max = vec3.Zero;
            _framework3D.SceneNodesMinMax(ref min, ref max);
            // The diagonal of the scene's bounding box. For example, min (0,0,0) and max
            // (3000,4000,0) give 5000.
            float constructionSize = (min - max).Length;  //Maximum external diameter
            
            ResultViewGenerateCancelWait();

            if (cancelHandle != null && cancelHandle.CancelRequested)
                return;

            _constructionResultView.Initialize(beams, MaterialContext);
            
            // Only the Results and ResultsWithoutSupports modes are refreshed here, so the freshly
            // initialized view shows at once in those modes.
            if (ViewMode == ViewControlMode.Results  || ViewMode == ViewControlMode.ResultsWithoutSupports)
            {
                var tmp = ViewMode;
                _viewMode = ViewControlMode.None;
                ViewMode = tmp;
            }

            if (cancelHandle != null && cancelHandle.CancelRequested)
                return;

            _resultViewGenerate = new System.Threading.Tasks.Task(() =>
            {
                                                    // A failure in generation marks the view as
                                                    // terminated instead of surfacing it from the task.
                                                    try
                                                    {
                                                        ResultViewGenerationTask(_constructionResultView, constructionSize);
                                                    }
                                                    catch
                                                    {
                                                        _constructionResultView.SetTerminated();
                                                    }                  
                                                }  );
            _resultViewGenerate.Start();
           
        }

        /// <summary>
        /// Runs on the background task: it calculates the result geometry with progress reporting,
        /// and unless cancellation was requested it refreshes the two result modes and repaints.
        /// </summary>
        private void ResultViewGenerationTask(CancelRequestHandle cancelHandle, float constructionSize)
        {
             _constructionResultView.Calculate(constructionSize,TextViewManager, cancelHandle, MainForm._mainController.ReportValidationProgress );

            if (cancelHandle!=null && cancelHandle.CancelRequested)
                return;

            if (ViewMode == ViewControlMode.Results || ViewMode == ViewControlMode.ResultsWithoutSupports)
            {
                var tmp = ViewMode;
                _viewMode = ViewControlMode.None;
                ViewMode = tmp;
            }
            CommitChanges();
        }

        #region mouse events
        private void StaticCalculation3DControl_MouseDown(object sender, MouseEventArgs e)
        {
            // A new right-button press starts out as "no drag".
            if (e.Button == MouseButtons.Right)
                _mouseMove = false;
        }

        private void StaticCalculation3DControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                _mouseMove = true;
        }

        /// <summary>
        /// A right click without a drag opens the scene context menu. Every button release then
        /// tries to move focus.
        /// </summary>
        private void StaticCalculation3DControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (!_mouseMove)
                    SceneContextMenuManager.Show();
            }
            SetFocus();
        }

        /// <summary>
        /// The hidden text box is added to Parent on the first call, so the control must already
        /// have a parent. Focus moves only when CatchFocus is true or the call forces it.
        /// </summary>
        public void SetFocus(bool forceSetFocus = false)
        {                     
            if(_focusContainer == null)
            {
                _focusContainer = new TextBox();
                _focusContainer.Visible = false;
                Parent.Controls.Add(_focusContainer);
                _focusContainer.SendToBack();
            }

            if (CatchFocus || forceSetFocus)
            {
                _focusContainer.ResetText();
                _focusContainer.Select();
            }
        }
        #endregion mouse events
        /// <summary>
        /// Does nothing when no generation ran or it already finished. Otherwise it requests
        /// cancellation on the view, blocks until the task ends, and then waits for form
        /// initialization.
        /// </summary>
        public void ResultViewGenerateCancelWait()
        {
            if (_resultViewGenerate == null || _resultViewGenerate.IsCompleted)
                return;

            _constructionResultView.RequestCancel();
            _resultViewGenerate.Wait();
            MainForm._mainController.WaitForFormInitialization();
        }

        private void OnProcessKeyPreview(ref Message m)
        {
            // The message's WParam is read as the key code; only Home is handled, and it recenters
            // the camera.
            var key = (Keys)(int)m.WParam;
            switch (key)
            {
                case Keys.Home:
                    CenterSceneOnConstruction();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The scene root is invalidated so the scene rebuilds its state, and the control is
        /// invalidated so it repaints.
        /// </summary>
        private void CommitChanges()
        {
            if (_framework3D != null)
            {
                _framework3D.Scene.Invalidate(_framework3D.Scene.Root);
            }
            Invalidate();
        }

        private void OnEdgeModified()
        {
            MainForm._mainController.ResetAvailableStep(Controller.StaticConstructionWizardStep.Geometry);
        }

        /// <summary>
        /// Returns silently if any link from framework to camera is missing; otherwise it focuses
        /// the camera on the whole root.
        /// </summary>
        public void CenterSceneOnConstruction()
        {
            if (_framework3D == null || _framework3D.Scene == null || _framework3D.Scene.Root == null || _framework3D.Scene.Camera == null)
                return;
            _framework3D.Scene.Camera.Focus(_framework3D.Scene, _framework3D.Scene.Root);
            CommitChanges();
        }

        /**
         * 0 - construction view
         * 1 - result view
         * 2 - result view without values
         * */
        public void GenerateReportSceneViews(out Bitmap constructionView, out Bitmap resultView, out Bitmap resultWithoutValuesView)
        {
            //Wait initialization
            MainForm._mainController.WaitForFormInitialization();
            
            // The construction image takes every construction group plus the wireframe.
            var list = new List<GraphElement>();
            list.AddRange(_pointLoadsGroup.Children);
            list.AddRange(_lineLoadGroup.Children);
            list.AddRange(_edgeMeasurmentGroup.Children);
            list.AddRange(_supportsGroup.Children);
            list.AddRange(_windowInfillManager.Children);
            list.AddRange(_framework3D.WireframeModelSceneGroup.Children);
            constructionView = ElementsToBitmap(list);
            
            // Results are captured only after any running generation finishes.
            _resultViewGenerate?.Wait();
            
            list.Clear();
            list.AddRange(_edgeMeasurmentGroup.Children);
            list.AddRange(_supportsGroup.Children);
            list.Add(_constructionResultView.MainGroup);
            resultWithoutValuesView = ElementsToBitmap(list);
              
            // The full result image reuses the no-values list and adds the values group, so it is
            // always a superset of the previous image.
            list.Add(_constructionResultView.ValuesGroup);
            resultView = ElementsToBitmap(list);
        }

        /// <summary>
        /// Renders the given elements into an off-screen bitmap whose size comes from the STATICS
        /// section of the configuration file, defaulting to 650 by 650. Without an OpenGL context
        /// it returns an empty bitmap of that size. Otherwise it sizes the context to the bitmap,
        /// renders a temporary scene, and restores the original size.
        /// </summary>
        private Bitmap ElementsToBitmap(List<GraphElement> elements)
        {
            int wb = HN_ConfigurationFile.GetINIInt("STATICS", "BITMAP_WIDTH", 650);  
            int hb = HN_ConfigurationFile.GetINIInt("STATICS", "BITMAP_HEIGHT", 650);
            
            var ctx = Context as GlContext;
            if (ctx == null)
                return new Bitmap(wb, hb);

            int w = ctx.GetWidth();
            int h = ctx.GetHeight();
            ctx.SetSize(wb, hb);

            var scene = new Scene();
            foreach (var e in elements)
            {
                scene.Root.Children.Add(e);
            }
            // The temporary camera takes the live camera's center, distance and direction, then
            // Focus fits it to the elements, so the view angle matches the screen.
            scene.Camera = new Camera(wb, hb, _camera.VisionCenter, _camera.DistFromVisionCenter, 0, 0);
            scene.Camera.LookDirection = _camera.LookDirection;
            scene.Camera.Focus(scene, scene.Root);

            scene.Invalidate(scene.Root);  
          
            var bmp = RenderUtil.RenderToBitmapGL(scene, ctx.mHDC, ctx.mHGLRC, wb, hb);
            
            ctx.SetSize(w, h);
            
            // The elements are taken off the temporary root before that scene is post-rendered and
            // released.
            scene.Root.Children.Clear();
            scene.Postrender();
            scene.Release();
            return bmp;
        }
                
        /// <summary>
        /// Scans a 5-pixel band along each of the four edges and returns true at the first pixel
        /// that differs from the control's background. For a 650 by 650 bitmap that covers rows 0–4
        /// and 645–649 and columns 0–4 and 645–649.
        /// </summary>
        private bool HaveBorder(ref Bitmap bmp)
        {
            var c = this.BackColor;
            for (int x = 0; x < bmp.Width; x++)
            {                
                for (int b= 0; b < 5; b++)
                {
                    if (!ArePixelsIdentical(ref bmp, x, b, ref c) || !ArePixelsIdentical(ref bmp, x, bmp.Height - 1 - b, ref c))
                        return true;
                }
            }
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int b = 0; b < 5; b++)
                {
                    if (!ArePixelsIdentical(ref bmp, b, y, ref c) || !ArePixelsIdentical(ref bmp, bmp.Width-1 - b, y, ref c))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Requires an exact match of all four ARGB channels; a near-white pixel counts as
        /// different.
        /// </summary>
        private bool ArePixelsIdentical(ref Bitmap bmp, int x, int y, ref Color c)
        {
            var pixel = bmp.GetPixel(x, y);
            return pixel.R == c.R && pixel.B == c.B && pixel.G == c.G && pixel.A == c.A;
        }
    } //class

} //namespace
