/*
 * Lets the user browse, preview and edit the materials kept in the product library, one material
 * at a time. A group and a material are picked from two combo boxes. The material is fetched from
 * the library and shown on a single square face in a 3D preview. Its color, opacity and texture
 * settings are copied into the edit controls. Edits change _currentMaterial in place and reach the
 * preview through the shared _matReference, and saving writes the material into a document view
 * and saves that view. InitXna must run before any edit, because it creates the scene and
 * _matReference that ApplyMaterialModification and ShowSelectedMaterial use; the edit-control
 * handlers are detached whenever the code sets control values itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductConfigurator.Assembling.Controls;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.UIControls;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Appearance.Content;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ProductConfigurator.Assembling.Forms
{
    /// <summary>
    /// OnClosing hides the form instead of closing it, so the instance and its fields survive
    /// between calls to ShowDialog; Refresh repopulates the lists for the next showing.
    /// </summary>
    public class TextureManagerForm : Form, ITextureManagerForm
    {
        /// <summary>
        /// Combo box entry pairing a group's internal Name with the DisplayName shown to the user.
        /// Equality compares both fields, so an entry saved before the DataSource is rebuilt can be
        /// matched again against a freshly created entry.
        /// </summary>
        private class MaterialGroupComboBoxItem
        {
            public string Name { get; set; }

            public string DisplayName { get; set; }

            /// <summary>
            /// Both Name and DisplayName must be non-null here, since calling GetHashCode on a null
            /// string throws.
            /// </summary>
            public override int GetHashCode()
            {
                return Name.GetHashCode() ^ DisplayName.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                MaterialGroupComboBoxItem materialGroupComboBoxItem = obj as MaterialGroupComboBoxItem;
                if (materialGroupComboBoxItem == null)
                {
                    return false;
                }

                // Overload resolution picks the private typed Equals below, because the argument
                // is statically a MaterialGroupComboBoxItem, so this is not a recursive call.
                return this.Equals(materialGroupComboBoxItem);
            }

            private bool Equals(MaterialGroupComboBoxItem other)
            {
                return this.Name == other.Name && this.DisplayName == other.DisplayName;
            }
        }

        #region Fields

        /// <summary>
        /// Becomes true on the first InitXna. That first call checks the Standard radio button,
        /// which populates the lists; later calls only re-apply the current material.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Backing field for IsNewMode. SaveMaterialToXml clears it directly, which skips the
        /// setter's reload of the selected material.
        /// </summary>
        private bool _isNewMode;
        /// <summary>
        /// Taken from the constructor's onlyCustom argument. It selects the texture folder,
        /// controls which radio buttons are enabled and forces new materials into the AppData view.
        /// </summary>
        private readonly bool _onlyUserMaterials;
        private readonly string _userXmlPath;
        private readonly string _rscRootDir;
        /// <summary>
        /// Texture URL of an existing material whose image was removed. While it is set, saving
        /// skips copying and URL rewriting, then clears it.
        /// </summary>
        private string _deleteTextureFile;
        /// <summary>
        /// Full path of the image chosen in LoadTextureFile. CopyTextureFile reads it, and
        /// SetMaterialTextureUrl and Reset clear it.
        /// </summary>
        private string _loadedTextureFile;
        private readonly ProductLibrary _library;
        private VisualScene _scene;
        /// <summary>
        /// Material parameter registered on the preview primitive in AddFace. Assigning its
        /// ReferencedMaterial changes what the face is drawn with.
        /// </summary>
        private MaterialReference _matReference;
        private VisualMaterial _currentMaterial;
        private IInputNameForm _inputNameForm;
        /// <summary>
        /// Maps each extendable group outside the AppData document to a view on the document
        /// holding that group; InitMaterialGroupViews rebuilds it.
        /// </summary>
        private Dictionary<MaterialDefinitionGroup, DocumentView<MaterialCollection>> _matGroupsWithViews;
        /// <summary>
        /// View used for reading and editing the selected group. InitMaterials sets it, either to
        /// the group's own view or to _appDataView, and EditedRootObject reads through it.
        /// </summary>
        private DocumentView<MaterialCollection> _currentView;
        private readonly ManagedDocument<MaterialCollection> _appDataDoc;
        /// <summary>
        /// View on the document whose root is named AppData. It serves the User textures mode and
        /// is the fallback target when a new material is saved.
        /// </summary>
        private readonly DocumentView<MaterialCollection> _appDataView;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Editing is allowed for user textures, or for standard textures when the form is not
        /// limited to user materials. For example, with onlyCustom true and Standard checked this
        /// is false, and EnableControls disables the edit controls.
        /// </summary>
        private bool IsColorEnabled => this.rbUserTextures.Checked || (this.rbStandardTextures.Checked && !this._onlyUserMaterials);

        /// <summary>
        /// True only between a successful name prompt and the next Reset, which empties InputName.
        /// </summary>
        private bool IsNewMaterial => !string.IsNullOrEmpty(this.InputNameForm.InputName);

        /// <summary>
        /// Changes only act when the value differs. Leaving new mode re-enables the material list
        /// and reloads the selected material, which drops the unsaved draft from the preview.
        /// </summary>
        private bool IsNewMode
        {
            get { return this._isNewMode; }

            set
            {
                if (this._isNewMode != value)
                {
                    this._isNewMode = value;
                    this.cbMaterials.Enabled = !value;
                    if (!value)
                    {
                        this.ShowSelectedMaterial(this.SelectedMaterialName);
                    }
                }
            }
        }

        private bool IsStandard => this.rbStandardTextures.Checked;

        /// <summary>
        /// The dialog is created once. Each read rebinds its DataSource to the current material
        /// documents, clearing it first so the list is rebuilt; IsNewMaterial and
        /// SelectedMaterialName trigger this rebinding as well.
        /// </summary>
        private IInputNameForm InputNameForm
        {
            get
            {
                if (this._inputNameForm == null)
                {
                    this._inputNameForm = new InputNameFormWithComboBox(this.GetManagedDocuments(), CultureData.Name, CultureData.MaterialFiles);
                }

                this._inputNameForm.DataSource = null;
                this._inputNameForm.DataSource = this.GetManagedDocuments();
                this._inputNameForm.DisplayMember = "Id";
                return this._inputNameForm;
            }
        }

        private MaterialGroupComboBoxItem SelectedMaterialGroupComboBoxItem
        {
            get { return this.cbMaterialGroups.SelectedItem as MaterialGroupComboBoxItem; }
        }

        private string SelectedMaterialGroupName
        {
            get { return SelectedMaterialGroupComboBoxItem?.Name; }
        }

        /// <summary>
        /// Looks the group up by name inside the current view's root collection and yields null
        /// when that view has no group of that name.
        /// </summary>
        private MaterialDefinitionGroup SelectedMaterialGroup
        {
            get { return (from e in this.EditedRootObject.MaterialGroups where e.Name == SelectedMaterialGroupName select e).FirstOrDefault(); }
        }

        /// <summary>
        /// A direct cast: a null selection passes through as null, and any other item type throws.
        /// </summary>
        private MaterialDefinition SelectedMaterialDefinition
        {
            get { return (MaterialDefinition)this.cbMaterials.SelectedItem; }
        }

        /// <summary>
        /// Returns the name typed for a new material while one is pending; otherwise the selected
        /// definition's name, or null if nothing is selected.
        /// </summary>
        private string SelectedMaterialName
        {
            get { return (this.IsNewMaterial) ? this.InputNameForm.InputName : (this.cbMaterials.SelectedItem as MaterialDefinition)?.Name; }
        }

        /// <summary>
        /// Without the user-only restriction the result is the resources root plus Textures, for
        /// example "R" gives "R\Textures". With the restriction it is the AppData resources path
        /// plus Textures, or an empty string when no such path is found.
        /// </summary>
        private string TexturesRootDir
        {
            get
            {
                if (!this._onlyUserMaterials)
                    return Path.Combine(this._rscRootDir, "Textures");

                string path = AppDataResourcesPath;

                return !String.IsNullOrEmpty(path) ? Path.Combine(path, "Textures") : path;
            }
        }

        /// <summary>
        /// A configured full AppData resources path is preferred. Otherwise the first library root
        /// whose name contains appdata in one of three spellings is used, with Resources appended;
        /// with no match the result is empty.
        /// </summary>
        private string AppDataResourcesPath
        {
            get
            {
                if (!String.IsNullOrEmpty(this._library.Settings.LibraryRoots.AppDataResourcesFull))
                {
                    return this._library.Settings.LibraryRoots.AppDataResourcesFull;
                }

                LibraryRoot appDataRoot = this._library.Roots.FirstOrDefault(e => e.Name.Contains("appdata") || e.Name.Contains("AppData") || e.Name.Contains("Appdata"));
                return appDataRoot != null ? Path.Combine(appDataRoot.Path, "Resources") : String.Empty;
            }
        }

        /// <summary>
        /// The color is kept on the color dialog itself, so the dialog opens on the current color.
        /// The setter also repaints the swatch on the button.
        /// </summary>
        private Color SelectedColor
        {
            get { return this.colorDialog1.Color; }

            set
            {
                this.colorDialog1.Color = value;
                ShowColorOnButton(this.btnColorPick, value);
            }
        }

        /// <summary>
        /// The cast holds because the InputNameForm getter only ever creates an
        /// InputNameFormWithComboBox.
        /// </summary>
        private ManagedDocument SelectedManagedDocument
        {
            get { return ((InputNameFormWithComboBox)this.InputNameForm).SelectedItem as ManagedDocument; }
        }

        /// <summary>
        /// _currentView is null until InitMaterials has run for a non-empty group name, so reading
        /// this earlier throws.
        /// </summary>
        private MaterialCollection EditedRootObject
        {
            get { return this._currentView.EditedRootObject; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The library must hold a MaterialCollection document whose root is named AppData, or
        /// First throws. With showCustom false the source radio buttons are hidden. Only the radio
        /// and combo handlers are attached here; texture-control handlers are attached by
        /// ResetControls and UpdateMaterialControls.
        /// </summary>
        public TextureManagerForm(ProductLibrary library, bool onlyCustom, string appDataMaterialsXml = null, bool showCustom = true)
        {
            this.InitializeComponent();
            this._library = library;
            this._rscRootDir = library.Settings.LibraryRoots.ResourcesFull;
            this._onlyUserMaterials = onlyCustom;
            this._appDataDoc = this._library.GetAllDocuments<MaterialCollection>().First(e => e.Root.Name == "AppData") as ManagedDocument<MaterialCollection>;
            this._appDataView = DocumentView.Create(this._appDataDoc);
            if (!showCustom)
            {
                this.HideTexturesRadioButtons();
            }

            this.LocalizeTexts();
            this.rbStandardTextures.CheckedChanged += this.rbtnStandardTextures_CheckedChanged;
            this.rbUserTextures.CheckedChanged += this.rbtnUserTextures_CheckedChanged;
            this.AttachEventHandlerToMaterialGroupComboBox(true);
            this.AttachEventHandlerToMaterialComboBox(true);
        }

        #endregion Constructor

        #region TextureManagerForm methods

        /// <summary>
        /// The groups panel takes over the hidden panel's position, and the separator is moved 15
        /// pixels below it. With the designer values this gives 7 + 58 + 15 = 80 for the
        /// separator's Y.
        /// </summary>
        private void HideTexturesRadioButtons()
        {
            this.panelTextures.Visible = false;
            this.panelMaterialGroups.Location = this.panelTextures.Location;
            this.panelSeparator.Location = new System.Drawing.Point(this.panelSeparator.Location.X, this.panelMaterialGroups.Location.Y + this.panelMaterialGroups.Height + 15);
        }

        /// <summary>
        /// Also runs on every showing, so the texts are read from CultureData again each time the
        /// form appears.
        /// </summary>
        private void LocalizeTexts()
        {
            this.Text = CultureData.TitleTextureManager;
            this.rbStandardTextures.Text = CultureData.StandardTextures;
            this.rbUserTextures.Text = CultureData.UserTextures;
            this.lblMaterialGroups.Text = GetLabelText(CultureData.Groups);
            this.lblMaterials.Text = GetLabelText(CultureData.Materials);
            this.btnNew.Text = CultureData.NewMaterial;
            this.btnDelete.Text = CultureData.DeleteMaterial;
            this.btnColorPick.Text = CultureData.Choose;
            this.gpImage.Text = CultureData.Image;
            this.btnLoadImage.Text = CultureData.Load;
            this.btnRemoveImage.Text = CultureData.Remove;
            this.gpTexture.Text = CultureData.Textures;
            this.lblScaleX.Text = GetLabelText(CultureData.ScaleX);
            this.lblScaleY.Text = GetLabelText(CultureData.ScaleY);
            this.lblRotation.Text = GetLabelText(CultureData.Rotation);
            this.chbMirrorX.Text = CultureData.MirrorOnXAxis;
            this.chbMirrorY.Text = CultureData.MirrorOnYAxis;
            this.chbMixColor.Text = CultureData.MixColor;
            this.lblOpacity.Text = GetLabelText(CultureData.Opacity);
            this.gpPreview.Text = CultureData.Preview;
            this.btnUpdate.Text = CultureData.Update;
            this.btnOk.Text = CultureData.Ok;
            this.btnCancel.Text = CultureData.Cancel;
        }

        /// <summary>
        /// Paired add and remove, so the handler can be suspended while a DataSource is replaced.
        /// Attaching twice without a removal would run the handler twice per change.
        /// </summary>
        private void AttachEventHandlerToMaterialGroupComboBox(bool attach)
        {
            if (attach)
            {
                this.cbMaterialGroups.SelectedIndexChanged += this.cbMaterialGroups_SelectedIndexChanged;
            }
            else
            {
                this.cbMaterialGroups.SelectedIndexChanged -= this.cbMaterialGroups_SelectedIndexChanged;
            }
        }

        private void AttachEventHandlerToMaterialComboBox(bool attach)
        {
            if (attach)
            {
                this.cbMaterials.SelectedIndexChanged += this.cbMaterials_SelectedIndexChanged;
            }
            else
            {
                this.cbMaterials.SelectedIndexChanged -= this.cbMaterials_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// The preview scene is built once the control is created, using the renderer of the
        /// embedded GraphicsControl.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.InitXna(this.GraphicsControl.Renderer);
        }

        /// <summary>
        /// Closing is cancelled: the preview scene is emptied and the form is hidden, so the same
        /// instance can be shown again.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            base.OnClosing(e);
            this._scene.Clear();
            this.Hide();
        }

        /// <summary>
        /// Groups are loaded first. If the library has no extendable group, every top-level control
        /// is disabled and a warning is shown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.LocalizeTexts();
            this.InitMaterialGroups();
            if (!this.ValidateMaterialData())
            {
                this.DisableControlsAndShowErrorMessage();
                return;
            }

            this.EnableAllControls();
        }

        private void cbMaterialGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitMaterials(this.SelectedMaterialGroupName);
        }

        private void cbMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowSelectedMaterial(this.SelectedMaterialName);
        }

        /// <summary>
        /// CheckedChanged fires on both the radio button that loses the check and the one that
        /// gains it; the guard makes each switch reload the lists once.
        /// </summary>
        private void rbtnUserTextures_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbUserTextures.Checked)
            {
                this.InitControls();
            }
        }

        private void rbtnStandardTextures_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbStandardTextures.Checked)
            {
                this.InitControls();
            }
        }

        /// <summary>
        /// If the current source does not allow editing, clicking User textures switches to it.
        /// InitMaterialGroups returns at once because new mode is already on, so the draft created
        /// next is not overwritten.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            this.IsNewMode = true;
            if (!this.IsColorEnabled)
            {
                this.rbUserTextures.PerformClick();
            }

            this.CreateNewMaterial();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteMaterial();
        }

        /// <summary>
        /// Each 0–255 channel is scaled to 0–1 for the diffuse color, for example R = 128 gives
        /// about 0.502. The swatch is repainted because the dialog changed its Color directly.
        /// </summary>
        private void btnColorPick_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog(this) == DialogResult.OK)
            {
                ShowColorOnButton(this.btnColorPick, this.SelectedColor);
                this._currentMaterial.DiffuseColor = new Vect3F(this.SelectedColor.R / 255.0f, this.SelectedColor.G / 255.0f, this.SelectedColor.B / 255.0f);
                this.ApplyMaterialModification();
            }
        }

        /// <summary>
        /// EnableControls runs after loading, so the texture controls become usable once
        /// TextureData exists.
        /// </summary>
        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            this.LoadTextureFile();
            this.EnableControls();
            this.ApplyMaterialModification();
        }

        private void btnRemoveImage_Click(object sender, EventArgs e)
        {
            this.RemoveImage();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            this.ApplyMaterialModification();
        }

        /// <summary>
        /// Saving leaves the form open; the lists are rebuilt inside SaveMaterialToXml.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.SaveMaterialToXml();
        }

        /// <summary>
        /// The box shows an absolute value and the mirror checkbox supplies the sign, for example
        /// 500 with Mirror X checked gives -500. The Y component is kept as it is.
        /// </summary>
        private void ltbScaleX_ValueChanged(object sender, EventArgs e)
        {
            int mirror = (this.chbMirrorX.Checked) ? -1 : 1;
            var scale = this._currentMaterial.TextureData.TextureScale.y;
            this._currentMaterial.TextureData.TextureScale = new Vect2F((float)this.ltbScaleX.DoubleValue * mirror, scale);
            this.ApplyMaterialModification();
        }

        private void ltbScaleY_ValueChanged(object sender, EventArgs e)
        {
            int mirror = (this.chbMirrorY.Checked) ? -1 : 1;
            var scale = this._currentMaterial.TextureData.TextureScale.x;
            this._currentMaterial.TextureData.TextureScale = new Vect2F(scale, (float)this.ltbScaleY.DoubleValue * mirror);
            this.ApplyMaterialModification();
        }

        /// <summary>
        /// The box holds degrees and the material stores radians, for example 90 becomes about
        /// 1.5708.
        /// </summary>
        private void ltbRotation_ValueChanged(object sender, EventArgs e)
        {
            this._currentMaterial.TextureData.TextureRotation = MathX.Deg2Rad((float)this.ltbRotation.DoubleValue);
            this.ApplyMaterialModification();
        }

        /// <summary>
        /// Negates whatever X scale is stored instead of recomputing it from the box, so the
        /// checkbox and the stored sign stay in step only while the handlers are detached during
        /// programmatic updates.
        /// </summary>
        private void chbMirrorX_CheckedChanged(object sender, EventArgs e)
        {
            Vect2F scale = this._currentMaterial.TextureData.TextureScale;
            this._currentMaterial.TextureData.TextureScale = new Vect2F(-scale.x, scale.y);
            this.ApplyMaterialModification();
        }

        private void chbMirrorY_CheckedChanged(object sender, EventArgs e)
        {
            Vect2F scale = this._currentMaterial.TextureData.TextureScale;
            this._currentMaterial.TextureData.TextureScale = new Vect2F(scale.x, -scale.y);
            this.ApplyMaterialModification();
        }

        /// <summary>
        /// LoadTextureFile sets this checkbox from the new TextureData; the comparison avoids
        /// re-applying when nothing changed.
        /// </summary>
        private void chbMixColor_CheckedChanged(object sender, EventArgs e)
        {
            if (this._currentMaterial.TextureData.MixColor != this.chbMixColor.Checked)
            {
                this._currentMaterial.TextureData.MixColor = this.chbMixColor.Checked;
                this.ApplyMaterialModification();
            }
        }

        /// <summary>
        /// The slider runs from 0 to Maximum and maps onto alpha from 0 to 1, for example 75 of 100
        /// gives 0.75. The approximate comparison stops float rounding from causing redundant
        /// updates.
        /// </summary>
        private void Slider_OnValueChanged(int value)
        {
            var alphaValue = value / (float)this.sliderEx1.Maximum;
            if (!ApproximateComparerF.Default.Equals(this._currentMaterial.Alpha, alphaValue))
            {
                this._currentMaterial.Alpha = alphaValue;
                this.ApplyMaterialModification();
            }
        }

        /// <summary>
        /// Builds a 1000 by 1000 square face as the preview surface and adds it to the scene in an
        /// identity-transform object. The camera is fitted to the scene and then given a fixed eye
        /// point for an oblique view. The face's first material slot is pointed at a registered
        /// material parameter, so later materials are swapped through _matReference without
        /// rebuilding geometry.
        /// </summary>
        private void AddFace(VisualScene scene)
        {
            var face = new Face(
                new ProfileShape(
                    new[]
                    {
                        new Vect2(0,0),
                        new Vect2(0,1000),
                        new Vect2(1000,1000),
                        new Vect2(1000,0)
                    },
                    new IList<Vect2>[0]),
                true,
                Materials.Default);
            var primitive = new VisualObject<IdentityTransform3D>(false);
            primitive.Add(face);
            scene.Add(primitive);
            scene.CommitChanges();

            this.GraphicsControl.Camera.Fit(scene.BoundingBox);
            (GraphicsControl.Camera as PerspectiveCamera).EyeLocation = new Vect3F(-605.0f, 205.0f, 830.0f);
            this.GraphicsControl.Invalidate();

            this._matReference = primitive.Appearance.RegisterMaterialParameter("param1");
            face.Appearance.GetMaterialReference(0).ReferencedMaterial = this._matReference;
        }

        /// <summary>
        /// Does nothing without a current material. Otherwise it points the preview at the
        /// material, commits the scene and invalidates the control so it redraws.
        /// </summary>
        private void ApplyMaterialModification()
        {
            if (this._currentMaterial == null)
            {
                return;
            }

            this._matReference.ReferencedMaterial = this._currentMaterial;
            this._scene.CommitChanges();
            this.GraphicsControl.Invalidate();
        }

        /// <summary>
        /// Detaching prevents programmatic value changes from writing back into _currentMaterial
        /// and re-applying it.
        /// </summary>
        private void AttachEventHandlers(bool attach)
        {
            if (attach)
            {
                this.ltbScaleX.ValueChanged += this.ltbScaleX_ValueChanged;
                this.ltbScaleY.ValueChanged += this.ltbScaleY_ValueChanged;
                this.ltbRotation.ValueChanged += this.ltbRotation_ValueChanged;
                this.chbMirrorX.CheckedChanged += this.chbMirrorX_CheckedChanged;
                this.chbMirrorY.CheckedChanged += this.chbMirrorY_CheckedChanged;
                this.chbMixColor.CheckedChanged += this.chbMixColor_CheckedChanged;
                this.sliderEx1.OnValueChanged += this.Slider_OnValueChanged;
            }
            else
            {
                this.ltbScaleX.ValueChanged -= this.ltbScaleX_ValueChanged;
                this.ltbScaleY.ValueChanged -= this.ltbScaleY_ValueChanged;
                this.ltbRotation.ValueChanged -= this.ltbRotation_ValueChanged;
                this.chbMirrorX.CheckedChanged -= this.chbMirrorX_CheckedChanged;
                this.chbMirrorY.CheckedChanged -= this.chbMirrorY_CheckedChanged;
                this.chbMixColor.CheckedChanged -= this.chbMixColor_CheckedChanged;
                this.sliderEx1.OnValueChanged -= this.Slider_OnValueChanged;
            }
        }

        /// <summary>
        /// The draft is a plain white material. Reset(false) keeps it but clears the file state and
        /// the typed name, and the controls are then filled from it.
        /// </summary>
        private void CreateNewMaterial()
        {
            this.IsNewMode = true;

            this._currentMaterial = new VisualMaterial
            {
                DiffuseColor = new Vect3F(1.0f, 1.0f, 1.0f)
            };

            this.Reset(false);
            this.UpdateMaterialControls(this._currentMaterial);
            this.ApplyMaterialModification();
        }

        /// <summary>
        /// Keeps prompting while the typed name already exists in the library. Repeated prompts use
        /// the single-argument overload. The result is true only for OK with an unused name.
        /// </summary>
        private bool GetNewMaterialName()
        {
            DialogResult result = this.InputNameForm.ShowDialog(this, !this._onlyUserMaterials);
            while (result == DialogResult.OK && this._library.GetObject<MaterialDefinition>(this.InputNameForm.InputName) != null)
            {
                MessageBox.Show(CultureData.ExistingMaterialName, CultureData.Warning);
                result = this.InputNameForm.ShowDialog(this);
            }

            return result == DialogResult.OK;
        }

        private IEnumerable<ManagedDocument> GetManagedDocuments()
        {
            return this._library.GetAllDocuments<MaterialDefinition>();
        }

        /// <summary>
        /// In new mode only the draft is dropped; the IsNewMode setter reloads the selection.
        /// Otherwise the definition is removed from the root collection and from its group in the
        /// current view, the view is saved and the list is rebuilt.
        /// </summary>
        private void DeleteMaterial()
        {
            if (this.IsNewMode)
            {
                this.IsNewMode = false;
                return;
            }

            this.EditedRootObject.Remove(this.SelectedMaterialDefinition);
            this.SelectedMaterialGroup.Remove(this.SelectedMaterialDefinition);
            this._currentView.Save(true);
            this.InitMaterials(this.SelectedMaterialGroupName);
        }

        private void DisableControlsAndShowErrorMessage()
        {
            this.EnableAllControls(false);
            MessageBox.Show(CultureData.NoMaterialGroups, CultureData.Warning);
        }

        /// <summary>
        /// Only the form's direct children are switched; nested controls follow their container's
        /// Enabled state.
        /// </summary>
        private void EnableAllControls(bool enable = true)
        {
            foreach (var element in this.Controls)
            {
                ((Control)element).Enabled = enable;
            }
        }

        /// <summary>
        /// With clearMaterial true, a white default material is put on the preview and
        /// _currentMaterial is then set to null. The face stays white while EnableControls disables
        /// the editing controls.
        /// </summary>
        private void Reset(bool clearMaterial)
        {
            if (clearMaterial)
            {
                this._currentMaterial = new VisualMaterial
                {
                    DiffuseColor = new Vect3F(1.0f, 1.0f, 1.0f)
                };
                this.ApplyMaterialModification();
                this._currentMaterial = null;
            }

            this._loadedTextureFile = null;
            this._deleteTextureFile = null;
            this.InputNameForm.InputName = "";
            this.EnableControls();
            this.ResetControls();
        }

        /// <summary>
        /// Handlers are detached so the reset does not touch the material. Both scale boxes take
        /// ltbScaleY's default; the designer gives both boxes 1000.
        /// </summary>
        private void ResetControls()
        {
            this.AttachEventHandlers(false);
            this.ltbScaleX.DoubleValue = this.ltbScaleY.DoubleValue = this.ltbScaleY.DefaultValue;
            this.ltbRotation.DoubleValue = this.ltbRotation.DefaultValue;
            this.chbMirrorX.Checked = this.chbMirrorY.Checked = false;
            this.AttachEventHandlers(true);
        }

        /// <summary>
        /// The radio buttons are enabled only in user-only mode. Texture controls also need
        /// TextureData, while color, opacity, load, delete, update and save need a current
        /// material.
        /// </summary>
        private void EnableControls()
        {
            this.rbUserTextures.Enabled = this.rbStandardTextures.Enabled = this._onlyUserMaterials;
            this.cbMaterials.Enabled = !this.IsNewMode;
            this.btnDelete.Enabled = this.btnLoadImage.Enabled = this.btnUpdate.Enabled = this.IsColorEnabled && this._currentMaterial != null;
            this.lblOpacity.Enabled = this.sliderEx1.Enabled = this.IsColorEnabled && this._currentMaterial != null;

            var textureDataEnabled = this.IsColorEnabled && this._currentMaterial?.TextureData != null;
            this.lblScaleX.Enabled = this.lblScaleY.Enabled = this.lblRotation.Enabled = this.ltbScaleX.Enabled = this.ltbScaleY.Enabled = this.ltbRotation.Enabled =
                this.chbMirrorX.Enabled = this.chbMirrorY.Enabled = this.chbMixColor.Enabled = this.btnRemoveImage.Enabled = textureDataEnabled;
            this.btnOk.Enabled = this.btnColorPick.Enabled = this.IsColorEnabled && this._currentMaterial != null;
        }

        /// <summary>
        /// Creates the scene for the renderer and sets the texture cache folders. On the first call
        /// it checks the Standard radio button, whose handler populates the lists; on later calls
        /// it re-applies the current material to the new face.
        /// </summary>
        private void InitXna(IRenderer renderer)
        {
            InitRenderingSettings(renderer);

            TextureCache cache = renderer.Device.TextureCache;
            cache.TexturesRootDirectory = this._rscRootDir;
            cache.SecondaryTexturesRootDirectory = Path.GetDirectoryName(this._userXmlPath); // also look for textures in user data

            var objCache = new BasicObjectCache();
            var adapter = new LocalPresentationAdapter(renderer);
            this._scene = new VisualScene(objCache, this._library, adapter);
            // These assignments replace the folders set above: library resources are searched
            // first, then the AppData resources path.
            cache.TexturesRootDirectory = this._library.Settings.LibraryRoots.ResourcesFull;
            cache.SecondaryTexturesRootDirectory = AppDataResourcesPath;

            this.AddFace(this._scene);
            if (!this._isInitialized)
            {
                this._isInitialized = true;
                this.rbStandardTextures.Checked = true;
                return;
            }

            this.ApplyMaterialModification();
        }

        /// <summary>
        /// White background, ambient light at 0.25 and three directional lights. A null renderer
        /// leaves the settings untouched.
        /// </summary>
        private static void InitRenderingSettings(IRenderData renderer)
        {
            if (renderer == null)
            {
                return;
            }

            RenderingSettings renderingSettings = renderer.RenderingSettings;
            renderingSettings.BackgroundColor = Vect4F.One;
            renderingSettings.LightingEnabled = true;
            renderingSettings.AmbientLightColor = new Vect3F(0.25f, 0.25f, 0.25f);
            renderingSettings.DirectionalLight0.Enabled = true;
            renderingSettings.DirectionalLight0.DiffuseColor = new Vect3F(0.6f, 0.6f, 0.6f);
            renderingSettings.DirectionalLight0.SpecularColor = new Vect3F(0.2f, 0.2f, 0.2f);
            renderingSettings.DirectionalLight0.Direction = new Vect3F(0.4f, 0.5f, -0.4f);
            renderingSettings.DirectionalLight1.Enabled = true;
            renderingSettings.DirectionalLight1.DiffuseColor = new Vect3F(0.4f, 0.4f, 0.4f);
            renderingSettings.DirectionalLight1.SpecularColor = new Vect3F(0.0f, 0.0f, 0.0f);
            renderingSettings.DirectionalLight1.Direction = new Vect3F(-0.5f, -0.4f, -0.4f);
            renderingSettings.DirectionalLight2.Enabled = true;
            renderingSettings.DirectionalLight2.DiffuseColor = new Vect3F(0.4f, 0.4f, 0.4f);
            renderingSettings.DirectionalLight2.SpecularColor = new Vect3F(0.0f, 0.0f, 0.0f);
            renderingSettings.DirectionalLight2.Direction = new Vect3F(0.4f, 0.5f, 0.4f);
        }

        private void InitControls()
        {
            this.InitMaterialGroups();
        }

        /// <summary>
        /// Skipped in new mode so the draft is not replaced. The material handler is detached and
        /// both data sources are cleared. Rebinding the groups fires the group handler, which runs
        /// InitMaterials for the first group. The previous group is reselected if its name still
        /// exists, and only then is the material shown and the handler reattached.
        /// </summary>
        private void InitMaterialGroups()
        {
            if (this.IsNewMode)
            {
                return;
            }

            this.InitMaterialGroupViews();
            // ToDictionary throws if two groups share a Name.
            IDictionary<string, string> materialGroupKeysAndValues = this._matGroupsWithViews.ToDictionary(key => key.Key.Name, value => value.Key.DisplayName);
            var managedMaterialGroups = materialGroupKeysAndValues.Select(e => new MaterialGroupComboBoxItem { Name = e.Key, DisplayName = e.Value }).ToArray();
            MaterialGroupComboBoxItem selectedMaterialGroupComboBoxItem = this.SelectedMaterialGroupComboBoxItem;
            this.AttachEventHandlerToMaterialComboBox(false);
            this.cbMaterials.DataSource = null;
            this.cbMaterialGroups.DataSource = null;
            this.cbMaterialGroups.DataSource = managedMaterialGroups;
            this.cbMaterialGroups.DisplayMember = "DisplayName";
            if (selectedMaterialGroupComboBoxItem != null && materialGroupKeysAndValues.ContainsKey(selectedMaterialGroupComboBoxItem.Name))
            {
                this.cbMaterialGroups.SelectedItem = selectedMaterialGroupComboBoxItem;
            }

            this.Reset(false);
            this.ShowSelectedMaterial(this.SelectedMaterialName);
            this.AttachEventHandlerToMaterialComboBox(true);
        }

        /// <summary>
        /// Takes the extendable groups in the library, minus those in the AppData document, and
        /// opens a new view on each one's document. Except uses the groups' own equality.
        /// </summary>
        private void InitMaterialGroupViews()
        {
            IEnumerable<MaterialDefinitionGroup> groups = from e in this._library.GetAllManaged<MaterialDefinitionGroup>() where e.Extendable select e;
            var materialGroups = this._appDataDoc.RootObject.MaterialGroups;
            IEnumerable<MaterialDefinitionGroup> allGroups = groups.Except(materialGroups);

            this._matGroupsWithViews = allGroups.ToDictionary(key => key, value => DocumentView.Create(this._library.DocumentOf(value) as ManagedDocument<MaterialCollection>));
        }

        /// <summary>
        /// Returns early in new mode, and clears the list for an empty group name. Standard mode
        /// uses the group's own view, where First throws if the name is not in the map; user mode
        /// uses the AppData view. Materials are listed by DisplayName, the previous one is
        /// reselected by name or else the first is chosen, and an empty group clears the material.
        /// </summary>
        private void InitMaterials(string materialGroup)
        {
            if (this._isNewMode)
            {
                return;
            }

            if (string.IsNullOrEmpty(materialGroup))
            {
                this.cbMaterials.DataSource = null;
                return;
            }

            this._currentView = this.IsStandard ? this._matGroupsWithViews.First(e => e.Key.Name == materialGroup).Value : this._appDataView;
            IList<MaterialDefinition> materialDefinitions = this.EditedRootObject.MaterialGroups.FirstOrDefault(e => e.Name == materialGroup)?.OrderBy(e => e.DisplayName).ToList();
            // Captured before rebinding, because SelectedMaterialName reads
            // cbMaterials.SelectedItem, which the rebinding changes.
            MaterialDefinition selectedMaterialDefinition = materialDefinitions?.FirstOrDefault(e => e.Name == this.SelectedMaterialName);
            this.cbMaterials.DataSource = null;
            this.cbMaterials.DataSource = materialDefinitions;
            this.cbMaterials.DisplayMember = "DisplayName";

            if (this.SelectedMaterialGroupName != null && materialDefinitions != null)
            {
                if (selectedMaterialDefinition != null)
                {
                    this.cbMaterials.SelectedItem = selectedMaterialDefinition;
                }
                else if (this.cbMaterials.Items.Count > 0)
                {
                    this.cbMaterials.SelectedIndex = 0;
                }
            }

            if (materialDefinitions == null || !materialDefinitions.Any())
            {
                this.Reset(true);
            }
        }

        /// <summary>
        /// A null name clears the material. Otherwise the material is fetched from the library by
        /// name and put on the preview. Reset(false) runs after _currentMaterial is assigned, so
        /// EnableControls sees the new material.
        /// </summary>
        private void ShowSelectedMaterial(string name)
        {
            if (name == null)
            {
                this.Reset(true);
                return;
            }

            this._currentView.GetObject<VisualMaterial>(name);
            this._currentMaterial = this._library.GetObject<VisualMaterial>(name);
            this._matReference.ReferencedMaterial = this._currentMaterial;
            this._scene.CommitChanges();
            this.GraphicsControl.Invalidate();
            this.Reset(false);
            this.UpdateMaterialControls(this._currentMaterial);
        }

        /// <summary>
        /// Alpha is scaled to the slider, for example 0.5 gives 50. The scale boxes show absolute
        /// values and the mirror boxes show the signs, and rotation is shown in degrees. Without
        /// TextureData the texture controls keep their previous values.
        /// </summary>
        private void UpdateMaterialControls(VisualMaterial material)
        {
            this.AttachEventHandlers(false);
            this.SelectedColor = Vect3ToColor(material.DiffuseColor);
            this.sliderEx1.Value = Convert.ToInt32(material.Alpha * this.sliderEx1.Maximum);

            if (material.TextureData != null)
            {
                this.ltbScaleX.DoubleValue = System.Math.Abs((double)material.TextureData.TextureScale.x);
                this.ltbScaleY.DoubleValue = System.Math.Abs((double)material.TextureData.TextureScale.y);
                this.ltbRotation.DoubleValue = (double)MathX.Rad2Deg(material.TextureData.TextureRotation);
                this.chbMirrorX.Checked = material.TextureData.TextureScale.x < 0.0f;
                this.chbMirrorY.Checked = material.TextureData.TextureScale.y < 0.0f;
                this.chbMixColor.Checked = material.TextureData.MixColor;
            }

            this.AttachEventHandlers(true);
        }

        /// <summary>
        /// Prompts for a name in new mode, and stops if the prompt is cancelled. Nothing is saved
        /// for standard textures in user-only mode. A new material goes to the view of the document
        /// picked in the prompt, or to AppData, under the DEFAULT category. Unless an image was
        /// removed, the chosen file is copied into TexturesRootDir and the URL is rewritten. A new
        /// definition is then added to its group, and a matching extendable group is created if
        /// none exists.
        /// </summary>
        private void SaveMaterialToXml()
        {
            if (this.IsNewMode && !this.GetNewMaterialName())
            {
                return;
            }

            if (this.IsStandard && this._onlyUserMaterials)
            {
                return;
            }

            DocumentView<MaterialCollection> view = this._currentView;
            MaterialDefinition materialDefinition = this.SelectedMaterialDefinition;
            if (this.IsNewMode)
            {
                view = this._matGroupsWithViews.Values.FirstOrDefault(e => e.Document == this.SelectedManagedDocument);
                if (view == null || this._onlyUserMaterials)
                {
                    view = this._appDataView;
                }

                materialDefinition = view.Create<MaterialDefinition>(this.InputNameForm.InputName, view.EditedRootObject.MaterialCategories.FirstOrDefault(e => e.Name == "DEFAULT"));
            }

            if (!String.IsNullOrEmpty(this._deleteTextureFile))
            {
                this._deleteTextureFile = null;
            }
            else
            {
                this.CopyTextureFile(this.TexturesRootDir, ref this._currentMaterial);
                this.SetMaterialTextureUrl(this.TexturesRootDir, ref this._currentMaterial);
            }

            materialDefinition.LoadFromMaterial(this._currentMaterial);
            if (this.IsNewMode)
            {
                view.EditedRootObject.Add(materialDefinition);
                MaterialDefinitionGroup materialDefinitionGroup = view.EditedRootObject.MaterialGroups.FirstOrDefault(e => e.Name == this.SelectedMaterialGroupName);
                if (materialDefinitionGroup == null)
                {
                    materialDefinitionGroup = view.Create<MaterialDefinitionGroup>();
                    materialDefinitionGroup.Name = this.SelectedMaterialGroupName;
                    materialDefinitionGroup.DisplayName = this.SelectedMaterialGroupComboBoxItem.DisplayName;
                    materialDefinitionGroup.Extendable = true;
                    view.EditedRootObject.MaterialGroups.Add(materialDefinitionGroup);
                }
                materialDefinitionGroup.Add(materialDefinition);
            }

            view.Save(true);
            // The cached VisualMaterial for this definition is evicted, so the next GetObject
            // rebuilds it from the saved data.
            object materialParameter = (this._library.GetManager(typeof(MaterialDefinition)) as IDefinitionManager).CreateEmptyParameterObject(materialDefinition);
            this._library.Cache.RemoveObject(typeof(VisualMaterial), null, materialParameter);
            // The field is set directly so the setter does not reload the old selection;
            // InitMaterials then repopulates the lists with the saved material.
            this._isNewMode = false;
            this.InitMaterialGroupViews();
            this.InitMaterials(this.SelectedMaterialGroupName);
            this.EnableControls();
        }

        /// <summary>
        /// Makes the URL start at the last folder name of path. For example, "A\Res\Textures" gives
        /// "Textures", so the URL becomes "Textures\wood.jpg". IndexOf takes the first occurrence,
        /// so an earlier folder with the same name would start the URL there. Clearing
        /// _loadedTextureFile stops a second save from copying the file again.
        /// </summary>
        private void SetMaterialTextureUrl(string path, ref VisualMaterial material)
        {
            if (material.TextureData == null || string.IsNullOrEmpty(this._loadedTextureFile))
            {
                return;
            }

            string savePath = path;
            int pos = savePath.IndexOf(Path.GetFileName(path));
            if (pos != -1)
            {
                savePath = savePath.Substring(pos);
            }

            material.TextureData.TextureUrl = Path.Combine(savePath, Path.GetFileName(this._loadedTextureFile));
            this._loadedTextureFile = null;
        }

        /// <summary>
        /// The format follows the extension. The file's bytes go into the scene's texture cache,
        /// whose URL is used for the preview, and a new TextureData starts at the default scales.
        /// Any exception is caught and the material is left unchanged.
        /// </summary>
        private void LoadTextureFile()
        {
            var openFileDialog = new OpenFileDialog
            {
                RestoreDirectory = true,
                Filter = "Image files|*.jpg;*.jpeg;*.png",
                FilterIndex = 1
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Only a jpg or jpeg ending selects Jpeg; any other file from the filter, i.e. png,
                // is passed as Png.
                TextureFormat format = (openFileDialog.FileName.EndsWith("jpg", StringComparison.OrdinalIgnoreCase) || openFileDialog.FileName.EndsWith("jpeg", StringComparison.OrdinalIgnoreCase)) ? TextureFormat.Jpeg : TextureFormat.Png;
                try
                {
                    Byte[] textureData = File.ReadAllBytes(openFileDialog.FileName);
                    Texture texture = this._scene.GetTextureCache().AddTextureFromSerializedData(textureData, format);
                    this._currentMaterial.TextureData = new TextureData
                    {
                        TextureUrl = texture.Url,
                        TextureScale = new Vect2F((float)((double)this.ltbScaleX.DefaultValue), (float)((double)this.ltbScaleY.DefaultValue))
                    };
                    this._loadedTextureFile = openFileDialog.FileName;
                    this.chbMixColor.Checked = this._currentMaterial.TextureData.MixColor;
                }
                catch (Exception)
                {
                    //skip
                }
            }
        }

        /// <summary>
        /// For an existing material with no newly loaded image, the old URL is remembered, so
        /// saving skips the copy step. TextureData is then removed.
        /// </summary>
        private void RemoveImage()
        {
            if (!this.IsNewMode && this._loadedTextureFile == null)
            {
                this._deleteTextureFile = this._currentMaterial.TextureData.TextureUrl;
            }

            this._currentMaterial.TextureData = null;
            this.EnableControls();
            this.ApplyMaterialModification();
        }

        /// <summary>
        /// Runs only when there is both a texture and a loaded file. The folder is created if
        /// needed, and the user is asked before an existing file is overwritten; answering No keeps
        /// that file, and SetMaterialTextureUrl still points the URL at its name. Exceptions are
        /// caught and ignored.
        /// </summary>
        private void CopyTextureFile(string path, ref VisualMaterial material)
        {
            if (material.TextureData == null || string.IsNullOrEmpty(this._loadedTextureFile))
            {
                return;
            }

            string savePath = path;
            try
            {
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                string destPath = Path.Combine(savePath, Path.GetFileName(this._loadedTextureFile));
                DialogResult dialogResult = DialogResult.Yes;
                if (File.Exists(destPath))
                {
                    dialogResult = MessageBox.Show(CultureData.QuestionOverwrite, CultureData.TextureFileAlreadyExists, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }

                if (dialogResult == DialogResult.Yes)
                {
                    File.Copy(this._loadedTextureFile, destPath, true);
                }
            }
            catch (Exception)
            {
                //skip
            }
        }

        /// <summary>
        /// Draws an opaque 20 by 20 swatch and hands the button a copy, so the temporary bitmap and
        /// graphics can be disposed here.
        /// </summary>
        private static void ShowColorOnButton(Button button, Color color)
        {
            Brush brush = new SolidBrush(Color.FromArgb(color.R, color.G, color.B));
            Image image = new Bitmap(20, 20);
            Graphics graph = Graphics.FromImage((System.Drawing.Bitmap)image);
            try
            {
                graph.FillRectangle(brush, 0, 0, 20, 20);
                button.Image = new System.Drawing.Bitmap((System.Drawing.Bitmap)image, new Size(20, 20));
                button.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            }
            finally
            {
                graph.Dispose();
                image.Dispose();
            }
        }

        /// <summary>
        /// Counts extendable groups anywhere in the library, including AppData ones, which
        /// InitMaterialGroupViews leaves out.
        /// </summary>
        private bool ValidateMaterialData()
        {
            return (from e in this._library.GetAllManaged<MaterialDefinitionGroup>() where e.Extendable select e).Any();
        }

        /// <summary>
        /// Repopulates the lists only once the preview renderer exists.
        /// </summary>
        public void Refresh()
        {
            if (this.GraphicsControl.Renderer != null)
            {
                this.InitMaterialGroups();
            }
        }

        #endregion TextureManagerForm methods

        #region Utilities methods

        /// <summary>
        /// Each 0–1 component is scaled to 0–255, and Convert.ToInt32 rounds half to even, so 0.5
        /// gives 127.5, which becomes 128. A component outside 0–1 makes FromArgb throw.
        /// </summary>
        private static Color Vect3ToColor(Vect3F vect)
        {
            return Color.FromArgb(Convert.ToInt32(vect.x * 255), Convert.ToInt32(vect.y * 255), Convert.ToInt32(vect.z * 255));
        }

        private static string GetLabelText(string text)
        {
            return text + ":";
        }

        #endregion Utilities methods

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gpPreview;
        private System.Windows.Forms.Panel panel2;
        private GraphicsControl GraphicsControl;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnLoadImage;
        private LimitedTextBox ltbScaleX;
        private LimitedTextBox ltbScaleY;
        private LimitedTextBox ltbRotation;
        private System.Windows.Forms.CheckBox chbMirrorX;
        private System.Windows.Forms.CheckBox chbMirrorY;
        private System.Windows.Forms.Label lblScaleX;
        private System.Windows.Forms.Label lblScaleY;
        private System.Windows.Forms.Label lblRotation;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gpTexture;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Button btnColorPick;
        private System.Windows.Forms.Button btnRemoveImage;
        private System.Windows.Forms.GroupBox gpImage;
        private System.Windows.Forms.Panel panelSeparator;
        private System.Windows.Forms.Label lblOpacity;
        private System.Windows.Forms.CheckBox chbMixColor;
        private SliderEx sliderEx1;
        private System.Windows.Forms.Panel panelTextures;
        private System.Windows.Forms.RadioButton rbStandardTextures;
        private System.Windows.Forms.RadioButton rbUserTextures;
        private System.Windows.Forms.Panel panelMaterialGroups;
        private System.Windows.Forms.Label lblMaterials;
        private System.Windows.Forms.Label lblMaterialGroups;
        private System.Windows.Forms.ComboBox cbMaterials;
        private System.Windows.Forms.ComboBox cbMaterialGroups;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The scale boxes default to 1000 and rotation is limited to 0–360. The opacity slider
        /// runs from 0 to 100, which sets alpha steps of 0.01. Save starts disabled until
        /// EnableControls runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gpPreview = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GraphicsControl = new GraphicsControl();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnLoadImage = new System.Windows.Forms.Button();
            this.ltbScaleX = new LimitedTextBox();
            this.ltbScaleY = new LimitedTextBox();
            this.ltbRotation = new LimitedTextBox();
            this.chbMirrorX = new System.Windows.Forms.CheckBox();
            this.chbMirrorY = new System.Windows.Forms.CheckBox();
            this.lblScaleX = new System.Windows.Forms.Label();
            this.lblScaleY = new System.Windows.Forms.Label();
            this.lblRotation = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnColorPick = new System.Windows.Forms.Button();
            this.gpTexture = new System.Windows.Forms.GroupBox();
            this.sliderEx1 = new SliderEx(this.components);
            this.lblOpacity = new System.Windows.Forms.Label();
            this.chbMixColor = new System.Windows.Forms.CheckBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.btnRemoveImage = new System.Windows.Forms.Button();
            this.gpImage = new System.Windows.Forms.GroupBox();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.rbStandardTextures = new System.Windows.Forms.RadioButton();
            this.rbUserTextures = new System.Windows.Forms.RadioButton();
            this.panelMaterialGroups = new System.Windows.Forms.Panel();
            this.lblMaterials = new System.Windows.Forms.Label();
            this.lblMaterialGroups = new System.Windows.Forms.Label();
            this.cbMaterials = new System.Windows.Forms.ComboBox();
            this.cbMaterialGroups = new System.Windows.Forms.ComboBox();
            this.panelTextures = new System.Windows.Forms.Panel();
            this.gpPreview.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gpTexture.SuspendLayout();
            this.gpImage.SuspendLayout();
            this.panelMaterialGroups.SuspendLayout();
            this.panelTextures.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpPreview
            // 
            this.gpPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gpPreview.Controls.Add(this.panel2);
            this.gpPreview.Location = new System.Drawing.Point(278, 7);
            this.gpPreview.Name = "gpPreview";
            this.gpPreview.Size = new System.Drawing.Size(296, 365);
            this.gpPreview.TabIndex = 12;
            this.gpPreview.TabStop = false;
            this.gpPreview.Text = "Preview";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.GraphicsControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(290, 346);
            this.panel2.TabIndex = 9;
            // 
            // GraphicsControl
            // 
            this.GraphicsControl.CatchFocus = true;
            this.GraphicsControl.DismissExceptions = false;
            this.GraphicsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphicsControl.Location = new System.Drawing.Point(0, 0);
            this.GraphicsControl.Name = "GraphicsControl";
            this.GraphicsControl.Size = new System.Drawing.Size(290, 346);
            this.GraphicsControl.TabIndex = 1;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(18, 108);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(105, 23);
            this.btnNew.TabIndex = 4;
            this.btnNew.Text = "New material";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += this.btnNew_Click;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(162, 108);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(105, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete material";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += this.btnDelete_Click;
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.Location = new System.Drawing.Point(6, 19);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new System.Drawing.Size(75, 23);
            this.btnLoadImage.TabIndex = 6;
            this.btnLoadImage.Text = "Load";
            this.btnLoadImage.UseVisualStyleBackColor = true;
            this.btnLoadImage.Click += this.btnLoadImage_Click;
            // 
            // ltbScaleX
            // 
            this.ltbScaleX.DefaultValue = 1000D;
            this.ltbScaleX.DoubleValue = 1000D;
            this.ltbScaleX.IntValue = 1000;
            this.ltbScaleX.Location = new System.Drawing.Point(91, 21);
            this.ltbScaleX.MaxValue = double.MaxValue;
            this.ltbScaleX.MinValue = double.MinValue;
            this.ltbScaleX.Name = "ltbScaleX";
            this.ltbScaleX.OnlyInteger = false;
            this.ltbScaleX.Size = new System.Drawing.Size(32, 20);
            this.ltbScaleX.TabIndex = 0;
            this.ltbScaleX.Text = "1000";
            this.ltbScaleX.Timeout = 1000;
            // 
            // ltbScaleY
            // 
            this.ltbScaleY.DefaultValue = 1000D;
            this.ltbScaleY.DoubleValue = 1000D;
            this.ltbScaleY.IntValue = 1000;
            this.ltbScaleY.Location = new System.Drawing.Point(91, 47);
            this.ltbScaleY.MaxValue = double.MaxValue;
            this.ltbScaleY.MinValue = double.MinValue;
            this.ltbScaleY.Name = "ltbScaleY";
            this.ltbScaleY.OnlyInteger = false;
            this.ltbScaleY.Size = new System.Drawing.Size(32, 20);
            this.ltbScaleY.TabIndex = 1;
            this.ltbScaleY.Text = "1000";
            this.ltbScaleY.Timeout = 1000;
            // 
            // ltbRotation
            // 
            this.ltbRotation.DefaultValue = 0D;
            this.ltbRotation.DoubleValue = 0D;
            this.ltbRotation.IntValue = 0;
            this.ltbRotation.Location = new System.Drawing.Point(91, 73);
            this.ltbRotation.MaxValue = 360D;
            this.ltbRotation.MinValue = 0D;
            this.ltbRotation.Name = "ltbRotation";
            this.ltbRotation.OnlyInteger = false;
            this.ltbRotation.Size = new System.Drawing.Size(32, 20);
            this.ltbRotation.TabIndex = 2;
            this.ltbRotation.Text = "0";
            this.ltbRotation.Timeout = 1000;
            // 
            // chbMirrorX
            // 
            this.chbMirrorX.Location = new System.Drawing.Point(129, 17);
            this.chbMirrorX.Name = "chbMirrorX";
            this.chbMirrorX.Size = new System.Drawing.Size(104, 24);
            this.chbMirrorX.TabIndex = 3;
            this.chbMirrorX.Text = "Mirror on X-axis";
            this.chbMirrorX.UseVisualStyleBackColor = true;
            // 
            // chbMirrorY
            // 
            this.chbMirrorY.Location = new System.Drawing.Point(129, 43);
            this.chbMirrorY.Name = "chbMirrorY";
            this.chbMirrorY.Size = new System.Drawing.Size(104, 24);
            this.chbMirrorY.TabIndex = 4;
            this.chbMirrorY.Text = "Mirror on Y-axis";
            this.chbMirrorY.UseVisualStyleBackColor = true;
            // 
            // lblScaleX
            // 
            this.lblScaleX.Location = new System.Drawing.Point(15, 20);
            this.lblScaleX.Name = "lblScaleX";
            this.lblScaleX.Size = new System.Drawing.Size(70, 21);
            this.lblScaleX.TabIndex = 21;
            this.lblScaleX.Text = "Scale X:";
            this.lblScaleX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblScaleY
            // 
            this.lblScaleY.Location = new System.Drawing.Point(15, 46);
            this.lblScaleY.Name = "lblScaleY";
            this.lblScaleY.Size = new System.Drawing.Size(70, 21);
            this.lblScaleY.TabIndex = 22;
            this.lblScaleY.Text = "Scale Y:";
            this.lblScaleY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRotation
            // 
            this.lblRotation.Location = new System.Drawing.Point(15, 72);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(70, 21);
            this.lblRotation.TabIndex = 23;
            this.lblRotation.Text = "Rotation:";
            this.lblRotation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(192, 349);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Save";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += this.btnOk_Click;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(102, 349);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnUpdate.Location = new System.Drawing.Point(12, 349);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += this.btnUpdate_Click;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnColorPick);
            this.groupBox1.Location = new System.Drawing.Point(12, 137);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(87, 54);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Color";
            // 
            // btnColorPick
            // 
            this.btnColorPick.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColorPick.Location = new System.Drawing.Point(6, 19);
            this.btnColorPick.Name = "btnColorPick";
            this.btnColorPick.Size = new System.Drawing.Size(75, 23);
            this.btnColorPick.TabIndex = 36;
            this.btnColorPick.Text = "Choose";
            this.btnColorPick.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnColorPick.UseVisualStyleBackColor = true;
            this.btnColorPick.Click += this.btnColorPick_Click;
            // 
            // gpTexture
            // 
            this.gpTexture.Controls.Add(this.sliderEx1);
            this.gpTexture.Controls.Add(this.lblOpacity);
            this.gpTexture.Controls.Add(this.chbMixColor);
            this.gpTexture.Controls.Add(this.chbMirrorY);
            this.gpTexture.Controls.Add(this.ltbScaleX);
            this.gpTexture.Controls.Add(this.ltbScaleY);
            this.gpTexture.Controls.Add(this.ltbRotation);
            this.gpTexture.Controls.Add(this.chbMirrorX);
            this.gpTexture.Controls.Add(this.lblRotation);
            this.gpTexture.Controls.Add(this.lblScaleX);
            this.gpTexture.Controls.Add(this.lblScaleY);
            this.gpTexture.Location = new System.Drawing.Point(11, 197);
            this.gpTexture.Name = "gpTexture";
            this.gpTexture.Size = new System.Drawing.Size(261, 146);
            this.gpTexture.TabIndex = 34;
            this.gpTexture.TabStop = false;
            this.gpTexture.Text = "Texture";
            // 
            // sliderEx1
            // 
            this.sliderEx1.Location = new System.Drawing.Point(91, 98);
            this.sliderEx1.Maximum = 100;
            this.sliderEx1.Minimum = 0;
            this.sliderEx1.Name = "sliderEx1";
            this.sliderEx1.OnValueChanged = null;
            this.sliderEx1.Size = new System.Drawing.Size(164, 45);
            this.sliderEx1.TabIndex = 27;
            this.sliderEx1.Value = 0;
            // 
            // lblOpacity
            // 
            this.lblOpacity.Location = new System.Drawing.Point(12, 107);
            this.lblOpacity.Name = "lblOpacity";
            this.lblOpacity.Size = new System.Drawing.Size(70, 21);
            this.lblOpacity.TabIndex = 26;
            this.lblOpacity.Text = "Opacity:";
            this.lblOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chbMixColor
            // 
            this.chbMixColor.Location = new System.Drawing.Point(129, 71);
            this.chbMixColor.Name = "chbMixColor";
            this.chbMixColor.Size = new System.Drawing.Size(104, 24);
            this.chbMixColor.TabIndex = 24;
            this.chbMixColor.Text = "Mix color";
            this.chbMixColor.UseVisualStyleBackColor = true;
            // 
            // colorDialog1
            // 
            this.colorDialog1.Color = System.Drawing.Color.White;
            this.colorDialog1.FullOpen = true;
            // 
            // btnRemoveImage
            // 
            this.btnRemoveImage.Location = new System.Drawing.Point(87, 19);
            this.btnRemoveImage.Name = "btnRemoveImage";
            this.btnRemoveImage.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveImage.TabIndex = 35;
            this.btnRemoveImage.Text = "Remove";
            this.btnRemoveImage.UseVisualStyleBackColor = true;
            this.btnRemoveImage.Click += this.btnRemoveImage_Click;
            // 
            // gpImage
            // 
            this.gpImage.Controls.Add(this.btnLoadImage);
            this.gpImage.Controls.Add(this.btnRemoveImage);
            this.gpImage.Location = new System.Drawing.Point(105, 137);
            this.gpImage.Name = "gpImage";
            this.gpImage.Size = new System.Drawing.Size(167, 54);
            this.gpImage.TabIndex = 36;
            this.gpImage.TabStop = false;
            this.gpImage.Text = "Image";
            // 
            // panelSeparator
            // 
            this.panelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSeparator.Location = new System.Drawing.Point(12, 101);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(260, 1);
            this.panelSeparator.TabIndex = 37;
            // 
            // rbStandardTextures
            // 
            this.rbStandardTextures.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbStandardTextures.Location = new System.Drawing.Point(152, 3);
            this.rbStandardTextures.Name = "rbStandardTextures";
            this.rbStandardTextures.Size = new System.Drawing.Size(105, 24);
            this.rbStandardTextures.TabIndex = 3;
            this.rbStandardTextures.Text = "Standard textures";
            this.rbStandardTextures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbStandardTextures.UseVisualStyleBackColor = true;
            // 
            // rbUserTextures
            // 
            this.rbUserTextures.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbUserTextures.Location = new System.Drawing.Point(8, 3);
            this.rbUserTextures.Name = "rbUserTextures";
            this.rbUserTextures.Size = new System.Drawing.Size(105, 24);
            this.rbUserTextures.TabIndex = 2;
            this.rbUserTextures.Text = "User textures";
            this.rbUserTextures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbUserTextures.UseVisualStyleBackColor = true;
            // 
            // panelMaterialGroups
            // 
            this.panelMaterialGroups.Controls.Add(this.lblMaterials);
            this.panelMaterialGroups.Controls.Add(this.lblMaterialGroups);
            this.panelMaterialGroups.Controls.Add(this.cbMaterials);
            this.panelMaterialGroups.Controls.Add(this.cbMaterialGroups);
            this.panelMaterialGroups.Location = new System.Drawing.Point(4, 40);
            this.panelMaterialGroups.Name = "panelMaterialGroups";
            this.panelMaterialGroups.Size = new System.Drawing.Size(268, 58);
            this.panelMaterialGroups.TabIndex = 39;
            // 
            // lblMaterials
            // 
            this.lblMaterials.Location = new System.Drawing.Point(9, 34);
            this.lblMaterials.Name = "lblMaterials";
            this.lblMaterials.Size = new System.Drawing.Size(82, 21);
            this.lblMaterials.TabIndex = 9;
            this.lblMaterials.Text = "Materials:";
            this.lblMaterials.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMaterialGroups
            // 
            this.lblMaterialGroups.Location = new System.Drawing.Point(9, 7);
            this.lblMaterialGroups.Name = "lblMaterialGroups";
            this.lblMaterialGroups.Size = new System.Drawing.Size(82, 21);
            this.lblMaterialGroups.TabIndex = 8;
            this.lblMaterialGroups.Text = "Groups:";
            this.lblMaterialGroups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMaterials
            // 
            this.cbMaterials.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaterials.FormattingEnabled = true;
            this.cbMaterials.Location = new System.Drawing.Point(97, 35);
            this.cbMaterials.Name = "cbMaterials";
            this.cbMaterials.Size = new System.Drawing.Size(162, 21);
            this.cbMaterials.TabIndex = 7;
            // 
            // cbMaterialGroups
            // 
            this.cbMaterialGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaterialGroups.FormattingEnabled = true;
            this.cbMaterialGroups.Location = new System.Drawing.Point(97, 8);
            this.cbMaterialGroups.Name = "cbMaterialGroups";
            this.cbMaterialGroups.Size = new System.Drawing.Size(162, 21);
            this.cbMaterialGroups.TabIndex = 6;
            // 
            // panelTextures
            // 
            this.panelTextures.Controls.Add(this.rbStandardTextures);
            this.panelTextures.Controls.Add(this.rbUserTextures);
            this.panelTextures.Location = new System.Drawing.Point(4, 7);
            this.panelTextures.Name = "panelTextures";
            this.panelTextures.Size = new System.Drawing.Size(268, 30);
            this.panelTextures.TabIndex = 38;
            // 
            // TextureManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 384);
            this.Controls.Add(this.panelMaterialGroups);
            this.Controls.Add(this.panelTextures);
            this.Controls.Add(this.panelSeparator);
            this.Controls.Add(this.gpImage);
            this.Controls.Add(this.gpTexture);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.gpPreview);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(594, 384);
            this.Name = "TextureManagerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TextureManager";
            this.gpPreview.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gpTexture.ResumeLayout(false);
            this.gpTexture.PerformLayout();
            this.gpImage.ResumeLayout(false);
            this.panelMaterialGroups.ResumeLayout(false);
            this.panelTextures.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #region ITextureManagerForm methods

        /// <summary>
        /// Explicit interface member that forwards to Form.ShowDialog.
        /// </summary>
        DialogResult ITextureManagerForm.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }

        #endregion ITextureManagerForm methods
    }
}
