/*
 * Mutable holder of red, green and blue channels as bytes.
 */
namespace Welnevan.VisualModeler3.Appearance
{
    internal class RGB
    {
        public virtual byte R { get; set; }

        public virtual byte G { get; set; }

        public virtual byte B { get; set; }
    }
}
