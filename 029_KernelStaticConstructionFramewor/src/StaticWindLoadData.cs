using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    /// <summary>
    /// The construction's sizes (mm) and wind and snow zones that the wind and snow loads of the
    /// static mode are worked out for.
    /// </summary>
    public class StaticWindLoadData
    {
        public ShapeType shape;
        public double length;
        public double height1;
        public double height2;
        public double depth1;
        public double depth2;
        public int zoneWind;
        public int zoneSnow;
    }
}
