/*
 * A serializable vector built on the base's X, Y, Z coordinates, with copy and component
 * constructors and factories for the zero vector and the unit axes.
 */
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContract]
    public class Vector3d : Coordinate3D
    {
        public Vector3d() : base() { }
        /// <summary>
        /// Copies the three components, so later changes to vec leave this vector unchanged.
        /// </summary>
        public Vector3d(Vector3d vec)
        {
            this.X = vec.X;
            this.Y = vec.Y;
            this.Z = vec.Z;
        }
        public Vector3d(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }
        static public Vector3d NullVector()
        {
            return new Vector3d(0.0f, 0.0f, 0.0f);
        }

        static public Vector3d XAxis()
        {
            return new Vector3d(1.0f, 0.0f, 0.0f);
        }
        static public Vector3d YAxis()
        {
            return new Vector3d(0.0f, 1.0f, 0.0f);
        }
        static public Vector3d ZAxis()
        {
            return new Vector3d(0.0f, 0.0f, 1.0f);
        }
    }
}
