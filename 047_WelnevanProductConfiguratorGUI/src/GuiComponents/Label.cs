/*
 * A static text screen component that never holds children. Equality needs the same Text plus the
 * same position and size from ScreenComponent, and cloning copies Text after the inherited Style
 * and geometry.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Label : ScreenComponent, IEquatable<Label>
    {

        public string Text { get; private set; }

        public Label()
        {
        }

        public Label(string text, int x, int y, int width = 0, int height = 0)
            : base(x, y, width, height)
        {
            Text = text;
        }

        public override void AddChild(GuiObject child)
        {
            // Throwing here keeps every Label a leaf in the GUI tree.
            throw new Exception("Label cannot have children.");
        }

        public override bool Equals(object obj)
        {
            Label o = obj as Label;
            return (o != null) && Equals(o);
        }

        public bool Equals(Label other)
        {
            return Text == other.Text
                && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // All Labels share one hash, so Labels that compare equal always hash alike.
            return GetType().GetHashCode();
        }
        
        protected override GuiObject CreateClone()
        {
            return new Label();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (Label)original;
            Text = source.Text;            
        }
    }
}
