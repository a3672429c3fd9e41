using System;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math
{
    /// <summary>
    /// A working layer for the visual environment.
    /// 
    /// Has quadratic large and small grid.
    /// </summary>
    public class WorkPlane
    {
        #region Statics

        #region Public statics

        /// <summary>
        /// Large step lenth used by a work plane.
        /// </summary>
        public static double LargeStep = 1000;

        /// <summary>
        /// Small step lenth used by a work plane.
        /// </summary>
        public static double SmallStep = 250;

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Every change to the axes or origin must go through Set or Origin, so the cached matrices
        /// stay in step with these fields.
        /// </summary>
        protected Guid mId;
        protected Vect3 mAxisX;
        protected Vect3 mAxisY;
        protected Vect3 mNormal;
        protected Vect3 mOrigin;

        /// <summary>
        /// Cached local-to-world matrix and its inverse, rebuilt together by UpdateTransform.
        /// </summary>
        protected Matrix4x4 mTransform;
        protected Matrix4x4 mInvTransform;

        protected AABB2 mBounds;

        #endregion

        #region Events

        /// <summary>
        /// Fired whenever any of the following changes:
        /// - Bounds
        /// - Origin
        /// </summary>
        public event Action<WorkPlane> Changed;

        #endregion

        #region Properties, Indexers

        /// <summary> Unique instance identifier for serialization, etc. </summary>
        public Guid Id { get { return mId; } }

        /// <summary>
        /// Local X axis of the plane.
        /// </summary>
        public Vect3 AxisX { get { return mAxisX; } }

        /// <summary>
        /// Local Y axis of the plane.
        /// </summary>
        public Vect3 AxisY { get { return mAxisY; } }

        /// <summary>
        /// Local Z axis of the plane,
        /// </summary>
        public Vect3 Normal { get { return mNormal; } }

        /// <summary>
        /// Setting the origin rebuilds both matrices and fires Changed once, through
        /// UpdateTransform.
        /// </summary>
        public Vect3 Origin
        {
            get { return mOrigin; }
            set
            {
                mOrigin = value;
                UpdateTransform();
            }
        }

        /// <summary>
        /// Transforms from the plane's local coordinates to world coordinates.
        /// </summary>
        public Matrix4x4 Transform { get { return mTransform; } }

        /// <summary>
        /// You call the Inverse Transform to get from world coordinates to the plane's local coordinates.
        /// </summary>
        public Matrix4x4 InverseTransform { get { return mInvTransform; } }

        /// <summary>
        /// Plane of the working plane
        /// </summary>
        public Plane3 Plane { get { return new Plane3( Origin, Normal ); } }

        /// <summary>
        /// default size of the plane
        /// </summary>
        public static double DefaultSize { get { return LargeStep * 9f; } }

        /// <summary>
        /// minimum size of the plane
        /// </summary>
        public static double MinimumSize { get { return LargeStep * 4f; } }

        /// <summary>
        /// boundaries in 2D (uses Origin, and Normal)
        /// </summary>
        public AABB2 Bounds
        {
            // Bounds are plane-local 2D, so the matrices do not depend on them and are not
            // rebuilt. Changed fires even when the same value is set again.
            set { mBounds = value; Changed?.Invoke( this ); }
            get { return mBounds; }
        }

        public AABB3 BoundingBox
        {
            get
            {
                // World-space box of the four bounds corners lifted to z=0 in plane space.
                return new AABB3( new Vect3[]
                {
                    mTransform.HomogeneTransform(new Vect3(mBounds.Min, 0)),
                    mTransform.HomogeneTransform(new Vect3(mBounds.Max.x, mBounds.Min.y, 0)),
                    mTransform.HomogeneTransform(new Vect3(mBounds.Max, 0)),
                    mTransform.HomogeneTransform(new Vect3(mBounds.Min.x, mBounds.Max.y, 0)),
                } );
            }
        }

        /// <summary>
        /// Center of bounds on the plane.
        /// </summary>
        public Vect3 Center { get { return mTransform.HomogeneTransform( new Vect3( mBounds.Center, 0 ) ); } }

        #endregion

        #region Ctor-s and Dtor-s

        /// <summary>
        /// Fields stay at their defaults, including an empty Id, until a subclass calls Set.
        /// </summary>
        protected WorkPlane() { }

        /// <summary>
        /// The normal is Cross(X, Y). Example: X=UnitX, Y=UnitY gives a normal of
        /// UnitZ.
        /// </summary>
        public WorkPlane( Vect3 pAxisX, Vect3 pAxisY, Vect3 pOrigin, AABB2 pBounds )
            : this( pAxisX, pAxisY, Vect3.Cross( pAxisX, pAxisY ), pOrigin, pBounds )
        { }

        public WorkPlane( Plane3 plane, AABB2 pBounds )
        {
            // Axes come from rotating UnitX and UnitY with the same quaternion built from UnitZ
            // and the plane normal. The origin is the plane point NearestPointToOrigo.
            mId = Guid.NewGuid(); mBounds = pBounds;
            // take axes
            Quat q = new Quat( Vect3.UnitZ, plane.Normal );
            Set( q.Rotate( Vect3.UnitX ), q.Rotate( Vect3.UnitY ), plane.Normal, plane.NearestPointToOrigo );
        }

        public WorkPlane( Vect3 pAxisX, Vect3 pAxisY, Vect3 pNormal, Vect3 pOrigin, AABB2 pBounds )
        {
            mId = Guid.NewGuid(); mBounds = pBounds;
            Set( pAxisX, pAxisY, pNormal, pOrigin );
        }

        /// <summary>
        /// Only the normal is normalized. The axes are stored as given, so any scale or skew in
        /// them goes into Transform.
        /// </summary>
        public void Set( Vect3 pAxisX, Vect3 pAxisY, Vect3 pNormal, Vect3 pOrigin )
        {
            mAxisX = pAxisX;
            mAxisY = pAxisY;
            mNormal = pNormal.Normalized;
            mOrigin = pOrigin;
            UpdateTransform();
        }

        #endregion

        #region Copy-s

        /// <summary>
        /// Copy
        /// </summary>
        /// <returns>Copy.</returns>
        public virtual WorkPlane Copy() { return new WorkPlane( mAxisX, mAxisY, mNormal, mOrigin, mBounds ); }

        #endregion

        /// <summary>
        /// The inverse must be computed after the new transform, and Changed must fire last so
        /// handlers see matching matrices.
        /// </summary>
        protected void UpdateTransform()
        {
            mTransform = Matrix4x4.CreateTransform( mAxisX, mAxisY, mNormal, mOrigin );
            mInvTransform = Matrix4x4.Invert( mTransform );

            Changed?.Invoke( this );
        }

        #region Intersection

        /// <summary>
        /// Works in plane space, where the plane is z=0. On a miss, or any result other than a
        /// single point, the method returns false and pIntersection stays NaN. Bounds are not
        /// checked, so hits outside them return true.
        /// </summary>
        public bool Intersect( Ray3 pRay, out Vect3 pIntersection )
        {
            pIntersection = Vect3.NaN;
            // The start point gets the full inverse. The direction skips translation because
            // directions must not be shifted.
            Ray3 localRay = new Ray3( mInvTransform.HomogeneTransform( pRay.Start ), mInvTransform.AffineTransformWithoutTranslation( pRay.Direction ) );
            Plane3 xyPlane = new Plane3( Vect3.Zero, Vect3.UnitZ );
            Intersection i = IntersectionUtil.Intersect( localRay, xyPlane );
            if( i.IntersectionType == IntersectionType.Point )
            {
                pIntersection = mTransform.HomogeneTransform( i.GetVect3() );
                return true;
            }
            return false;
        }

        #endregion

        #region Aditional Functionality

        /// <summary>
        /// Gets whether the bounds of this viewport should come to subdivided state.
        /// This method takes the average distance of the bounds' corners from the eye location
        /// and compares it with the average size of the bounds.
        /// </summary>
        /// <param name="eyeLocation">Location of the eye in world coordinates.</param>
        /// <returns>True if the average corner distance is smaller than the average bounds size.</returns>
        public bool IsSubdivided( Vect3 eyeLocation )
        {
            // Averages the distances from the eye to the four world-space bounds corners. Example:
            // corners at 600, 600, 1000 and 1000 give 800.
            double subdLevel = new[] {
                Transform.HomogeneTransform(new Vect3(Bounds.Min, 0)),
                Transform.HomogeneTransform(new Vect3(Bounds.Max.x, Bounds.Min.y, 0)),
                Transform.HomogeneTransform(new Vect3(Bounds.Max, 0)),
                Transform.HomogeneTransform(new Vect3(Bounds.Min.x, Bounds.Max.y, 0))
            }.Aggregate( 0d, ( current, corner ) => current + Vect3.Distance( ref corner, ref eyeLocation ) ) * .25;
            // The grid subdivides once the eye is closer on average than the bounds' average size.
            return subdLevel < Bounds.AverageSize;
        }

        #endregion

        #region Comparable interface

        /// <summary>
        /// The object casts keep the null checks from recursing into this operator. Two nulls are
        /// equal, and null never equals a plane.
        /// </summary>
        public static bool operator ==( WorkPlane wp1, WorkPlane wp2 )
        {
            if( (object) wp1 == null )
                return (object) wp2 == null;
            if( (object) wp2 == null )
                return false;
            // Compares geometry with tolerance and ignores Id, so two separately created planes
            // can be equal.
            return wp1.AxisX.ApproximateEquals( wp2.AxisX )
                && wp1.AxisY.ApproximateEquals( wp2.AxisY )
                && wp1.Normal.ApproximateEquals( wp2.Normal )
                && wp1.Origin.ApproximateEquals( wp2.Origin )
                && wp1.Bounds.ApproximateEquals( wp2.Bounds );
        }
        public static bool operator !=( WorkPlane wp1, WorkPlane wp2 ) { return !( wp1 == wp2 ); }

        #endregion
    }
}
