/*
 * Lets the user preview an imported 3D model, scale it uniformly and save it as an .h3d file,
 * optionally with a 64x64 PNG icon. When the control is created, the renderer and scene are built.
 * On the first activation after a model is assigned, the model is loaded into the scene, the
 * camera is fitted, its bounding box is stored and the scale box is reset to 1. Scale changes from
 * the delayed text box or its Ok button rewrite the model's transform and recompute the size
 * labels from the stored box. Save ensures the folder exists, asks for a name when icons are
 * enabled, writes the file and reports its path through OnModelSaved. Closing only hides the form,
 * so one instance can be reused.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.UIControls;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Utils;
using Color = Welnevan.MathF.LinearAlgebra.Vect4F;

namespace Welnevan.ProductConfigurator.Assembling.Forms {

  public partial class ImportModelForm : Form, IImportModelForm {

    /// <summary>
    /// Cleared whenever ImportModel is assigned, so OnActivated reloads the scene, labels and scale
    /// once for each new model.
    /// </summary>
    private bool _isInitialized;
    private readonly String _path;
    /// <summary>
    /// Bounding box read in InitBoundingBox; ApplyTransformationToModel derives the displayed sizes
    /// by transforming this stored box with the new scale matrix.
    /// </summary>
    private AABB3F _bbox;
    private VisualScene _scene;
    public VisualObject<MatrixTransform3D> _importModel;
    private IInputNameForm _inputNameForm;
    private readonly ILibrary _library;
    /// <summary>
    /// Either handed in and used as a template through CreateEmptyOffscreenRenderer, or created for
    /// the graphics control; CreatePreview also renders the icon with it.
    /// </summary>
    private SafeOffscreenRenderer _offscreenRenderer;

    /// <summary>
    /// Created lazily with a fixed prompt and reused for every save, so InputName still holds the
    /// text from the previous save.
    /// </summary>
    private IInputNameForm InputNameForm {
      get {
        if (_inputNameForm == null) {
          _inputNameForm = new InputNameForm("Please enter a name");
        }
        return _inputNameForm;
      }
    }

    public Boolean MaterialCountVisible {
      get {
        return _materialCountVisible;
      }
      set {
        if (_materialCountVisible.Equals(value)) {
          return;
        }
        _materialCountVisible = value;
        lblMaterialCount.Visible = value;
      }
    }

    private Boolean _materialCountVisible = true;
    private bool _createIcon = true;

    public ImportModelForm() {
      InitializeComponent();
      GraphicsControl.EnableOffscreenRendering = true;
    }

    public ImportModelForm(ILibrary library, String path, SafeOffscreenRenderer offscreenRenderer = null)
      : this() {
      _library = library;
      _path = path;
      _offscreenRenderer = offscreenRenderer;
      LocalizeTexts();
    }

    /// <summary>
    /// The object initializer runs after the constructor: files go to the system temp folder under
    /// a new GUID name, and the name dialog and PNG icon are skipped.
    /// </summary>
    public static ImportModelForm CreateWithoutNameInput(XmlLibrary library) {
      return new ImportModelForm(library, Path.GetTempPath()) {_createIcon = false};
    }

    private void LocalizeTexts() {
      Text = CultureData.TitleImportModel;
      gpScale.Text = CultureData.Scale;
      lblSizeX.Text = GetLabelText(CultureData.SizeX);
      lblSizeY.Text = GetLabelText(CultureData.SizeY);
      lblSizeZ.Text = GetLabelText(CultureData.SizeZ);
      lblScale.Text = GetLabelText(CultureData.Scale);
      lblMaterialCount.Text = GetLabelText(CultureData.NumberOfMaterialsInModel);
      gpPreview.Text = CultureData.Preview;
      btnOk.Text = CultureData.Ok;
      btnScaleOk.Text = CultureData.Ok;
    }

    public VisualObject<MatrixTransform3D> ImportModel {
      get {
        return _importModel;
      }
      set {
        _importModel = value;
        _isInitialized = false; //Have to reinit, if new Model is set
      }
    }

    public void Show(IWin32Window owner = null) {
      base.Show(owner);
      LocalizeTexts();
    }

    public Action<String> OnModelSaved {
      get;
      set;
    }

    /// <summary>
    /// Setup waits until activation, so the scene built in OnCreateControl exists and the latest
    /// ImportModel is used; _isInitialized limits it to once per assigned model, so reactivating
    /// keeps the user's scale.
    /// </summary>
    protected override void OnActivated(EventArgs e) {
      base.OnActivated(e);
      if (ImportModel == null) {
        bgPanel.Enabled = false; //dont let user save the model, if no model is set
        return;
      }
      bgPanel.Enabled = true;
      if (!_isInitialized) {
        _isInitialized = true;
        InitBoundingBox();
        InitLabels(_bbox);
        InitScale();
      }
    }

    /// <summary>
    /// InitGraphicsControl returns early once _scene exists, so a second control creation does not
    /// build a second scene.
    /// </summary>
    protected override void OnCreateControl() {
      base.OnCreateControl();
      InitGraphicsControl(GraphicsControl);
    }

    /// <summary>
    /// The close is cancelled and the form hidden, which keeps its scene and renderer alive for the
    /// next Show.
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
      e.Cancel = true;
      base.OnClosing(e);
      Hide();
    }

    /// <summary>
    /// The form stays open when SaveModel returns false, for example when the folder cannot be
    /// created or the name dialog is cancelled.
    /// </summary>
    private void btnSave_Click(Object sender, EventArgs e) {
      if (SaveModel()) {
        Hide();
      }
    }

    private void Scale_ValueChanged(Object sender, EventArgs e) {
      ApplyTransformationToModel();
    }

    private void InitGraphicsControl(GraphicsControl control) {
      if (_scene != null) {
        return;
      }
      
      InitRenderingSettings(control.Renderer);
      
      if(_offscreenRenderer == null) {
        _offscreenRenderer = new SafeOffscreenRenderer(
          control,
          GraphicsSettings.DefaultSettings
        );
      } else {
        // A renderer passed in is not drawn to directly; a new empty one bound to this control is
        // derived from it.
        _offscreenRenderer = _offscreenRenderer.CreateEmptyOffscreenRenderer(control);
      }

      // The scene is bound to every renderer that the offscreen renderer exposes.
      _scene = new VisualScene(_library, _offscreenRenderer.AllRenderers);
    }

    private void InitRenderingSettings(IRenderer renderer) {
      if (renderer == null) {
        return;
      }

      // The settings object is changed in place; with a null renderer the defaults stay.
      RenderingSettings settings = renderer.RenderingSettings;

      // Color aliases Vect4F here, so Color.One sets every component to 1.
      settings.BackgroundColor = Color.One;
      // activate default lights
      settings.LightingEnabled = true;
      // initialize ambient light color
      settings.AmbientLightColor = new Vect3F(0.25f);

      // enable first directional light source(main light source)
      settings.DirectionalLight0.Enabled = true;
      // initialize first directional light, its color, and its direction
      settings.DirectionalLight0.DiffuseColor = new Vect3F(0.6F);
      settings.DirectionalLight0.SpecularColor = new Vect3F(0.2F);
      settings.DirectionalLight0.Direction = new Vect3F(0.3F, 0.6F, -0.7F);

      // enable second directional light source(to soften shadows)
      settings.DirectionalLight1.Enabled = true;
      // initialize second directional light, its color, and its direction
      settings.DirectionalLight1.DiffuseColor = new Vect3F(0.3F);
      settings.DirectionalLight1.SpecularColor = new Vect3F(0.0F);
      settings.DirectionalLight1.Direction = new Vect3F(-0.3F, -0.6F, -0.6F);

      // enable third directional light source(to soften shadows)
      settings.DirectionalLight2.Enabled = true;
      // initialize third directional light, its color, and its direction
      settings.DirectionalLight2.DiffuseColor = new Vect3F(0.3F);
      settings.DirectionalLight2.SpecularColor = new Vect3F(0.0F);
      settings.DirectionalLight2.Direction = new Vect3F(0.3F, 0.6F, 0.6F);
    }

    private void InitLabels(AABB3F boundingBox) {
      // Invariant culture keeps a dot as the decimal mark, and one decimal is shown: for example,
      // 12.345 becomes "12.3".
      lblSizeXValue.Text = String.Format(CultureInfo.InvariantCulture, "{0:0.0}", boundingBox.SizeX);
      lblSizeYValue.Text = String.Format(CultureInfo.InvariantCulture, "{0:0.0}", boundingBox.SizeY);
      lblSizeZValue.Text = String.Format(CultureInfo.InvariantCulture, "{0:0.0}", boundingBox.SizeZ);
      // The material count comes from the global import manager, not from ImportModel itself.
      lblMaterialCount.Text = String.Format("{0}{1}", GetLabelText(CultureData.NumberOfMaterialsInModel), ImportExport.Import.ImportManager.Instance.MaterialCount.ToString());
    }

    private void InitBoundingBox() {
      if (ImportModel == null) {
        return;
      }

      // Any failure during scene setup is swallowed; _bbox then keeps its earlier value, and the
      // labels show that value.
      try {
        _scene.Clear();
        _scene.Add(ImportModel);
        _scene.CommitChanges(null);
        GraphicsControl.Camera.Fit(_scene.BoundingBox);
        GraphicsControl.Invalidate();
        _bbox = ImportModel.BoundingBox;
      } catch(Exception) {
      }
    }

    /// <summary>
    /// The scale box is reset to 1 with the handler detached, so no transform is applied; the
    /// model's transform itself is not reset here.
    /// </summary>
    private void InitScale() {
      dltbScale.ValueChanged -= Scale_ValueChanged; //unregister to avoid reapplying the transformation
      dltbScale.IntValue = 1;
      dltbScale.ValueChanged += Scale_ValueChanged;
    }

    private void ApplyTransformationToModel() {
      // The matrix replaces the model's transform rather than multiplying it, so the scale is
      // absolute. The designer limits the value to 0.0001 to 10000. For example, a scale of 2 with
      // a stored box of 10 x 4 x 1 gives labels 20.0, 8.0 and 2.0.
      Matrix4F m = Matrix4F.CreateUniformScale((Single)dltbScale.DoubleValue);
      ImportModel.Transform.Value = m;
      ImportModel.EvaluateSubtree(_scene);
      InitLabels(_bbox.Transform(ref m));
    }

    /// <summary>
    /// Returns false when the folder cannot be created or the name prompt is cancelled; exceptions
    /// from serialization are not caught.
    /// </summary>
    private Boolean SaveModel() {
      if(!Directory.Exists(_path)) {
        try {
          Directory.CreateDirectory(_path);
        } catch(Exception) {
          return false;
        }
      }

      if(_createIcon) {
        // The dialog is shown again until the name holds only letters, digits, underscores and
        // spaces: "my-part" prompts again, "my part 2" is accepted.
        do {
          if(InputNameForm.ShowDialog(this) != DialogResult.OK) {
            return false;
          }
        } while(!Regex.IsMatch(InputNameForm.InputName, "^[a-zA-Z0-9_ ]+$"));
      }

      String filename = (_createIcon ? InputNameForm.InputName : Guid.NewGuid().ToString()) + ".h3d";
      ImportModel.SerializeH3D(Path.Combine(_path, filename), _scene.GetTextureCache(), true);

      if(_createIcon) {
        CreatePreview(Path.Combine(_path, InputNameForm.InputName + ".png"));
      }
      if(OnModelSaved != null) {
        OnModelSaved(Path.Combine(_path, filename));
      }
      return true;
    }

    private void CreatePreview(String filename) {
      // A 64x64 bitmap is rendered from the offscreen renderer and disposed after saving.
      using(Bitmap bitmap = _offscreenRenderer.RenderBitmap(64, 64)) {
        bitmap.Save(filename);
      }
    }

    private static String GetLabelText(String text) {
      return text + ":";
    }

  }
}
