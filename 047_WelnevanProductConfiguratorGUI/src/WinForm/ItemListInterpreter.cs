/*
 * Builds an image list control from an item list GUI object. It copies the layout settings across,
 * adds one element per value-list entry, and preselects the element that matches the parameter. On
 * each selection change it writes that element's value to the parameter and updates the product.
 */
using System;
using System.Linq;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.RubyScripting.Typing;
using Welnevan.UIControls;
using System.Drawing;
using Welnevan.Math;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class ItemListInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new ImageListControl();
        }

        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var imageList = component as IImageList;
            var itemlist = guiObject as ItemList;
            // Materialised once, so the elements built below are created from a single pass.
            var valueList = itemlist.GetValueList().ToList();
            imageList.TextRowCount = itemlist.LabelRow;
            imageList.ItemPadding = itemlist.ItemPadding;
            imageList.ItemSize = new Size(itemlist.ItemWidth, itemlist.ItemHeight);
            imageList.ResourcePath = productGuiManager.Library.Settings.LibraryRoots.ResourcesFull;
            imageList.ShowScrollBar = itemlist.ScrollBarVisible;

            // ID and DisplayName both come from the entry's display name, so entries with the same
            // display name share an ID.
            var items = valueList.Select(e => new ItemListElement { ID = e.DisplayName, DisplayName = e.DisplayName, Icon = e.ImageRef, Value = e.Value }).ToList();
            items.ForEach(e => imageList.AddItem(e));
            Single parameterValue;
            // When the parameter converts to a Single, items are compared numerically through the
            // approximate comparer; otherwise an item must be Equals to the raw parameter value.
            // No match leaves the selection as FirstOrDefault's default.
            if(NumericType.TryConvertToSingle(itemlist.ParameterValue, out parameterValue)) {
                imageList.SelectedLibraryElement = items.FirstOrDefault(e => CheckItemValue(parameterValue, e.Value));
            }
            else
            {
                imageList.SelectedLibraryElement = items.FirstOrDefault(e => e.Value.Equals(itemlist.ParameterValue));
            }
            // Attached after the preselection, so setting SelectedLibraryElement here does not
            // write back; the selection is cast to ItemListElement to read its value.
            imageList.SelectionChanged += () => ChangeParameterAndUpdate(itemlist, ((ItemListElement)imageList.SelectedLibraryElement).Value, productGuiManager);
        }

        /// <summary>
        /// Converts the item value to a Single and compares it with the parameter through the
        /// default approximate comparer.
        /// </summary>
        private bool CheckItemValue(Single parameterValue, object itemValue){
            Single fItemValue;
            NumericType.TryConvertToSingle(itemValue, out fItemValue);
            return ApproximateComparer.Default.Equals(parameterValue, fItemValue);
        }
    }
    /// <summary>
    /// Adapter that lets value-list entries be shown by the image list control; Value carries what
    /// is written to the parameter on selection.
    /// </summary>
    public class ItemListElement : ILibraryElement
    {
        public String DisplayName { get; set; }

        public String ID { get; set; }

        public String Icon { get; set; }

        public object Value { get; set; }
    }
}
