/*
 * Holds two angles, Delta and Phi, and the X, Y, Z components of a direction vector. No logic
 * links them; FrameworkPtr.Camera fills all five and derives X, Y and Z from the angles.
 */
namespace Kernel.dotnet.Framework
{
    public class CameraConstruction
    {
        /// <summary>
        /// Values are stored as given, with no checks. FrameworkPtr passes radians, since it feeds
        /// the angles to Math.Sin and Math.Cos.
        /// </summary>
        private double delta;

        private double phi;

        private double x;

        private double y;

        private double z;

        public double Delta
        {
            get
            {
                return delta;
            }
            set
            {
                delta = value;
            }
        }

        public double Phi
        {
            get
            {
                return phi;
            }
            set
            {
                phi = value;
            }
        }

        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        public double Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }
    }
}
