/*
 * Base for components placed on screen, holding an X, Y, width and height. These are set only by
 * the constructor or by cloning, and the parameterless constructor leaves all four at zero.
 * Equality compares the four values and ignores Style and children.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public abstract class ScreenComponent : GuiObject, IEquatable<ScreenComponent>
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public ScreenComponent()
        {
        }

        public ScreenComponent(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public bool Equals(ScreenComponent other)
        {
            return this.X.Equals(other.X)
                && this.Y.Equals(other.Y)
                && this.Width.Equals(other.Width)
                && this.Height.Equals(other.Height);
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            // GuiObject copies Style first, then the geometry is copied here.
            base.CopyDataIntoClone(original, context);
            var source = (ScreenComponent)original;
            X = source.X;
            Y = source.Y;
            Width = source.Width;
            Height = source.Height;
        }
    }
}
