/*
 * Shows a drop-down of materials whose button displays the selected material's localized name with
 * a 20×20 swatch, either its texture image or a fill of its diffuse color. One of the two Init
 * overloads must run first. Each stores the library, sets the resource paths, loads localization,
 * and builds a map from MaterialDefinition to display text, taken from a named material group or
 * from the combo box's value list. That map is handed to the MaterialListView, and
 * ShowSelectionOnButton renders the current choice. Selection changes in the list view are
 * re-raised from this control.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Welnevan.ProductModeling;
using Welnevan.ProductConfigurator.Data;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting.Utils;
using Welnevan.VisualModeler3.Appearance.Content;
using Image = System.Drawing.Image;

#endregion // using

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    public class MaterialComboBoxControl : ComboBoxX
    {
        /// <summary>
        /// Raised with this control as sender whenever the inner list view reports a selection
        /// change.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Static, so each missing texture URL triggers at most one warning box for all instances
        /// combined.
        /// </summary>
        private static List<string> _missingTextureFiles = new List<string>();

        private static readonly string MissingTextureFileMessage = "Texture file not found";

        /// <summary>
        /// Dynamic localization object indexed by key; InitLocalization must set it before any
        /// button text is produced.
        /// </summary>
        private dynamic _localization;

        /// <summary>
        /// Keys of the localization string collection, used only to test whether a key exists
        /// before indexing _localization.
        /// </summary>
        private IDictionary<string, object> _locDict;

        XmlLibrary ResourceManager { get; set; }

        MaterialListView MaterialListView
        {
            get
            {
                return (MaterialListView)ListView;
            }
        }        

        /// <summary>
        /// Reads and writes through to the MaterialListView; the setter passes any non-string value
        /// on as null.
        /// </summary>
        public override object SelectedElement
        {
            get
            {
                return ((MaterialListView)ListView).SelectedElement;
            }
            set
            {
                ((MaterialListView)ListView).SelectedElement = value as string;
            }
        }

        /// <summary>
        /// Subscribes to the list view so its selection changes surface through this control's own
        /// event.
        /// </summary>
        public MaterialComboBoxControl(IButtonControl button) : base(button, true)
        {
            ListView.SelectedIndexChanged += ListView_SelectedIndexChanged;
        }

        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        #region methods

        /// <summary>
        /// Falls back to the raw material name when there is no value-list item or its DisplayName
        /// is null or empty.
        /// </summary>
        private string GetMaterialDisplayName(Welnevan.RubyScripting.Utils.ValueList.Item valueListItem, string materialName)
        {
            if(valueListItem == null || String.IsNullOrEmpty(valueListItem.DisplayName))
            {
                return materialName;
            }

            return valueListItem.DisplayName;
        }

        protected override void ShowSelectionOnButton(object value)
        {
            // Clears the button through the base first, so a null or unknown value leaves nothing
            // from the previous selection.
            base.ShowSelectionOnButton(null);

            var valueAsString = value as string;

            if (valueAsString == null)
            {
                return;
            }

            MaterialDefinition materialDefinition = null;

            // The value is treated as a material name; with no library set, or no match, only
            // plain text is shown.
            if (ResourceManager != null)
            {
                materialDefinition = ResourceManager.GetObject<MaterialDefinition>(valueAsString);
            }

            if (materialDefinition != null)
            {
                // From here on the button shows the localized display name of the material.
                valueAsString = (string)_localization[materialDefinition.DisplayName];

                Brush diffuseBrush = null;
                Graphics graphics = null;
                Image image = null;

                if(materialDefinition.TextureEnabled)
                {
                    var fileName = Path.Combine(MaterialListView.ResourcesPath, materialDefinition.TextureUrl);

                    // Texture lookup tries the library resources folder first and then the
                    // app-data resources folder.
                    if (!File.Exists(fileName))
                    {
                        fileName = Path.Combine(MaterialListView.AppDataResourcesPath, materialDefinition.TextureUrl);
                    }

                    if (File.Exists(fileName))
                    {
                        using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (var loaded = Image.FromStream(stream))
                        {
                            // The image is only used inside this method, and it is copied into a
                            // new Bitmap while the stream is still open so it does not depend on
                            // the stream after disposal.
                            image = new Bitmap(loaded);
                        }
                    }
                    else
                    {
                        // Shared list check: the first instance to miss a URL shows the warning,
                        // and later lookups of the same URL stay silent.
                        if (!_missingTextureFiles.Contains(materialDefinition.TextureUrl))
                        {
                            _missingTextureFiles.Add(materialDefinition.TextureUrl);
                            var msg = string.Format("Material: <{0}>\n{1}: <{2}>", materialDefinition.Name,
                                                    (string)_localization[MissingTextureFileMessage], materialDefinition.TextureUrl);

                            MessageBox.Show(msg, (string)_localization["Warning"]);
                        }
                    }

                }
                else
                {
                    // Untextured materials get a 20×20 bitmap that is filled with the diffuse
                    // color in the try block below.
                    diffuseBrush = new SolidBrush((Color)materialDefinition.DiffuseColor);
                    image = new Bitmap(20, 20);
                    graphics = Graphics.FromImage(image);
                }

                // When a texture file is missing, image stays null, and the button gets a tooltip
                // instead of a swatch.
                try
                {
                    if (graphics != null)
                    {
                        graphics.FillRectangle(diffuseBrush, 0, 0, 20, 20);
                    }

                    if (image != null)
                    {
                        // The button receives its own resized copy, because the source image is
                        // disposed in the finally block.
                        _button.Image = new Bitmap(image, new Size(20, 20));
                    }
                    else
                    {
                        _button.ToolTipText = string.Format("{0} !", (string)_localization[MissingTextureFileMessage]);
                    }

                    _button.Padding = new Padding(3, 0, 0, 0);

                    _button.Text = valueAsString;

                    // Font shrinks with text length: a 22-character name gets 6.5, a 16-character
                    // name 7.25, and 14 or fewer 8.25.
                    if (valueAsString.Length > 20)
                    {
                        _button.Font = CreateFont(6.5f);
                    }
                    else if (valueAsString.Length > 14)
                    {
                        _button.Font = CreateFont(7.25f);
                    }
                    else
                    {
                        _button.Font = CreateFont(8.25f);
                    }

                }
                finally
                {
                    // Only the temporary drawing objects are disposed here; the button's own
                    // bitmap copy stays alive.
                    if (graphics != null) graphics.Dispose();
                    if (image != null) image.Dispose();
                }
            }
            else
            {
                _button.Text = valueAsString;
            }
        }

        /// <summary>
        /// Sets up the control from a MaterialComboBox definition: a group name takes precedence,
        /// otherwise the combo box's value list supplies the material names.
        /// </summary>
        internal void Init(MaterialComboBox materialComboBox, ProductLibrary library)
        {
            ResourceManager = library;

            MaterialListView.ResourcesPath = library.Settings.LibraryRoots.ResourcesFull;
            MaterialListView.AppDataResourcesPath = library.Settings.LibraryRoots.AppDataResourcesFull;

            InitLocalization(library, library.CurrentLanguageId);

            Dictionary<MaterialDefinition, string> dict = new Dictionary<MaterialDefinition, string>();

            // ToDictionary runs the lazy group query, so a material that appears twice as a key
            // raises ArgumentException, which is rethrown as MaterialCBException naming the group.
            if (!String.IsNullOrEmpty(materialComboBox.MaterialGroupName))
            {
                var materials = GetMaterialsInGroup(materialComboBox.MaterialGroupName);

                try
                {
                    // Display text lookup order: DisplayName if it is a localization key, else
                    // Name if it is one, else DisplayName through the indexer.
                    dict = materials.ToDictionary(v => v,

                                                  v => _locDict.ContainsKey(v.DisplayName)
                                                           ? (string)_localization[v.DisplayName]
                                                           : _locDict.ContainsKey(v.Name) ? (string)_localization[v.Name] : (string)_localization[v.DisplayName]);
                }
                catch (ArgumentException)
                {
                    throw new MaterialCBException(materialComboBox.MaterialGroupName);
                }
            }
            else
            {
                // Each value-list entry's value is converted to a string and looked up as a
                // material name in the library.
                var valuelist = materialComboBox.GetValueList().ToList();

                var scripts =
                    from e in valuelist
                    select ResourceManager.GetObject<MaterialDefinition>(ScriptUtils.TryGetString(e.Value));

                // Text for each material comes from the value-list entry whose string value equals
                // the material name, using that entry's DisplayName or the name, and is then
                // localized.
                dict = scripts.ToArray().ToDictionary(v => v,

                                                      v =>
                                                      (string)_localization[
                                                          GetMaterialDisplayName(
                                                              valuelist.Find(e => ScriptUtils.TryGetString(e.Value) == v.Name), v.Name)]);
            }

            // Thumbnail size comes from the combo box's item dimensions, and 32-bit depth keeps
            // alpha in the swatches.
            ListView.ThumbnailImageList = new ImageList
                                               {
                                                   ImageSize = new Size(materialComboBox.ItemWidth, materialComboBox.ItemHeight),
                                                   ColorDepth = ColorDepth.Depth32Bit
                                               };

            ListView.View = View.List;
            
            // With no materials, the list view is not initialized and no selection is made, but
            // the button is still updated below.
            if (dict.Count > 0)
            {
                MaterialListView.Init(dict, Width);
                SelectedElement = materialComboBox.ParameterValue;
            }

            // The button receives the name of the material whose name matches the parameter
            // value, or null if there is no match; ShowSelectionOnButton localizes it.
            var selKey = dict.Keys.FirstOrDefault(k => k.Name == materialComboBox.ParameterValue);
            var selText = selKey != null ? selKey.Name : null;

            ShowSelectionOnButton(selText);
        }

        /// <summary>
        /// Standalone setup from a group name and a single resources path; no app-data resources
        /// path is set here, and selItem goes to the button unchanged as a material name.
        /// </summary>
        public void Init(string materialGroup, string rscPath, ProductLibrary library, string selItem = null, int itemWidth = 32, int itemHeight = 32)
        {
            ResourceManager = library;

            MaterialListView.ResourcesPath = rscPath;

            InitLocalization(library, library.CurrentLanguageId);

            var dict = new Dictionary<MaterialDefinition, string>();

            if (!String.IsNullOrEmpty(materialGroup))
            {
                var materials = GetMaterialsInGroup(materialGroup);

                try
                {
                    dict = materials.ToDictionary(v => v,

                                                    v => _locDict.ContainsKey(v.DisplayName)
                                                            ? (string)_localization[v.DisplayName]
                                                            : _locDict.ContainsKey(v.Name) ? (string)_localization[v.Name] : (string)_localization[v.DisplayName]);
                }
                catch (ArgumentException)
                {
                    throw new MaterialCBException(materialGroup);
                }
            }

            ListView.ThumbnailImageList = new ImageList
            {
                ImageSize = new Size(itemWidth, itemHeight),
                ColorDepth = ColorDepth.Depth32Bit
            };

            ListView.View = View.List;

            if (dict.Count > 0)
            {
                MaterialListView.Init(dict, Width);
                // selItem is both the list selection and, below, the value rendered on the button.
                SelectedElement = selItem;
            }

            ShowSelectionOnButton(selItem);
        }

        /// <summary>
        /// Resolves the localization record for a language, then caches both the dynamic object and
        /// its key dictionary.
        /// </summary>
        private void InitLocalization(ProductLibrary library, string languageId)
        {
            // First choice is a record of that id in the "Localization" document group.
            var langId = library.GetDocumentGroup("Localization").GetObject<XmlDatabaseRecord>(languageId);

            if (langId == null)
            {
                // Fallback is the "Localization" XmlDatabase; if that database does not exist
                // either, setup fails with an exception.
                var lib = library.GetObject<XmlDatabase>("Localization");

                if (lib == null)
                {
                    throw new Exception(String.Format("Localization data for language <{0}> not found !", languageId));
                }

                langId = lib.Records.FirstOrDefault(r => r.Id == languageId);
            }

            _localization = langId.GetObject();

            // The string collection is converted from a Ruby hash so key presence can be tested
            // without going through the dynamic object.
            _locDict = ScriptUtils.RubyHashToDictionary(_localization.string_collection());
        }


        /// <summary>
        /// Flattens every managed group with this exact name into one sequence; Distinct drops
        /// repeats according to MaterialDefinition's equality, and the query runs only when it is
        /// enumerated.
        /// </summary>
        private IEnumerable<MaterialDefinition> GetMaterialsInGroup(string materialGroup)
        {
            return
                (from e in ResourceManager.GetAllManaged<MaterialDefinitionGroup>()
                 where e.Name == materialGroup
                 from matDef in e
                 select matDef).Distinct();
        }

        #endregion // methods
    }
}
