/*
 * A text-labelled screen component that can never hold children. Equality needs the same Text plus
 * the position and size checked by ScreenComponent. Cloning copies Text after the inherited Style
 * and geometry.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Button : ScreenComponent, IEquatable<Button>
    {

        public string Text { get; private set; }


        public Button()
        {

        }

        public Button(string text, int x, int y, int width = 0, int height = 0)
            : base(x, y, width, height)
        {
            Text = text;
        }

        public override void AddChild(GuiObject child)
        {
            // Throwing here keeps every Button a leaf, so PostProcess, stubs and duplication never
            // find children under it.
            throw new Exception("Button cannot have children.");
        }

        public override bool Equals(object obj)
        {
            Button o = obj as Button;
            return (o != null) && Equals(o);
        }

        public bool Equals(Button other)
        {
            return Text == other.Text
                && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // All Buttons share one hash, so any two Buttons that compare equal also hash alike.
            return GetType().GetHashCode();
        }
        
        protected override GuiObject CreateClone()
        {
            return new Button();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (Button)original;
            Text = source.Text;            
        }
    }
}
