using System.Drawing;
using System.Resources;

namespace Welnevan.CustomGeometry.Properties
{
    /// <summary>
    /// The images of Resources.resx: the pushpin of the numeric palette (a blank placeholder).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager Manager =
            new ResourceManager("Welnevan.CustomGeometry.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap pushpin_s => (Bitmap)Manager.GetObject("pushpin_s");
    }
}
