/*
 * Describes one triangle of an imported geometry by indices: Position, Normal and Texture each
 * hold one index per corner in x, y and z. Their setters also regroup the same numbers by corner
 * into X, Y and Z, so X holds the position, normal and texture index of the first corner. Corner
 * coordinates and a normal vector, stored separately, let IsNeighbour test whether two triangles
 * are adjacent.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
namespace Welnevan.ImportExport.Import
{
    public class TriangleIndex
    {
        private Vect3 mPosition;
        private Vect3 mNormal;
        private Vect3 mTexture;

        /// <summary>
        /// Per-corner regrouping of the three index vectors. Only the Position, Normal and Texture
        /// setters keep it in step.
        /// </summary>
        private Vect3 mX;
        private Vect3 mY;
        private Vect3 mZ;

        /// <summary>
        /// Actual corner positions and a normal, set independently of the index vectors. Only
        /// IsNeighbour and ContainsPosition read them.
        /// </summary>
        private Vect3F mPosCoordsX;
        private Vect3F mPosCoordsY;
        private Vect3F mPosCoordsZ;
        private Vect3 mNormalCoords;

        #region Properties

        public Vect3F PositionCoordsX { get { return mPosCoordsX; } set { mPosCoordsX = value; } }
        public Vect3F PositionCoordsY { get { return mPosCoordsY; } set { mPosCoordsY = value; } }
        public Vect3F PositionCoordsZ { get { return mPosCoordsZ; } set { mPosCoordsZ = value; } }

        public Vect3 NormalCoords { get { return mNormalCoords; } set { mNormalCoords = value; } }

        public Vect3 Position
        {
            get { return mPosition; }
            set
            {
                // For example, setting Position to (4, 7, 9) gives X.x = 4, Y.x = 7 and Z.x = 9.
                mPosition = value;
                mX.x = mPosition.x;
                mY.x = mPosition.y;
                mZ.x = mPosition.z;
            }
        }

        public Vect3 Normal
        {
            get { return mNormal; }
            set
            {
                mNormal = value;
                mX.y = mNormal.x;
                mY.y = mNormal.y;
                mZ.y = mNormal.z;
            }
        }

        public Vect3 Texture
        {
            get { return mTexture; }
            set
            {
                mTexture = value;
                mX.z = mTexture.x;
                mY.z = mTexture.y;
                mZ.z = mTexture.z;
            }
        }

        public Vect3 X
        {
            get { return mX; }
        }
        public Vect3 Y
        {
            get { return mY; }
        }
        public Vect3 Z
        {
            get { return mZ; }
        }

        #endregion

        public TriangleIndex()
        {
        }

        #region Helper

        /// <summary>
        /// Two triangles count as neighbours when their NormalCoords match within
        /// ApproximateComparer tolerance. At least two corners of the other triangle must also
        /// approximately match corners of this one, meaning they share an edge.
        /// </summary>
        internal bool IsNeighbour(TriangleIndex pIndex)
        {
            if (ApproximateComparer.Default.Equals(ref mNormalCoords, ref pIndex.mNormalCoords))
            {
                if ((ContainsPosition(pIndex.PositionCoordsX) && ContainsPosition(pIndex.PositionCoordsY)) ||
                    (ContainsPosition(pIndex.PositionCoordsX) && ContainsPosition(pIndex.PositionCoordsZ)) ||
                    (ContainsPosition(pIndex.PositionCoordsY) && ContainsPosition(pIndex.PositionCoordsZ)))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        private bool ContainsPosition(Vect3F pCoord)
        {
            // Widens the single-precision coordinates to Vect3 so the default approximate comparer
            // can compare them.
            if (ApproximateComparer.Default.Equals((Vect3)mPosCoordsX, (Vect3)pCoord) ||
                ApproximateComparer.Default.Equals((Vect3)mPosCoordsY, (Vect3)pCoord) ||
                ApproximateComparer.Default.Equals((Vect3)mPosCoordsZ, (Vect3)pCoord))
                return true;

            return false;
        }
        public override string ToString()
        {
            return string.Format("{0} {1} {2}", mPosition.x, mPosition.y, mPosition.z);
        }

        #endregion
    }
}
