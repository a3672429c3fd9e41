/*
 * Defines the value returned by the geometry intersection routines: a kind tag (IntersectionType),
 * the resulting shape stored as a plain object, and extra flag bits (IntersectionInfo). The static
 * factory members pair each kind with its payload. Tangent and PointOnCommonLine still report the
 * Point kind but set a flag, so callers test the kind with == and the flag with Has. Callers read
 * the payload with the Get... casts when they know its type from the kind, or with the Try...
 * methods when they don't.
 */
using System;

using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    public struct Intersection
    {
        public readonly IntersectionType IntersectionType;
        /// <summary>
        /// Holds the payload boxed as object, so its real type depends on which factory built the
        /// value; None stores null.
        /// </summary>
        public readonly object IntersectionData;
        /// <summary>
        /// Flag set that refines the kind; the two-argument constructor leaves it at
        /// IntersectionInfo.Nothing.
        /// </summary>
        public readonly IntersectionInfo Info;

        public Intersection( IntersectionType pType, object pData )
        {
            IntersectionType = pType;
            IntersectionData = pData;
            Info = IntersectionInfo.Nothing;
        }

        public Intersection( IntersectionType pType, object pData, IntersectionInfo pInfo )
        {
            IntersectionType = pType;
            IntersectionData = pData;
            Info = pInfo;
        }

        public override string ToString()
        {
            return string.Format( "[Intersection type: {0} data: {1} info: {2}]",
                IntersectionType, IntersectionData, Info );
        }

        /// <summary>
        /// True only when every bit set in pRefInfo is also set in Info, so passing several flags
        /// together requires all of them.
        /// </summary>
        public bool Has( IntersectionInfo pRefInfo )
        {
            return ( Info & pRefInfo ) == pRefInfo;
        }

        public bool IsPointOnCommonLine()
        {
            return IntersectionType == IntersectionType.Point
                && Has( IntersectionInfo.CommonLine );
        }

        /// <summary>
        /// Compares only the kind and ignores data and flags, so a Tangent result still equals
        /// IntersectionType.Point.
        /// </summary>
        public static bool operator ==( Intersection isec, IntersectionType type )
        {
            return isec.IntersectionType == type;
        }

        public static bool operator !=( Intersection isec, IntersectionType type )
        {
            return isec.IntersectionType != type;
        }

        #region Short cuts to get underlying data
        public Vect2 GetVect2()
        {
            // A direct cast of the stored object; it throws InvalidCastException when the payload
            // has another type, so check the kind first or use TryGetVect2.
            return (Vect2) IntersectionData;
        }

        public Vect3 GetVect3()
        {
            return (Vect3) IntersectionData;
        }

        public LineSegment2 GetLineSegment2()
        {
            return (LineSegment2) IntersectionData;
        }

        public LineSegment3 GetLineSegment3()
        {
            return (LineSegment3) IntersectionData;
        }

        public Arc GetArc()
        {
            return (Arc) IntersectionData;
        }

        public bool TryGetVect2( out Vect2 result )
        {
            return TryGetObjHelper( out result );
        }

        public bool TryGetVect3( out Vect3 result )
        {
            return TryGetObjHelper( out result );
        }

        public bool TryGetLineSegment2( out LineSegment2 result )
        {
            return TryGetObjHelper( out result );
        }

        public bool TryGetLineSegment3( out LineSegment3 result )
        {
            return TryGetObjHelper( out result );
        }

        public bool TryGetArc( out Arc result )
        {
            return TryGetObjHelper( out result );
        }

        /// <summary>
        /// The `is T` test fails for a null payload, so for None every Try... method returns false
        /// and yields default(T).
        /// </summary>
        bool TryGetObjHelper<T>( out T obj )
        {
            if ( IntersectionData is T )
            {
                obj = (T) IntersectionData;
                return true;
            }

            obj = default( T );
            return false;
        }        
        #endregion

        #region Factory methods

        /// <summary>
        /// Builds a new value on each read, with a null payload and no flags.
        /// </summary>
        public static Intersection None
        {
            get { return new Intersection( IntersectionType.None, null ); }
        }

        public static Intersection Point( Vect2 pPoint )
        {
            return new Intersection( IntersectionType.Point, pPoint );
        }

        public static Intersection Point( Vect3 pPoint )
        {
            return new Intersection( IntersectionType.Point, pPoint );
        }

        /// <summary>
        /// Reported as a Point with the Tangent flag, so code that only checks for Point treats a
        /// touching contact like a crossing.
        /// </summary>
        public static Intersection Tangent( Vect2 pPoint )
        {
            return new Intersection( IntersectionType.Point, pPoint,
                IntersectionInfo.Tangent );
        }

        public static Intersection Line( Line2 pLine )
        {
            return new Intersection( IntersectionType.Line, pLine );
        }

        public static Intersection Line( Line3 pLine )
        {
            return new Intersection( IntersectionType.Line, pLine );
        }

        public static Intersection LineSegment( LineSegment2 pSegment )
        {
            return new Intersection( IntersectionType.LineSegment, pSegment );
        }

        /// <summary>
        /// A Point flagged CommonLine; IsPointOnCommonLine recognises exactly this combination.
        /// </summary>
        public static Intersection PointOnCommonLine( Vect2 pPoint )
        {
            return new Intersection( IntersectionType.Point, pPoint,
                IntersectionInfo.CommonLine );
        }

        public static Intersection LineSegment( LineSegment3 pSegment )
        {
            return new Intersection( IntersectionType.LineSegment, pSegment );
        }

        public static Intersection Ray( Ray3 pRay )
        {
            return new Intersection( IntersectionType.Ray, pRay );
        }

        public static Intersection Circle( Circle pCircle )
        {
            return new Intersection( IntersectionType.Circle, pCircle );
        }

        public static Intersection Arc( Arc pArc )
        {
            return new Intersection( IntersectionType.Arc, pArc );
        }

        /// <summary>
        /// The only factory limited to this assembly; the plane is stored as the payload under the
        /// Plane kind.
        /// </summary>
        internal static Intersection Plane( Plane3 plane1 )
        {
            return new Intersection( IntersectionType.Plane, plane1 );
        }
        #endregion
    }
}
