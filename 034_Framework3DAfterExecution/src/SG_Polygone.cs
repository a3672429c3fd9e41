/*
 * Holds polygon vertices as SG_Point values, each a double vector with a visibility flag, inside
 * an SG_Polygone tree node. Simplify rewrites the vertex list, removing near-duplicate and nearly
 * collinear vertices, and computeNormal derives a unit normal from the vertices without storing it
 * in Normal. Both treat the list as a closed loop, which may or may not repeat the first vertex at
 * its end.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.AfterExecution
{
    public class SG_Point
    {
        public Vect3 point;
        /// <summary>
        /// Simplify keeps or drops points by position only; this flag is carried along unchanged.
        /// </summary>
        public bool visible;

        public SG_Point(double x, double y, double z, bool vis)
        {
            point = new Vect3(x, y, z);
            visible = vis;
        }
    }
    /// <summary>
    /// This represents a polygon.
    /// </summary>
    public class SG_Polygone : SG_Element
    {
        private List<SG_Point> mSGPoints;
        private Vect3 mNormal;

        public SG_Polygone(IViewContext pViewContext)
            : base(pViewContext)
        {
            mSGPoints = new List<SG_Point>();
            // Zero until assigned; computeNormal does not update it.
            mNormal = Vect3.Zero;
        }

        public Vect3 Point(int i)
        {
            return mSGPoints[i].point;
        }

        public Vect3 Normal
        {
            get { return mNormal; }
            set { mNormal = value; }
        }

        public List<SG_Point> SGPoints
        {
            // Returns the live list; Simplify first removes from it and then swaps in a new list,
            // so a reference taken earlier no longer tracks the polygon afterwards.
            get { return mSGPoints; }
        }

        /// <summary>
        /// Simplifies the Polygon.
        /// </summary>
        public void Simplify()
        {
            List<SG_Point> newSGPPoints = new List<SG_Point>();

            // Walks backwards so RemoveAt does not shift unvisited indices; drops point i when it
            // lies within 1e-4 of point i-1, and never compares the last point with the first.
            for (int i = mSGPoints.Count - 1; i > 0; --i)
            {
                if ((Point(i) - Point(i - 1)).Length < (1e-4))
                    mSGPoints.RemoveAt(i);
            }


            // With two or fewer points left nothing is added, so the polygon ends up empty.
            if (mSGPoints.Count > 2)
            {
                // Keeps interior point i only when the unit edges into and out of it have a cross
                // product longer than 1e-3, that is the sine of the turn exceeds 1e-3. Example:
                // (0,0),(1,0),(2,0) give edges (1,0) and (1,0), cross 0, so (1,0) is dropped.
                for (int i = 1; i < mSGPoints.Count - 1; ++i)
                {
                    Vect3 first = Point(i) - Point(i - 1);
                    Vect3 second = Point(i + 1) - Point(i);
                    first.Normalize();
                    second.Normalize();
                    if (Vect3.Cross(first, second).Length > (1e-3))
                        newSGPPoints.Add(mSGPoints[i]);
                }
                // A last point within 1e-3 of the first marks a repeated closing vertex: the last
                // point is tested with point 1 as its successor, and point 0 is never added, so
                // the duplicate collapses into one vertex.
                if ((Point(mSGPoints.Count - 1) - Point(0)).Length < (1e-3))
                {
                    Vect3 first = Point(mSGPoints.Count - 1) - Point(mSGPoints.Count - 2);
                    Vect3 second = Point(1) - Point(mSGPoints.Count - 1);
                    first.Normalize();
                    second.Normalize();
                    if (Vect3.Cross(first, second).Length > (1e-3))
                        newSGPPoints.Add(mSGPoints[mSGPoints.Count - 1]);
                }
                else
                {
                    // Otherwise the loop wraps to point 0: the last point is tested against point
                    // 0, then point 0 against its neighbours, and point 0 is appended last,
                    // rotating the start. Example: square (0,0),(1,0),(1,1),(0,1) becomes
                    // (1,0),(1,1),(0,1),(0,0).
                    Vect3 first = Point(mSGPoints.Count - 1) - Point(mSGPoints.Count - 2);
                    Vect3 second = Point(0) - Point(mSGPoints.Count - 1);
                    first.Normalize();
                    second.Normalize();
                    if (Vect3.Cross(first, second).Length > (1e-3))
                        newSGPPoints.Add(mSGPoints[mSGPoints.Count - 1]);

                    first = Point(0) - Point(1);
                    second = Point(mSGPoints.Count - 1) - Point(0);
                    first.Normalize();
                    second.Normalize();
                    if (Vect3.Cross(first, second).Length > (1e-3))
                        newSGPPoints.Add(mSGPoints[0]);
                }
            }

            mSGPoints = newSGPPoints;
        }

        /// <summary>
        /// Sums over every vertex the unit cross of its two edge vectors, both pointing into the
        /// vertex, weighted by the angle between them, then normalises. Needs at least two points,
        /// or the list indexer throws ArgumentOutOfRangeException. Example: square
        /// (0,0),(1,0),(1,1),(0,1) gives at (1,0) vectors (1,0) and (0,-1), cross (0,0,-1), angle
        /// π/2; all four vertices agree, so the result is (0,0,-1).
        /// </summary>
        public Vect3 computeNormal()
        {
            Vect3 computedNormal = Vect3.Zero;

            //first point
            Vect3 vec1 = Point(0) - Point(mSGPoints.Count - 1);
            Vect3 vec2 = Point(0) - Point(1);
            vec1.Normalize();
            vec2.Normalize();
            Vect3 axis = Vect3.Cross(vec1, vec2);
            axis.Normalize();
            double angle = Math.Acos(Vect3.Dot(vec1, vec2));

            computedNormal += angle * axis;

            //last point
            vec1 = Point(mSGPoints.Count - 1) - Point(mSGPoints.Count - 2);
            vec2 = Point(mSGPoints.Count - 1) - Point(0);
            vec1.Normalize();
            vec2.Normalize();
            axis = Vect3.Cross(vec1, vec2);
            axis.Normalize();
            angle = Math.Acos(Vect3.Dot(vec1, vec2));

            computedNormal += angle * axis;

            // Covers every vertex from 1 up to Count - 2.
            for (int i = 1; i < mSGPoints.Count - 1; ++i)
            {
                vec1 = Point(i) - Point(i - 1);
                vec2 = Point(i) - Point(i + 1);
                vec1.Normalize();
                vec2.Normalize();
                axis = Vect3.Cross(vec1, vec2);
                axis.Normalize();
                angle = Math.Acos(Vect3.Dot(vec1, vec2));

                computedNormal += angle * axis;
            }

            computedNormal.Normalize();
            return computedNormal;
        }

        public override void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }
    }
}
