/*
 * Keeps a closed contour as an ordered list of sides, each with a length, an absolute direction
 * angle and an optional lock, and recomputes side start points by walking the sides end to end.
 * Resizing one side through RebuildContour first picks the sides that will absorb the change. That
 * is a parallel free side if one exists, otherwise the nearest usable side before and after it. It
 * then solves for their new lengths so the contour still closes, rejecting any result outside
 * 300..10000 or one that changes the sign of any coordinate of a side. GetMin and GetMax bisect
 * over that same solver to find the allowed range. Sides must be added with AddSide before
 * Deserialize, which only fills lengths into existing sides.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Welnevan.Math;
using Welnevan.Utils;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ParametricBlocks
{
    public class ParametricBlock2DContourCalculator
    {
        /// <summary>
        /// One side of the contour: angle is absolute, being the previous side's angle plus
        /// deviation, and begin is filled by CalculateBeginPoints. Because a side is a struct held
        /// in a List, it must be copied out, changed and written back, as the setters below do.
        /// </summary>
        private struct ParametricBlockSide
        {
            public bool locked;
            public double length;
            public readonly double angle;
            public readonly double deviation;

            public Vect2 begin;
            public readonly ObjectParameter parameter;

            public ParametricBlockSide( ObjectParameter pParameter, double pLength, double pDeviation, 
                                                double pAngle, bool pLocked )
            {
                locked = pLocked;
                length = pLength;
                deviation = pDeviation;
                angle = pAngle;
                parameter = pParameter;
                begin = new Vect2( 0.0, 0.0 );
            }

            /// <summary>
            /// Copies every field except begin, which starts at (0, 0) again.
            /// </summary>
            public ParametricBlockSide( ParametricBlockSide pFrom )
            {
                locked = pFrom.locked;
                length = pFrom.length;
                deviation = pFrom.deviation;
                angle = pFrom.angle;
                parameter = pFrom.parameter;
                begin = new Vect2( 0.0, 0.0 );
            }
        }

        /// <summary>
        /// Result of choosing sides for a resize. resized is the changed side's index, and left and
        /// right are the sides that absorb the change, with their proposed new lengths. In the
        /// paralell case only left is used and right is -1. error marks that no usable group or no
        /// valid solution exists.
        /// </summary>
        private struct StretchingGroup
        {
            public int resized;
            public int left;
            public int right;
            public double left_length;
            public double right_length;
            public bool paralell;
            public bool error;
        }

        #region Members
        private readonly List<ParametricBlockSide> mSides;
        #endregion

        #region Construction/destruction
        public ParametricBlock2DContourCalculator()
        {
            mSides = new List<ParametricBlockSide>();
        }

        /// <summary>
        /// The side constructor resets begin, so begin is copied separately to keep the points
        /// already computed.
        /// </summary>
        public ParametricBlock2DContourCalculator( ParametricBlock2DContourCalculator pOld )
        {
            mSides = new List<ParametricBlockSide>();
            for( int i = 0; i < pOld.mSides.Count; i++ )
            {
                ParametricBlockSide newSide = new ParametricBlockSide( pOld.mSides[i].parameter, pOld.mSides[i].length,
                                                                    pOld.mSides[i].deviation, pOld.mSides[i].angle,
                                                                    pOld.mSides[i].locked );
                newSide.begin = new Vect2( pOld.mSides[i].begin.x, pOld.mSides[i].begin.y );
                mSides.Add( newSide );
            }
        }
        #endregion

        #region API
        public void DropSides() { mSides.Clear(); }

        /// <summary>
        /// The first side's angle is its own deviation, and each later angle adds its deviation to
        /// the previous one. Deviations are therefore turns between consecutive sides, in radians,
        /// since the angles go straight into Math.Cos and Math.Sin.
        /// </summary>
        public void AddSide( ObjectParameter pParameter, double pLength, double pDeviation, bool pLocked )
        {
            double angle = ( mSides.Count > 0 ? mSides[mSides.Count - 1].angle : 0.0 ) + pDeviation;
            mSides.Add( new ParametricBlockSide( pParameter, pLength, pDeviation, angle, pLocked ) );
        }

        public int SideCount { get { return mSides.Count; } }

        /// <summary>
        /// An out-of-range index returns a new default Vect2 instead of throwing.
        /// </summary>
        public Vect2 SideBegining( int pIndex )
        {
            return ( pIndex < 0 || pIndex >= mSides.Count ? new Vect2() : mSides[pIndex].begin );
        }

        public Vect2 SideBegining( ObjectParameter pParameter )
        {
            for( int i = 0; i < mSides.Count; i++ )
            {
                if( mSides[i].parameter == pParameter )
                {
                    return mSides[i].begin;
                }
            }
            return new Vect2();
        }

        public double GetSideLength( ObjectParameter pParameter )
        {
            for( int i = 0; i < mSides.Count; i++ )
            {
                if( mSides[i].parameter == pParameter )
                {
                    return mSides[i].length;
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Every side with this parameter is updated, not just the first, and begin points are not
        /// recalculated here.
        /// </summary>
        public void SetSideLength( ObjectParameter pParameter, double pValue )
        {
            for( int i = 0; i < mSides.Count; i++ )
            {
                if( mSides[i].parameter == pParameter )
                {
                    ParametricBlockSide side = mSides[i];
                    side.length = pValue;
                    mSides[i] = side;
                }
            }
        }

        public ObjectParameter Parameter( int pIdx )
        {
            return mSides[pIdx].parameter;
        }

        public void Lock( ObjectParameter pParameter, bool pLock )
        {
            for( int i = 0; i < mSides.Count; i++ )
            {
                if( mSides[i].parameter == pParameter )
                {
                    ParametricBlockSide side = mSides[i];
                    side.locked = pLock;
                    mSides[i] = side;
                }
            }
        }

        public bool IsLocked( int pIdx )
        {
            return mSides[pIdx].locked;
        }

        public bool IsLocked( ObjectParameter pParameter )
        {
            for( int i = 0; i < mSides.Count; i++ )
            {
                if( mSides[i].parameter == pParameter )
                {
                    return mSides[i].locked;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the length boxed as an object, or null when no side carries the parameter.
        /// </summary>
        internal object GetParameter( ObjectParameter pParameter )
        {
            for( int i = 0; i < mSides.Count; i++ )
            {
                if( mSides[i].parameter == pParameter )
                {
                    return mSides[i].length;
                }
            }
            return null;
        }

        /// <summary>
        /// Dictionary.Add throws if two sides carry the same parameter, for example two None sides.
        /// </summary>
        internal Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> pars = new Dictionary<ObjectParameter, object>();
            for( int i = 0; i < mSides.Count; i++ )
            {
                pars.Add( mSides[i].parameter, mSides[i].length );
            }
            return pars;
        }

        /// <summary>
        /// Moves vect by pOffset perpendicular to side pIdx, at its angle minus 90 degrees, which
        /// is to the right of the side's direction. For a side at angle 0 and an offset of 50, (x,
        /// y) becomes about (x, y - 50).
        /// </summary>
        internal Vect2 GetOffsetedPoint( Vect2 vect, int pIdx, double pOffset )
        {
            return new Vect2( vect.x + pOffset * System.Math.Cos( mSides[pIdx].angle - ( System.Math.PI / 2.0 ) ),
                       vect.y + pOffset * System.Math.Sin( mSides[pIdx].angle - ( System.Math.PI / 2.0 ) ) );
        }

        internal Vect2 GetDimensionBegin( int pIdx, double pOffset )
        {
            return GetOffsetedPoint( mSides[pIdx].begin, pIdx, pOffset );
        }

        /// <summary>
        /// The end is the next side's begin, wrapping from the last side to side 0. A next side
        /// whose parameter is None is skipped once, so the dimension spans it too, while the offset
        /// still uses side pIdx's direction.
        /// </summary>
        internal Vect2 GetDimensionEnd( int pIdx, double pOffset )
        {
            int nextIdx = ( pIdx == mSides.Count - 1 ? 0 : pIdx + 1 );
            if( mSides[nextIdx].parameter == ObjectParameter.None )
            {
                ++nextIdx;
                if( nextIdx == mSides.Count ) nextIdx = 0;
            }
            return GetOffsetedPoint( mSides[nextIdx].begin, pIdx, pOffset );
        }

        /// <summary>
        /// Walks backward from pFrom, wrapping below 0 to the last index, and returns the first
        /// side whose parameter is not None and which is unlocked when pUseLock is set. It returns
        /// -1 on reaching pModified or after Count - 2 checks, so with 6 sides at most 4 candidates
        /// are tried.
        /// </summary>
        public int SearchLeft( int pModified, int pFrom, bool pUseLock )
        {
            int i = mSides.Count - 2;
            for( ; i > 0; --i )
            {
                if( pFrom < 0 )
                {
                    pFrom = mSides.Count - 1;
                }
                if( pFrom == pModified ) return -1;
                if( ( !pUseLock || ( pUseLock && !mSides[pFrom].locked ) ) && mSides[pFrom].parameter != ObjectParameter.None ) break;
                --pFrom;
            }
            return ( i == 0 ? -1 : pFrom );
        }

        /// <summary>
        /// Mirror of SearchLeft that walks forward and wraps past the last index to 0, with the
        /// same limit and the same -1 results.
        /// </summary>
        public int SearchRight( int pModified, int pFrom, bool pUseLock )
        {
            int i = mSides.Count - 2;
            for( ; i > 0; --i )
            {
                if( pFrom == mSides.Count )
                {
                    pFrom = 0;
                }
                if( pFrom == pModified ) return -1;
                if( ( !pUseLock || ( pUseLock && !mSides[pFrom].locked ) ) && mSides[pFrom].parameter != ObjectParameter.None ) break;
                ++pFrom;
            }
            return ( i == 0 ? -1 : pFrom );
        }

        /// <summary>
        /// Returns false without changing anything when no group is found, when the new length
        /// nearly equals the current one, or when the solver rejects it. On success it writes the
        /// resized, left and (unless parallel) right lengths, then recalculates every begin point.
        /// </summary>
        public bool RebuildContour( ObjectParameter pParameter, double pNewLength, bool pUseLock )
        {
            StretchingGroup stretch = GetStretchingGroup( pParameter, pUseLock );
            if( stretch.error ) return false;
            if( ApproximateComparer.Default.Equals( mSides[stretch.resized].length, pNewLength ) ) return false;
            stretch = CalculateContour( stretch, pNewLength );
            if( !stretch.error )
            {
                ParametricBlockSide side = mSides[stretch.resized];
                side.length = pNewLength;
                mSides[stretch.resized] = side;

                side = mSides[stretch.left];
                side.length = stretch.left_length;
                mSides[stretch.left] = side;

                if( !stretch.paralell )
                {
                    side = mSides[stretch.right];
                    side.length = stretch.right_length;
                    mSides[stretch.right] = side;
                }
                CalculateBeginPoints();
            }
            return !stretch.error;
        }

        /// <summary>
        /// Works on a copy of the group and clears error only when valid new lengths are found. The
        /// side list itself is never written here, which lets GetMin and GetMax probe lengths
        /// freely.
        /// </summary>
        private StretchingGroup CalculateContour( StretchingGroup pStretc, double pNewLength )
        {
            pStretc.error = true;
            if( pStretc.paralell )
            {
                // A parallel side pointing the opposite way takes the same change. For example,
                // resizing 1000 to 1200 grows a 2000 side to 2200. One pointing the same way
                // takes the opposite change.
                pStretc.left_length = mSides[pStretc.left].length - ( pNewLength - mSides[pStretc.resized].length ) *
                                      System.Math.Cos( mSides[pStretc.left].angle - mSides[pStretc.resized].angle );
                // The parallel side's new length must stay within mMin..mMax, that is 300..10000.
                if( pStretc.left_length < mMin || pStretc.left_length > mMax )
                {
                    return pStretc;
                }
            }
            else
            {
                double r_teta = mSides[pStretc.resized].angle;
                double z_teta = mSides[pStretc.right].angle;
                double x_teta = mSides[pStretc.left].angle;
                // A sine near zero would make the cotangents below infinite. Shifting all three
                // angles by the same mSmall turns the whole frame without changing their relative
                // directions, so the lengths computed below do not depend on the shift.
                if( !( !ApproximateComparer.Default.IsZero( System.Math.Sin( z_teta ) ) && !ApproximateComparer.Default.IsZero( System.Math.Cos( z_teta ) ) &&
                        !ApproximateComparer.Default.IsZero( System.Math.Sin( x_teta ) ) && !ApproximateComparer.Default.IsZero( System.Math.Cos( x_teta ) ) ) )
                {
                    r_teta += mSmall;
                    z_teta += mSmall;
                    x_teta += mSmall;
                }
                // (de_x, de_y) is the change of the resized side's vector.
                double de_x = ( pNewLength - mSides[pStretc.resized].length ) * System.Math.Cos( r_teta );
                double de_y = ( pNewLength - mSides[pStretc.resized].length ) * System.Math.Sin( r_teta );

                double z_x = mSides[pStretc.right].length * System.Math.Cos( z_teta );
                double z_y = mSides[pStretc.right].length * System.Math.Sin( z_teta );
                double x_x, x_y;
                x_x = mSides[pStretc.left].length * System.Math.Cos( x_teta );
                x_y = mSides[pStretc.left].length * System.Math.Sin( x_teta );

                // Each absorbing side changes only along its own direction, so a y change d brings
                // an x change of d times the cotangent of its angle. The two y changes solve det_z
                // + det_x = -de_y and det_z·z_cot + det_x·x_cot = -de_x. Together they cancel the
                // resized side's change, so the contour stays closed.
                double z_cot = 1.0 / System.Math.Tan( z_teta );
                double x_cot = 1.0 / System.Math.Tan( x_teta );
                double det = z_cot - x_cot;
                // Equal cotangents mean left and right are parallel, and the system then has no
                // single solution.
                if( ApproximateComparer.Default.IsZero( det ) ) return pStretc;

                double det_z = ( de_y * x_cot - de_x ) / det;
                double det_x = -de_y - det_z;

                double new_z_x = det_z * z_cot;
                double new_x_x = det_x * x_cot;

                // Records the sign of each coordinate before the change, using 0 when near zero,
                // and subtracts the new signs after the update. Any nonzero difference means a
                // coordinate changed sign, reached zero or left it. For example, z_x going from
                // 500 to -100 gives 1 - (-1) = 2, and the result is rejected.
                double r_sign_x = ( ApproximateComparer.Default.IsZero( z_x ) ? 0 : System.Math.Sign( z_x ) );
                double n_sign_x = ( ApproximateComparer.Default.IsZero( z_y ) ? 0 : System.Math.Sign( z_y ) );
                double r_sign_y = ( ApproximateComparer.Default.IsZero( x_x ) ? 0 : System.Math.Sign( x_x ) );
                double n_sign_y = ( ApproximateComparer.Default.IsZero( x_y ) ? 0 : System.Math.Sign( x_y ) );
                z_x += new_z_x;
                z_y += det_z;
                x_x += new_x_x;
                x_y += det_x;
                r_sign_x -= ( ApproximateComparer.Default.IsZero( z_x ) ? 0 : System.Math.Sign( z_x ) );
                n_sign_x -= ( ApproximateComparer.Default.IsZero( z_y ) ? 0 : System.Math.Sign( z_y ) );
                r_sign_y -= ( ApproximateComparer.Default.IsZero( x_x ) ? 0 : System.Math.Sign( x_x ) );
                n_sign_y -= ( ApproximateComparer.Default.IsZero( x_y ) ? 0 : System.Math.Sign( x_y ) );
                if( !( ApproximateComparer.Default.IsZero( r_sign_x ) &&
                       ApproximateComparer.Default.IsZero( n_sign_x ) &&
                       ApproximateComparer.Default.IsZero( r_sign_y ) &&
                       ApproximateComparer.Default.IsZero( n_sign_y ) ) ) return pStretc;

                // Both new lengths must lie in mMin..mMax.
                double z_length = System.Math.Sqrt( z_x * z_x + z_y * z_y );
                double x_length = System.Math.Sqrt( x_x * x_x + x_y * x_y );

                if( z_length < mMin || x_length < mMin ||
                     z_length > mMax || x_length > mMax )
                {
                    return pStretc;
                }
                pStretc.left_length = x_length;
                pStretc.right_length = z_length;
            }
            pStretc.error = false;
            return pStretc;
        }

        /// <summary>
        /// Takes the first side carrying pParameter as the resized one. It prefers a parallel side
        /// that has a parameter and is unlocked when pUseLock is set, taking the lowest such index
        /// as the only partner. Otherwise it takes the nearest usable side before and after the
        /// resized one, wrapping around the contour.
        /// </summary>
        private StretchingGroup GetStretchingGroup( ObjectParameter pParameter, bool pUseLock )
        {
            StretchingGroup stretc = new StretchingGroup();
            stretc.resized = -1;
            stretc.error = true;
            int i = 0;
            for( ; i < mSides.Count; i++ )
            {
                if( mSides[i].parameter == pParameter )
                {
                    stretc.resized = i;
                    break;
                }
            }
            if( stretc.resized < 0 )
            {
                return stretc;
            }

            for( i = 0; i < mSides.Count; i++ )
            {
                if( i != stretc.resized &&
                     ( !pUseLock || ( pUseLock && !mSides[i].locked ) ) && IsParalell( i, stretc.resized ) &&
                     mSides[i].parameter != ObjectParameter.None )
                {
                    stretc.left = i;
                    stretc.right = -1;
                    stretc.paralell = true;
                    stretc.error = false;
                    return stretc;
                }
            }

            // resized - 1 may be -1, which SearchLeft wraps to the last side.
            stretc.left = SearchLeft( stretc.resized, stretc.resized - 1, pUseLock );
            if( stretc.left < 0 )
            {
                return stretc;
            }
            stretc.right = SearchRight( stretc.resized, stretc.resized + 1, pUseLock );
            if( stretc.right < 0 || stretc.left == stretc.right )
            {
                return stretc;
            }
            // Two parallel partners leave the solver without a single solution, so one or both are
            // replaced by the next usable side further out. If their lengths differ by less than
            // 1.0, both are replaced where possible. Otherwise the longer one is replaced, or the
            // other one if nothing lies further out on the longer one's side. A pair still
            // parallel after this fails CalculateContour's det check.
            if( IsParalell( stretc.left, stretc.right ) )
            {
                int left = SearchLeft( stretc.resized, stretc.left - 1, pUseLock );
                int right = SearchRight( stretc.resized, stretc.right + 1, pUseLock );
                if( left < 0 && right < 0 )
                {
                    return stretc;
                }

                if( System.Math.Abs( mSides[stretc.left].length - mSides[stretc.right].length ) < 1.0 )
                {
                    if( left >= 0 ) stretc.left = left;
                    if( right >= 0 ) stretc.right = right;
                }
                else
                {
                    if( mSides[stretc.left].length > mSides[stretc.right].length )
                    {
                        if( left >= 0 ) stretc.left = left;
                        else stretc.right = right;
                    }
                    else
                    {
                        if( right >= 0 ) stretc.right = right;
                        else stretc.left = left;
                    }
                }
            }
            // After replacement both searches can land on the same side.
            if( stretc.left == stretc.right )
            {
                return stretc;
            }
            stretc.paralell = false;
            stretc.error = false;
            return stretc;
        }

        /// <summary>
        /// A sine of the angle difference near zero covers sides pointing the same way and the
        /// opposite way.
        /// </summary>
        private bool IsParalell( int pIdx1, int pIdx2 )
        {
            return ApproximateComparer.Default.IsZero( System.Math.Sin( mSides[pIdx1].angle - mSides[pIdx2].angle ) );
        }

        /// <summary>
        /// Side 0 keeps its begin, which is (0, 0) for sides made by AddSide or Deserialize. Each
        /// later begin is the previous begin plus the previous length along the previous angle.
        /// Needs at least one side, since mSides[0] is read unconditionally.
        /// </summary>
        public void CalculateBeginPoints()
        {
            ParametricBlockSide prev = mSides[0];
            // A side 0 without a parameter gets half the last side's length before the walk, so a
            // last side of 2400 makes it 1200.
            if( mSides[0].parameter == ObjectParameter.None )
            {
                prev = mSides[0];
                prev.length = mSides[mSides.Count - 1].length / 2.0;
                mSides[0] = prev;
            }

            for( int i = 1; i < mSides.Count; i++ )
            {
                ParametricBlockSide pOld = prev;
                prev = mSides[i];
                prev.begin = new Vect2(
                    pOld.begin.x + pOld.length * System.Math.Cos( pOld.angle ),
                    pOld.begin.y + pOld.length * System.Math.Sin( pOld.angle ) );
                mSides[i] = prev;
            }
        }

        /// <summary>
        /// Bisects between mMin and the current length, with locks applied, treating lengths the
        /// solver rejects as too small, and stops once the bracket is at most mEps (10) wide. For a
        /// current length of 1000 the bracket of 700 needs 7 halvings, ending at about 5.5. A
        /// missing group returns mMin.
        /// </summary>
        public double GetMin( ObjectParameter pParameter )
        {
            StretchingGroup stretc = GetStretchingGroup( pParameter, true );
            if( !stretc.error )
            {
                double min = mMin;
                double max = mSides[stretc.resized].length;

                while( System.Math.Abs( min - max ) > mEps )
                {
                    double average = ( min + max ) / 2.0;
                    if( CalculateContour( stretc, average ).error ) min = average;
                    else max = average;
                }

                // max is always the current length or a length the solver accepted; mEps is added
                // to it before flooring to hundredths.
                return System.Math.Floor( ( max + mEps ) * 100.0 ) / 100.0;
            }
            else return mMin;
        }

        /// <summary>
        /// Bisects upward from the current length, treating rejected lengths as too large, until
        /// the bracket is at most mEps wide. min is always the current length or an accepted
        /// length, and it is floored to hundredths. A missing group returns mMax.
        /// </summary>
        public double GetMax( ObjectParameter pParameter )
        {
            StretchingGroup stretc = GetStretchingGroup( pParameter, true );
            if( !stretc.error )
            {
                double min = mSides[stretc.resized].length;
                double max = mMax + 10.0;  // for check reasons
                while( System.Math.Abs( min - max ) > mEps )
                {
                    double average = ( min + max ) / 2.0;
                    if( CalculateContour( stretc, average ).error ) max = average;
                    else min = average;
                }
                return System.Math.Floor( min * 100.0 ) / 100.0;
            }
            else return mMax;
        }

        /// <summary>
        /// Writes one attribute per side, named from its parameter and holding only the length;
        /// angles, locks and begin points are not stored.
        /// </summary>
        public void Serialize( XmlDocument pDocument, XmlNode pNode )
        {
            string name;
            for( int i = 0; i < mSides.Count; i++ )
            {
                name = ParametricObject.ObjectParameterToName( mSides[i].parameter );
                XmlHelper.AddAttribute( pNode, name, mSides[i].length );
            }
        }

        /// <summary>
        /// Reads only lengths, matched by parameter name onto the sides already present, keeps the
        /// other fields and then recomputes the begin points.
        /// </summary>
        public void Deserialize( XmlNode pNode )
        {
            string name;
            double value;
            for( int i = 0; i < mSides.Count; i++ )
            {
                name = ParametricObject.ObjectParameterToName( mSides[i].parameter );
                value = XmlHelper.GetDoubleAttribute( pNode, name );
                mSides[i] = new ParametricBlockSide( mSides[i].parameter, value, mSides[i].deviation, mSides[i].angle, mSides[i].locked );
            }
            CalculateBeginPoints();
        }
        #endregion

        #region Constants
        /// <summary>
        /// mMin and mMax bound every adjusted side length, mSmall is the angle shift in radians
        /// used by the solver, and mEps is the bisection tolerance of GetMin and GetMax.
        /// </summary>
        private const double mMin = 300.0;
        private const double mMax = 10000.0;
        private const double mSmall = 200.0;
        private const double mEps = 10.0;
        private const double mEps2 = 1.0;
        #endregion // Constants
    }
}
