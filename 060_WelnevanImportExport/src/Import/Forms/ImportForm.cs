/*
 * Shows an imported file in a 3D preview, lets the user select parts of it and, on closing,
 * exposes the selected geometry as lists of scene-space vertices. Creating the control builds the
 * scene, loads the file into an import group and installs a selection tool. The first activation
 * after that puts the model into the scene, either as merged face groups or whole. Pressing the
 * close button, which also returns OK as the dialog result, reads the selection handler's picked
 * visuals and fills Vertices, which stays empty until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.ProductModeling;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Appearance.Modifiers;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.Utils;

namespace Welnevan.ImportExport.Import.Forms
{
    public class ImportForm : Form
    {
        protected ILog Log = Utils.Log.ForClass<ImportForm>(true);

        private readonly string _fileName;
        private readonly IObjectContext _ctx;
        private readonly IObjectCache _cache;

        /// <summary>
        /// The model shown in the preview, set through Add; while it is null nothing is put into
        /// the scene.
        /// </summary>
        private VisualNode _importModel;
        /// <summary>
        /// Chooses between merged face groups and the whole model when the scene is filled, and
        /// decides whether vertices are collected on close.
        /// </summary>
        private bool _mergeFaces = true;

        private ObjectSelectionTool _selectionTool;
        private ObjectSelectionTool.SelectionHandler _selectionHandler;

        /// <summary>
        /// Holds one entry per selected primitive. Each entry is a deferred LINQ sequence, so
        /// vertices are transformed only when a caller enumerates it, and the mesh is read at that
        /// time.
        /// </summary>
        private readonly List<IEnumerable<Vect3>> _vertices = new List<IEnumerable<Vect3>>();

        public IEnumerable<IEnumerable<Vect3>> Vertices
        {
            get
            {
                return _vertices;
            }
        }

        public ObjectSelectionTool SelectionTool
        {
            get
            {
                // Created on first access, and Scene is captured at that moment, so the first read
                // must come after InitXna has made the scene; InitXna reads it right after doing
                // so.
                if (_selectionTool == null)
                {
                    // The checkbox is passed as a delegate, so its state is read whenever the tool
                    // calls it rather than once here.
                    _selectionTool = new ObjectSelectionTool(Scene, Scene, SelectionModifier, null, IsStoreSelectionChecked);
                    _selectionTool.SetHandlers(SelectionHandler);
                }

                return _selectionTool;
            }
        }

        public ObjectSelectionTool.SelectionHandler SelectionHandler
        {
            get
            {
                if (_selectionHandler == null)
                {
                    // Lasso selection is off. This handler's SelectedVisuals is what
                    // btnClose_Click reads.
                    _selectionHandler = new FaceSelectionHandler { LassoSelectionEnabled = false };
                }

                return _selectionHandler;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            Log.Info("ImportForm.OnShown()");

            base.OnShown(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            Log.Info("ImportForm.OnClosing()");

            base.OnClosing(e);
        }

        public ImportForm(string fileName, ILibrary library)
            : this(fileName, library, library.Cache)
        {
        }

        /// <summary>
        /// Only stores the arguments; the scene and the model are built later, from
        /// OnCreateControl.
        /// </summary>
        public ImportForm(string fileName, IObjectContext ctx, IObjectCache cache)
        {
            InitializeComponent();

            _fileName = fileName;
            _ctx = ctx;
            _cache = cache;

            LocalizeTexts();
        }

        private void LocalizeTexts()
        {
            Text = CultureData.TitleImportModel;

            groupBoxSelection.Text = CultureData.ImportModel_Selection;
            btnSelectAll.Text = CultureData.ImportModel_SelectAll;
            chboxCollectionForStoring.Text = CultureData.ImportModel_CollectionForStoring;
            btnClose.Text = CultureData.ImportModel_Close;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Clearing first means a second press does not append the same vertices again; with
            // merging off, the list stays empty.
            _vertices.Clear();
            if (_mergeFaces) GetSelectedObjectsVertices();
        }

        private void GetSelectedObjectsVertices()
        {
            // Both group kinds are handled the same way: each child primitive's vertex positions
            // are carried through that primitive's own transform.
            foreach (var mergedFace in SelectionHandler.SelectedVisuals.Where(e => e is MergedFaceGroup))
            {
                foreach (VisualPrimitive visualPrimitive in ((MergedFaceGroup)mergedFace).Children)
                {
                    // m is declared inside the loop, so each deferred lambda keeps its own matrix;
                    // HomogeneTransform takes it by ref.
                    var m = (Matrix4F)visualPrimitive.Transform.GetValue();
                    _vertices.Add(visualPrimitive.Geometry.Mesh.Vertices.Select(e => (Vect3)Matrix4F.HomogeneTransform(e.Position, ref m)));
                }
            }

            foreach (var importGroup in SelectionHandler.SelectedVisuals.Where(e => e is ImportGroup))
            {
                foreach (VisualPrimitive visualPrimitive in ((ImportGroup)importGroup).Children)
                {
                    var m = (Matrix4F)visualPrimitive.Transform.GetValue();
                    _vertices.Add(visualPrimitive.Geometry.Mesh.Vertices.Select(e => (Vect3)Matrix4F.HomogeneTransform(e.Position, ref m)));
                }
            }
        }

        /// <summary>
        /// Only records the model and the mode. The scene is filled later by OnActivated, and only
        /// on the first activation that finds a model.
        /// </summary>
        public void Add(VisualNode importModel, bool mergeFaces = true)
        {
            _importModel = importModel;
            _mergeFaces = mergeFaces;
        }

        #region Handler

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            _selectionTool.SelectAll();
        }

        /// <summary>
        /// Handed to the selection tool as its callback for the storing checkbox.
        /// </summary>
        private bool IsStoreSelectionChecked()
        {
            return chboxCollectionForStoring.Checked;
        }

        #endregion

        #region 3D preview

        private void ImportModelFromFile()
        {
            // Scene must already exist because the subtree is evaluated against it.
            Welnevan.DebugUtils.Expect.ShouldBeTrue(Scene != null);
            var importGroup = new ImportGroup(_fileName);
            importGroup.EvaluateSubtree(Scene, true, ModelElements.All);

            // Add is called with its default argument here, so merging is switched on.
            Add(importGroup);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            splitContainer1 = new SplitContainer();
            btnClose = new Button();
            groupBoxSelection = new GroupBox();
            chboxCollectionForStoring = new CheckBox();
            btnSelectAll = new Button();
            GraphicsControl = new GraphicsControl();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            groupBoxSelection.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(btnClose);
            splitContainer1.Panel1.Controls.Add(groupBoxSelection);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(GraphicsControl);
            splitContainer1.Size = new Size(705, 502);
            splitContainer1.SplitterDistance = 173;
            splitContainer1.TabIndex = 0;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(17, 83);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(136, 23);
            btnClose.TabIndex = 14;
            btnClose.Text = "Back";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // groupBoxSelection
            // 
            groupBoxSelection.Controls.Add(chboxCollectionForStoring);
            groupBoxSelection.Controls.Add(btnSelectAll);
            groupBoxSelection.Location = new Point(5, 0);
            groupBoxSelection.Name = "groupBoxSelection";
            groupBoxSelection.Size = new Size(164, 77);
            groupBoxSelection.TabIndex = 6;
            groupBoxSelection.TabStop = false;
            groupBoxSelection.Text = "Selection";
            // 
            // chboxCollectionForStoring
            // 
            chboxCollectionForStoring.Location = new Point(12, 48);
            chboxCollectionForStoring.Name = "chboxCollectionForStoring";
            chboxCollectionForStoring.Size = new Size(136, 17);
            chboxCollectionForStoring.TabIndex = 7;
            chboxCollectionForStoring.Text = "Collection for storing";
            chboxCollectionForStoring.UseVisualStyleBackColor = true;
            // 
            // btnSelectAll
            // 
            btnSelectAll.Location = new Point(12, 19);
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Size = new Size(136, 23);
            btnSelectAll.TabIndex = 5;
            btnSelectAll.Text = "Select all";
            btnSelectAll.UseVisualStyleBackColor = true;
            btnSelectAll.Click += new EventHandler(btnSelectAll_Click);
            // 
            // XnaControl
            // 
            GraphicsControl.CatchFocus = true;
            GraphicsControl.Dock = DockStyle.Fill;
            GraphicsControl.Location = new Point(0, 0);
            GraphicsControl.Name = "XnaControl";
            GraphicsControl.Size = new Size(528, 502);
            GraphicsControl.TabIndex = 0;
            // 
            // ImportForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(705, 502);
            Controls.Add(splitContainer1);
            Name = "ImportForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "ImportForm";
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            groupBoxSelection.ResumeLayout(false);
            ResumeLayout(false);

        }

        private IContainer components;
        private SplitContainer splitContainer1;
        private GroupBox groupBoxSelection;
        private CheckBox chboxCollectionForStoring;
        private Button btnSelectAll;
        private Button btnClose;
        private GraphicsControl GraphicsControl;

        private bool _isInitialized;

        public VisualScene Scene { get; private set; }


        /// <summary>
        /// Static, so a single instance is created lazily and shared by every ImportForm's
        /// selection tool; it sets the diffuse color to (1, 0, 0).
        /// </summary>
        private static IAppearanceModifier _selectionModifier;

        private static IAppearanceModifier SelectionModifier
        {
            get
            {
                return _selectionModifier ?? (_selectionModifier = new DiffuseColorModifier(Vect3F.UnitX));
            }
        }



        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // InitXna does its work only once, because it checks whether Scene already exists.
            InitXna(GraphicsControl.Renderer);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Activated fires each time the form gains focus. The null check leaves the flag unset
            // until a model exists, and the flag makes the model enter the scene only once.
            if (_importModel == null)
                return;

            if (!_isInitialized)
            {
                _isInitialized = true;

                AddImportModelToScene();
            }
        }

        /// <summary>
        /// Order matters: rendering settings first, then the scene, then the model load, which
        /// needs Scene, then the selection tool, which captures Scene.
        /// </summary>
        private void InitXna(IRenderer renderer)
        {
            if (Scene == null)
            {
                InitRenderingSettings(renderer);

                var presentationAdapter = new LocalPresentationAdapter(renderer);
                Scene = new VisualScene(_cache, _ctx, presentationAdapter);
                ImportModelFromFile();

                GraphicsControl.UserTool = SelectionTool;
            }
        }

        /// <summary>
        /// Sets a white background, ambient light 0.25 and three directional lights: a main one
        /// with diffuse 0.6 and specular 0.2, and two fill lights with diffuse 0.3 and no specular.
        /// A null renderer leaves the settings untouched.
        /// </summary>
        private static void InitRenderingSettings(IRenderData renderer)
        {
            if (renderer == null)
            {
                return;
            }

            var settings = renderer.RenderingSettings;

            settings.BackgroundColor = Vect4F.One;
            settings.LightingEnabled = true;
            settings.AmbientLightColor = new Vect3F(0.25f);
            settings.DirectionalLight0.Enabled = true;
            settings.DirectionalLight0.DiffuseColor = new Vect3F(0.6f);
            settings.DirectionalLight0.SpecularColor = new Vect3F(0.2f);
            settings.DirectionalLight0.Direction = new Vect3F(0.3f, 0.6f, -0.7f);
            settings.DirectionalLight1.Enabled = true;
            settings.DirectionalLight1.DiffuseColor = new Vect3F(0.3f);
            settings.DirectionalLight1.SpecularColor = new Vect3F(0f);
            settings.DirectionalLight1.Direction = new Vect3F(-0.3f, -0.6f, -0.6f);
            settings.DirectionalLight2.Enabled = true;
            settings.DirectionalLight2.DiffuseColor = new Vect3F(0.3f);
            settings.DirectionalLight2.SpecularColor = new Vect3F(0f);
            settings.DirectionalLight2.Direction = new Vect3F(0.3f, 0.6f, 0.6f);
        }



        /// <summary>
        /// Clears the scene, adds content according to the merge mode, commits, fits the camera to
        /// the scene's bounding box, then asks for a repaint.
        /// </summary>
        private void AddImportModelToScene()
        {
            if (_importModel == null)
                return;

            // Clear previous content
            Scene.Clear();

            if (_mergeFaces)
            {
                // optimization of scene : import only the faces (merged)
                MergeFaces();
            }
            else
            {
                // simple optimization of scene : import the whole model
                AddImportedModelToScene();
            }

            Scene.CommitChanges(null);
            
            GraphicsControl.Camera.Fit(Scene.BoundingBox);

            GraphicsControl.Invalidate();
        }

        private void MergeFaces()
        {
            // count number of visuals and prevent application from crashing
            var count = _importModel.Children.Count();
            // Counts only the top-level children plus the children of the first one, not the whole
            // tree. With 3 top-level children whose first holds 4,200 children, count is 4,203 and
            // faces are merged; with 5,000 under the first child, the model goes in whole. A model
            // with no children counts 0 and still goes through Merge.
            if (count > 0) count += _importModel.Children.First().Children.Count();
            if (count < 5000)
            {
                var merger = new Merge(new[] {_importModel}, null);
                var mergedFaces = merger.MergeFaces();
                foreach (var f in mergedFaces)
                {
                    // Each merged face becomes its own scene node, built from its vertices,
                    // indices, material and transformation.
                    var mergedFace = new MergedFaceGroup(f.Vertices, f.Indices, f.Material, f.Transformation);
                    Scene.Add(mergedFace);
                }
            }
            else
            {
                // The user is told and the whole model is added instead. _mergeFaces stays true,
                // so closing still collects vertices from selected groups.
                MessageBox.Show(@"Model is too large, will be imported as a whole.", @"Import model", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                AddImportedModelToScene();
            }

        }
        private void AddImportedModelToScene()
        {
            
            Scene.Add(_importModel);
        }
    }
}
