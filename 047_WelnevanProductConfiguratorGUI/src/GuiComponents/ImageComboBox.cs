/*
 * Defines a leaf item-list element bound to a parameter and a value list, forwarding all layout
 * values to ItemList together with a fixed final argument of 5. It refuses children. Because it
 * adds no fields, it clones as an empty ImageComboBox and relies on the inherited
 * CopyDataIntoClone.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class ImageComboBox : ItemList
    {
        public ImageComboBox()
        { }
        public ImageComboBox(ParameterReference parameterReference, ValueList list, int x, int y, int width, int height, int itemWidth, int itemHeight, int labelRow, int scrollBarVisible)
            : base(parameterReference, list, x, y, width, height, itemWidth, itemHeight, labelRow, scrollBarVisible, 5)
        {
        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("ImageComboBox cannot have children.");
        }

        protected override GuiObject CreateClone()
        {
            return new ImageComboBox();
        }
    }
}
