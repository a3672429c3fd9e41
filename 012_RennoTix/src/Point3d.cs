using System.Runtime.Serialization;

namespace RennoTix
{
    /// <summary>
    /// Position built on the Coordinate3D base, in millimetres like the rest of the exchange model.
    /// </summary>
    [DataContract]
    public class Point3d : Coordinate3D
    {
        public Point3d() : base() { }
        public Point3d(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public Point3d Clone()
        {
            return new Point3d(this.X, this.Y, this.Z);
        }
    }
}
