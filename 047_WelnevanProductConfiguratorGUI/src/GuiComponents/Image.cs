/*
 * A picture screen component that names an image file. It never accepts children, compares by
 * image name plus position and size, and copies the name when cloned.
 */
using System;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Image : ScreenComponent, IEquatable<Image>
    {

        public string ImageName { get; private set; }

        public Image()
        {
        }

        public Image(string imageName, int x, int y, int width = 0, int height = 0)
            : base(x, y, width, height)
        {
            // The name is normalized once here. Clones copy the stored, already-normalized value,
            // so Equals always compares normalized paths.
            ImageName = ScriptUtils.NormalizePath(imageName);
        }
        public override void AddChild(GuiObject child)
        {
            throw new Exception("Image cannot have children.");
        }

        public override bool Equals(object obj)
        {
            Image o = obj as Image;
            return (o != null) && Equals(o);
        }

        public bool Equals(Image other)
        {
            return this.ImageName == other.ImageName
                && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Every Image hashes to its type's hash, which keeps equal Images hashing alike.
            return GetType().GetHashCode();
        }

        protected override GuiObject CreateClone()
        {
            return new Image();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (Image)original;
            this.ImageName = source.ImageName;
        }
    }
}
