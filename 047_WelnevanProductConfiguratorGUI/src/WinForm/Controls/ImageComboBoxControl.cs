using System.Drawing;
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    /// <summary>
    /// A picker whose list shows the values of a value list with their images; the ID of an
    /// element is its value as text.
    /// </summary>
    public class ImageComboBoxControl : ComboBoxX
    {
        public ImageComboBoxControl(IButtonControl button) : base(button, false)
        {
        }

        /// <summary>
        /// Fills the list from the value list, with the images found under the resources path, and
        /// selects the element of the parameter's value.
        /// </summary>
        internal void Init(ImageComboBox imageComboBox, string resourcesPath)
        {
            ListView.IconPath = resourcesPath;
            ListView.ThumbnailImageList = new ImageList
            {
                ImageSize = new Size(imageComboBox.ItemWidth, imageComboBox.ItemHeight),
                ColorDepth = ColorDepth.Depth32Bit
            };
            foreach (var item in imageComboBox.GetValueList())
            {
                var id = ScriptUtils.TryGetString(item.Value) ?? item.Value.ToString();
                ListView.AddItem(new ItemListElement { ID = id, DisplayName = item.DisplayName, Icon = item.ImageRef, Value = item.Value });
            }
            ListView.SelectedElementID = imageComboBox.ParameterValue;
            ShowSelectionOnButton(SelectedElement);
        }
    }
}
