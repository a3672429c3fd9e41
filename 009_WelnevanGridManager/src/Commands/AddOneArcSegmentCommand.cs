/*
 * Adds one arc to a grid polygon by first working out how it splits the polygon's existing
 * segments and how they split it. Prepare intersects the destination arc with every segment. Each
 * crossing point or overlap end that lies inside a segment queues that segment for replacement by
 * its pieces; contour segments are handed to separate subdivision subcommands instead. The
 * destination arc is then cut at every recorded point, and its pieces are queued for adding. The
 * delete lists, add lists and subdivision command list are inherited, and this class only fills
 * them.
 */
using System.Linq;
using System.Collections.Generic;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

using Welnevan.GridManager.GridObjects;
using Welnevan.Commands;

namespace Welnevan.GridManager.Commands
{
    public class AddOneArcSegmentCommand : SegmentCreatorCommand
    {
        private Arc mDestination;

        public AddOneArcSegmentCommand( GridPolygon pGridPolygon, Arc pDestination )
            : base( pGridPolygon )
        {
            mDestination = pDestination;
        }

        private void UniteOnSameArc()
        {
        }

        private void HandleIntersections()
        {
            List<Vect2> lIntersectionTargets = new List<Vect2>();
            // Arc-to-line intersections use a tolerance ten times the polygon's own comparer,
            // while arc-to-arc intersections are called without one.
            ApproximateComparer lApx = mGridPolygon.Apx * 10;
            foreach( Segment lSegment in mGridPolygon.AllSegments )
            {
                StraightSegment lStraight = lSegment as StraightSegment;
                ArcSegment lArc = lSegment as ArcSegment;
                // A contour segment is also a straight segment, so lContour is non-null only when
                // lStraight is, and the contour branch has to be tested before the straight one
                // below.
                ContourSegment lContour = lStraight as ContourSegment;

                Intersection lResult;
                if( lStraight != null )
                {
                    lResult = IntersectionUtil.Intersect( mDestination, lStraight.SegmentLine, ref lApx );
                }
                else
                {
                    lResult = IntersectionUtil.Intersect( mDestination, lArc.Arc );
                }

                // A single crossing point always cuts the destination arc. It splits the hit
                // segment only when it is not already one of that segment's endpoints.
                if( lResult == IntersectionType.Vect2 )
                {
                    Vect2 lIP = lResult.GetVect2();
                    lIntersectionTargets.Add( lIP );
                    bool lIsNotEndpoint = !lSegment.Start.ApproximateEquals( ref lIP ) && !lSegment.End.ApproximateEquals( ref lIP );

                    if( lContour != null )
                    {
                        if( lIsNotEndpoint )
                            SubdivideContourSegment( lContour, lIP );
                    }
                    else if( lStraight != null )
                    {
                        if( lIsNotEndpoint )
                            SubdivideStraightSegment( lStraight.SegmentLine, lIP );
                    }
                    else
                    {
                        if( lIsNotEndpoint )
                            SubdivideArcSegment( lArc.Arc, lIP );
                    }
                }
                else if( lResult == IntersectionType.LineSegment2 )
                {
                    LineSegment2 lLs = lResult.GetLineSegment2();
                    Vect2 p1 = lLs.Start;
                    Vect2 p2 = lLs.End;

                    lIntersectionTargets.Add( p1 );
                    lIntersectionTargets.Add( p2 );

                    List<Vect2> lTargets = new List<Vect2>(3);
                    if( !lSegment.Start.ApproximateEquals( ref p1 ) && !lSegment.End.ApproximateEquals( ref p1 ) )
                        lTargets.Add( p1 );
                    if( !lSegment.Start.ApproximateEquals( ref p2 ) && !lSegment.End.ApproximateEquals( ref p2 ) )
                        lTargets.Add( p2 );
                    
                    if( lContour != null )
                    {
                        if( lTargets.Count == 1 )
                        {
                            SubdivideContourSegment( lContour, lTargets[ 0 ] );
                        }
                        else if( lTargets.Count == 2 )
                        {
                            SubdivideContourSegment( lContour, lTargets[ 0 ], lTargets[ 1 ] );
                        }
                    }
                    else if( lStraight != null )
                    {
                        if( lTargets.Count == 1 )
                        {
                            SubdivideStraightSegment( lStraight.SegmentLine, lTargets[ 0 ] );
                        }
                        else if( lTargets.Count == 2 )
                        {
                            SubdivideStraightSegment( lStraight.SegmentLine, lTargets[ 0 ], lTargets[ 1 ] );
                        }
                    }
                    else
                    {
                        if( lTargets.Count == 1 )
                        {
                            SubdivideArcSegment( lArc.Arc, lTargets[ 0 ] );
                        }
                        else if( lTargets.Count == 2 )
                        {
                            SubdivideArcSegment( lArc.Arc, lTargets[ 0 ], lTargets[ 1 ] );
                        }
                    }
                }
            }


            // Every recorded point, including points equal to an existing segment endpoint, cuts
            // the destination arc here.
            List<Arc> lArcs = mDestination.Subdivide( lIntersectionTargets, true );
            mArcAddTargets.AddRange( lArcs );
        }

        /// <summary>
        /// Replaces ls by two pieces joined at ip; for example, (0,0)-(10,0) split at (4,0) gives
        /// (0,0)-(4,0) and (4,0)-(10,0).
        /// </summary>
        private void SubdivideStraightSegment( LineSegment2 ls, Vect2 ip )
        {
            mSsDeleteTargets.Add( ls );
            mSsAddTargets.Add( new LineSegment2( ls.Start, ip ) );
            mSsAddTargets.Add( new LineSegment2( ip, ls.End ) );
        }

        private void SubdivideStraightSegment( LineSegment2 ls, Vect2 v1, Vect2 v2 )
        {
            // Consecutive entries of the sorted list bound each piece. For (0,0)-(10,0) with v1
            // (7,0) and v2 (3,0), the order 0, 3, 7, 10 yields the pieces 0-3, 3-7 and 7-10.
            List<Vect2> lSorted = Vect2.SortOnLine( ls.Start, ls.End, new Vect2[] { ls.Start, ls.End, v1, v2 } );

            mSsDeleteTargets.Add( ls );
            mSsAddTargets.Add( new LineSegment2( lSorted[ 0 ], lSorted[ 1 ] ) );
            mSsAddTargets.Add( new LineSegment2( lSorted[ 1 ], lSorted[ 2 ] ) );
            mSsAddTargets.Add( new LineSegment2( lSorted[ 2 ], lSorted[ 3 ] ) );
        }

        private void SubdivideArcSegment( Arc arc, Vect2 ip )
        {
            // The delete and add entries are queued only after Subdivide returns, so if it throws,
            // this arc is left out of both lists and stays as it is.
            try
            {
                Arc p1, p2;
                arc.Subdivide( ip, out p1, out p2 );
                mArcDeleteTargets.Add( arc );
                mArcAddTargets.Add( p1 );
                mArcAddTargets.Add( p2 );
            }
            catch
            {
                // hotfix for arc subdivision exception
            }
        }

        private void SubdivideArcSegment( Arc arc, Vect2 v1, Vect2 v2 )
        {
            // Unlike the one-point overload, this one lets an exception from Subdivide propagate
            // to the caller.
            List<Arc> arcs = arc.Subdivide( new Vect2[] { v1, v2 }, true );
            mArcDeleteTargets.Add( arc );
            mArcAddTargets.AddRange( arcs );
        }

        private void SubdivideContourSegment( ContourSegment cs, Vect2 ip )
        {
            LineSegment2 ls = cs.SegmentLine;
            // Contour segments never go into the straight-segment lists; the split is deferred to
            // a subcommand that receives the contour line and the point.
            SubdivideContourSubcommand lCommand = new SubdivideContourSubcommand( mGridPolygon, cs.SegmentLine, ip );
            mSubdivisionCmds.Add( lCommand );
        }

        private void SubdivideContourSegment( ContourSegment cs, Vect2 p1, Vect2 p2 )
        {
            SubdivideContourSubcommand lCommand = new SubdivideContourSubcommand( mGridPolygon, cs.SegmentLine, p1, p2 );
            mSubdivisionCmds.Add( lCommand );
        }

        protected override void Prepare()
        {
            UniteOnSameArc();

            // With no destination arc, intersection handling is skipped and nothing is queued from
            // it.
            if( mDestination != null )
                HandleIntersections();
        }
    }
}
