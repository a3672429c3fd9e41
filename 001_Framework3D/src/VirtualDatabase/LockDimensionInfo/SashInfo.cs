using System.Collections.Concurrent;
using Kernel;

namespace Framework3D.VirtualDatabase.LockDimensionInfo
{
    /// <summary>
    /// a simple class to combine the sash width, min width and isLocked Flag
    /// </summary>
    public class SashInfo
    {
        /// <summary>
        /// Leaves MinWidth at 0, so this sash sets no lower bound on its width when the frame width
        /// is split.
        /// </summary>
        public SashInfo(double width,  bool isLocked)
        {
            this.Width = width;
            this.Locked = isLocked;
            this.MinWidth = 0;
        }

               /// <summary>
               /// Use this overload when the sash has a smallest allowed width.
               /// </summary>
               public SashInfo(double width, double minwidth, bool isLocked)
        {
            this.Width = width;
            this.Locked = isLocked;
            this.MinWidth = minwidth;
        }

        public double Width { get; set; }
        public double MinWidth { get; set; }
        public bool Locked { get; set; }
    }
}
