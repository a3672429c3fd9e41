using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace LANRORIX.RevitTools
{
    /// <summary>
    /// Provides a hash of XYZ coordinates in a 2D Plane.
    /// </summary>
    public class Coordinate2DHash
    {
        /// <summary>
        /// precision used when rounding UV values to final hash key.
        /// </summary>
        int m_roundingPrecision;

        /// <summary>
        /// factor to add or subtract from rounded XY values.
        /// </summary>
        double m_roundingIncrement;

        /// <summary>
        /// tthe ordered collection of 2D IJ coordinates
        /// </summary>
        List<Coordinate2D> m_coordinates;

        /// <summary>
        /// Indexed collection of 2D XY coordinates
        /// </summary>
        Dictionary<string, int> m_roundedCoordinateHash;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="roundingPrecision">Sets the precision used when rounding UV values to final Hash value key. </param>
        public Coordinate2DHash(int roundingPrecision)
        {
            m_roundingPrecision = roundingPrecision;
            // The nudge is one digit finer than the precision. Example: a precision of 4 gives
            // 1e-5.
            m_roundingIncrement = System.Math.Pow(10, -(m_roundingPrecision + 1));

            m_coordinates = new List<Coordinate2D>();
            m_roundedCoordinateHash = new Dictionary<string, int>();
        }

        /// <summary>
        /// Number of coordinate items is the collection
        /// </summary>
        /// <returns>Returns the number of coordinate items in the hash.</returns>
        public int CoordinateCount()
        {
            return m_coordinates.Count;
        }

        /// <summary>
        /// Returns a specific coordinate from the hash.
        /// </summary>
        /// <param name="index">Index of item to return.</param>
        /// <returns>Returns a coordinate from the hash.</returns>
        public XYZ getCoordinateAt(int index)
        {
            Coordinate2D coord = m_coordinates[index];
            return new XYZ(coord.X, coord.Y, 0);
        }

        /// <summary>
        /// Adds a new XYZ at 2D coordinate to the indexed collection.
        /// </summary>
        /// <param name="coord2d">coordinate value with x,y 2D coordinates to be added.</param>
        /// <returns>Index of point value in array.</returns>
        public int AddCoordinate(XYZ coord2d)
        {
            string strKey = "";
            // Checks the point nudged by -1, 0 and +1 increments on each axis, so points close to
            // a rounding boundary still find a neighbour that rounded the other way. The rounding
            // uses the precision passed to the constructor.
            for (int hashX = -1; hashX < 2; hashX++)
            {
                double roundedx = System.Math.Round(coord2d.X + (m_roundingIncrement * hashX), m_roundingPrecision);
                for (int hashY = -1; hashY < 2; hashY++)
                {
                    double roundedy = System.Math.Round(coord2d.Y + (m_roundingIncrement * hashY), m_roundingPrecision);
                    Coordinate2D coord = new Coordinate2D(roundedx, roundedy);
                    // Keys are built with culture-dependent ToString, so lookups only match within
                    // the same culture.
                    strKey = roundedx.ToString() + "#" + roundedy.ToString();

                    int itemIndex;
                    // Returns the index of the first stored coordinate whose keys match, so close
                    // duplicates are merged, not added.
                    if (m_roundedCoordinateHash.TryGetValue(strKey, out itemIndex))
                        return itemIndex;
                }
            }

            // The original unrounded X and Y are stored, and Z is dropped.
            m_coordinates.Add(new Coordinate2D(coord2d.X, coord2d.Y));

            for (int hashX = -1; hashX < 2; hashX++)
            {
                double roundedx = System.Math.Round(coord2d.X + (m_roundingIncrement * hashX), m_roundingPrecision);
                for (int hashY = -1; hashY < 2; hashY++)
                {
                    double roundedy = System.Math.Round(coord2d.Y + (m_roundingIncrement * hashY), m_roundingPrecision);
                    strKey = roundedx.ToString() + "#" + roundedy.ToString();
                    // All nine nudged keys point at the new index. A key already owned by an
                    // earlier point is overwritten, since only points with no matching key reach
                    // this far.
                    m_roundedCoordinateHash[strKey] = m_coordinates.Count - 1;
                }
            }
            return m_coordinates.Count - 1;

        }

        /// <summary>
        /// Class to hold 2D coordinate values.
        /// </summary>
        public class Coordinate2D
        {
            public double m_x;

            public double m_y;

            public Coordinate2D()
            {
                m_x = 0;
                m_y = 0;
            }

            public Coordinate2D(double x, double y)
            {
                m_x = x;
                m_y = y;
            }

            /// <summary>
            /// Accessor to get and set X value.
            /// </summary>
            public double X
            {
                set { m_x = value; }
                get { return m_x; }
            }

            /// <summary>
            /// Accessor to get and set Y value.
            /// </summary>
            public double Y
            {
                set { m_y = value; }
                get { return m_y; }
            }
        }
    }
}
