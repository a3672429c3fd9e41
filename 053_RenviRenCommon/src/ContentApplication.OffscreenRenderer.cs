using Welnevan.VisualModeler3.Utils;

namespace RenviRen.Common
{
    public abstract partial class ContentApplication
    {
        /// <summary>
        /// Renders the exported images and the documentation's views; the application sets it once
        /// its scene is made. Disposed on close.
        /// </summary>
        public SafeOffscreenRenderer OffscreenRenderer { get; protected set; }
    }
}
