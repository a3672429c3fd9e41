/*
 * A titled grouping node that accepts children. Two Pages are equal when their Titles match, and
 * cloning copies the Title while GuiObject duplicates the children.
 */
using System;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Page : GuiObject, IEquatable<Page>
    {
        public string Title { get; private set; }

        public Page()
            : base()
        {
        }

        public Page(string title)
            : base()
        {
            Title = title;
        }

        public override bool Equals(object obj)
        {
            Page o = obj as Page;
            return (o != null) && Equals(o);
        }

        public bool Equals(Page other)
        {
            // Only Title is compared; Style, Id and children play no part.
            return Title == other.Title;
        }

        public override int GetHashCode()
        {
            // Hashing by type keeps Pages with the same Title hashing alike.
            return GetType().GetHashCode();
        }

        protected override GuiObject CreateClone()
        {
            return new Page();
        }

        protected override void CopyDataIntoClone(GuiObject original, ProductModeling.DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (Page)original;
            Title = source.Title;
        }
    }
}
