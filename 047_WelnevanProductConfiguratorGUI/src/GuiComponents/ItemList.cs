/*
 * A list component that shows a ValueList's items and is bound to a parameter. It adds item width
 * and height, padding, a label row and a scroll-bar setting to the inherited geometry, and it
 * never accepts children. Cloning copies these five layout values after the base classes copy
 * geometry, parameter and value list.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class ItemList : ValueListComponentBase
    {
        public int ItemWidth { get; private set; }
        public int ItemHeight { get; private set; }
        public int ItemPadding { get; private set; }
        public int LabelRow { get; private set; }
        public int ScrollBarVisible { get; private set; }

        public ItemList()
        {
        }

        /// <summary>
        /// ItemPadding falls back to 5 when it is not given. The parameter reference and the list
        /// go to ValueListComponentBase, which attaches the list to the reference only if the list
        /// is not empty.
        /// </summary>
        public ItemList(ParameterReference parameterReference, ValueList list, int x, int y, int width, int height, int itemWidth, int itemHeight, int labelRow, int scrollBarVisible, int itemPadding = 5)
            : base(parameterReference, list, x, y, width, height)
        {
            ItemWidth = itemWidth;
            ItemHeight = itemHeight;
            ItemPadding = itemPadding;
            LabelRow = labelRow;
            ScrollBarVisible = scrollBarVisible;
        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("ItemList cannot have children.");
        }

        protected override GuiObject CreateClone()
        {
            return new ItemList();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var orig = (ItemList)original;
            this.ItemWidth = orig.ItemWidth;
            this.ItemHeight = orig.ItemHeight;
            this.ItemPadding = orig.ItemPadding;
            this.LabelRow = orig.LabelRow;
            this.ScrollBarVisible = orig.ScrollBarVisible;
        }
    }
}
