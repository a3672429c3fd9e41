namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// Spherical coordinates with Z up: the azimuth is measured in the XY plane from the X axis
    /// towards Y, the elevation from the XY plane towards +Z, both in radians.
    /// </summary>
    public struct SphericalCoordsF
    {
        public float Radius;
        public float Azimuth;
        public float Elevation;

        public SphericalCoordsF(float radius, float azimuth, float elevation)
        {
            Radius = radius;
            Azimuth = azimuth;
            Elevation = elevation;
        }

        /// <summary>
        /// The same direction with radius 1.
        /// </summary>
        public SphericalCoordsF Normalized
        {
            get { return new SphericalCoordsF(1, Azimuth, Elevation); }
        }

        public static SphericalCoordsF FromCartesian(Vect3F v)
        {
            float radius = v.Length;
            float elevation = radius > 0 ? (float) System.Math.Asin(v.z / radius) : 0;
            return new SphericalCoordsF(radius, (float) System.Math.Atan2(v.y, v.x), elevation);
        }

        public static SphericalCoordsF UnitVectorFromDegrees(float azimuthDeg, float elevationDeg)
        {
            return new SphericalCoordsF(1, (float) (azimuthDeg * System.Math.PI / 180), (float) (elevationDeg * System.Math.PI / 180));
        }

        public Vect3F ToCartesian()
        {
            double c = System.Math.Cos(Elevation);
            return new Vect3F(Radius * c * System.Math.Cos(Azimuth), Radius * c * System.Math.Sin(Azimuth), Radius * System.Math.Sin(Elevation));
        }
    }
}
