/*
 * Models a labelled screen button whose width and height default to zero and which accepts only
 * Dialog objects as children. Equality compares the text and then the base data, and every
 * DialogButton has the same hash. Duplication copies the text after the base data.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class DialogButton : ScreenComponent, IEquatable<DialogButton>
    {
        public string Text
        {
            get;
            private set;
        }

        public DialogButton()
        {
        }

        public DialogButton(string text, int x, int y, int width = 0, int height = 0) : base(x, y, width, height)
        {
            Text = text;
        }

        public override void AddChild(GuiObject child)
        {
            // Any non-Dialog child, including null, is rejected before the base AddChild sees it.
            if (!(child is Dialog))
                throw new Exception("DialogButton can only have Dialog as a child.");
            base.AddChild(child);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DialogButton;
            return other != null && Equals(other);
        }

        public bool Equals(DialogButton other)
        {
            return Text == other.Text && base.Equals(other);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        protected override GuiObject CreateClone()
        {
            return new DialogButton();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (DialogButton)original;
            Text = source.Text;
        }
    }
}
