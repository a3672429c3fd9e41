/*
 * Copies the inner straight segments of a source polygon into a destination group under a
 * transform. The contour segments are not copied. Each segment end that sat on the source contour
 * is moved to the nearest destination segment along the segment's direction. The result is then
 * clipped by the destination contour, and all pieces are added by one
 * GAddStraightSegmentGroupCommand. The lines are computed in the constructor, so they reflect the
 * destination geometry at construction time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    public class TransformedCopyGpgCommand : GridPolygonGroupCommand
    {
        public TransformedCopyGpgCommand(GridPolygon sourceGridPolygon, GridPolygonGroup destinationGpg, Matrix3x3 transformation)
            : base(destinationGpg, true)
        {
            // Runs after the base constructor, so _gpGroup is already the destination group when
            // GetDestLines uses it.
            var destLines = GetDestLines(sourceGridPolygon, destinationGpg, transformation);

            Commands.Add(new GAddStraightSegmentGroupCommand(destinationGpg, -1, destLines));
        }

        /// <summary>
        /// Builds and executes the command at once. The instance is not returned, so this call
        /// leaves nothing for a caller to undo.
        /// </summary>
        public static void Execute(GridPolygon sourceGridPolygon, GridPolygonGroup destinationGpg, Matrix3x3 transformation)
        {
            TransformedCopyGpgCommand cmd = new TransformedCopyGpgCommand(sourceGridPolygon, destinationGpg, transformation);
            cmd.Execute();
        }

        /// <summary>
        /// Keeps the point-type hit closest to the ray start, compared by squared distance.
        /// Example: hits at (3,0) and (5,0) from start (0,0) give 9 and 25, so (3,0) wins. With no
        /// hit it returns false and leaves the ref argument unchanged.
        /// </summary>
        private Boolean TryFindNearestIntersection(Segment[] cuttingSegments, Ray2 ray, ref Vect2 nearestIntersection)
        {
            var minDist = Double.MaxValue;
            var app = _gpGroup.Apx;

            foreach (var s in cuttingSegments)
            {
                Intersection i = s.RepresentingGeometric.Intersect(ray, ref app);
                if (i.IntersectionType == IntersectionType.Point)
                {
                    Vect2 intersectionPoint = i.GetVect2();
                    Double dist = Vect2.SquaredDistance(ray.Start, intersectionPoint);

                    if (dist < minDist)
                    {
                        minDist = dist;
                        nearestIntersection = intersectionPoint;
                    }
                }
            }

            return minDist < Double.MaxValue;
        }

        private IEnumerable<LineBase2> GetDestLines(GridPolygon sourceGridPolygon, GridPolygonGroup destinationGpg, Matrix3x3 transformation)
        {
            /*
             * I.) Hole alle enthaltenen Verbindungen (ohne Konturen)
             * II.) Bereite Konturverkürzungen vor (und berücksichtige dabei bereits vorhandene Geometrie)
             * III.) Transformiere alle aufgearbeiteten Geometrien
             * IV.) Erzeuge alle (transformieren) Segmente und schneide neu entstandene ggf. zurecht
             */

            var innerSegments = sourceGridPolygon.InnerStraightSegments.Select(ss => ss.SegmentLine).ToArray();
            // Cutting segments come from all destination polygons before any copied line is added.
            var cuttingSegments = destinationGpg.SelectMany(gp => gp.AllSegments).ToArray();


            List<LineBase2> straightLines = new List<LineBase2>();
            foreach (var segment in innerSegments) // I)
            {
                NetNode sNode = sourceGridPolygon.FindNetNode(segment.Start);

                // An end with no node found counts as not on the contour, and its transformed
                // position is kept.
                Boolean startChanged = sNode?.IsOnContour ?? false;

                NetNode eNode = sourceGridPolygon.FindNetNode(segment.End);

                Boolean endChanged = eNode?.IsOnContour ?? false;

                var newSegment = new LineSegment2(segment);
                newSegment.Transform(ref transformation);
                Vect2 s = newSegment.Start;
                Vect2 e = newSegment.End;

                if (startChanged)
                {
                    // The ray starts at the transformed end and passes through the start. The
                    // nearest hit may lie before the start (shortening) or beyond it (extending).
                    // With no hit, the start is kept.
                    Ray2 ray = new Ray2(newSegment.End, newSegment.Start);
                    var intersectionFound = TryFindNearestIntersection(cuttingSegments, ray, ref s);
                }

                if (endChanged)
                {
                    Ray2 ray = new Ray2(newSegment.Start, newSegment.End);
                    var intersectionFound = TryFindNearestIntersection(cuttingSegments, ray, ref e);
                }

                // Rebuilt from the adjusted endpoints before clipping.
                newSegment = new LineSegment2(s, e);
                // The segment is clipped by the destination contour and only its pieces are added.
                var contourCut = _gpGroup.CutByContour(newSegment, -1, true);
                // The cut can yield several pieces or none, and all of them are collected.
                straightLines.AddRange(contourCut);
            }

            return straightLines;
        }
    }
}
