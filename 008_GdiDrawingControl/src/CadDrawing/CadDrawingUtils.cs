/*
 * Edits straight lines based on the current selection and runs the changes through the given
 * `ApplicationExecute` callback. Both methods need exactly two selected elements and return false
 * when the selection does not fit. Each replacement line keeps the old line's layer, priority and
 * graphics resource. `IntersectTwoLines` stretches lines to meet at their common point.
 * `ExtendOrSplitLineByPolygon` either cuts a line at the edges of a shape or lengthens it up to
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VisualDrawing;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using Welnevan.Math.Geometry;
using Welnevan.Commands;
using VisualDrawing.Commands;

namespace GdiDrawingControl.CadDrawing
{
	public static class CadDrawingUtils
	{
		/// <summary>
		/// Connects drawn line segments if they intersect with each other.
		/// Line1 = red area abnd line2 = green area
		/// Case1:     Case2:     Case3:
		///   \         |         /   [\]      [\]
		/// --- ---  ----|----   ---  / /\     / /\
		///   /         |         \   / /      / ----
		/// </summary>
		public static bool IntersectTwoLines(VisualDrawingTool.ApplicationExecute appExec, VisualDrawingDatabase drawing)
		{
			// Both selected elements must be lines that are not parallel; otherwise nothing
			// changes.
			if (drawing.SelectedCount != 2) return false;
			var selelements = drawing.SelectedElementsCopy;
			var l1 = selelements[0] as VisualLine;
			var l2 = selelements[1] as VisualLine;
			if (l1 == null || l2 == null) return false;
			if (l1.Segment.IsParallelTo(l2.Segment)) return false;

			// The intersection is taken on the infinite lines, so it can lie beyond either
			// segment.
			var inter = IntersectionUtil.Intersect(l1.Segment.Line, l2.Segment.Line);
			if (inter.IntersectionType == IntersectionType.Intersecting)
			{
				var ipoint = inter.GetVect2();
				// If both segments already contain the point, nothing is changed and false is
				// returned.
				if (l1.Segment.ContainsPoint(ipoint) && l2.Segment.ContainsPoint(ipoint))
				{
					// Lines are already intersecting
					return false;
				}
				if (l1.Segment.ContainsPoint(ipoint))
				{
					// <----- X ------>
					//          &
					//          &
					//          &
					var closerToL1Start = Vect2.Distance(ipoint, l2.StartVertex) > Vect2.Distance(ipoint, l2.EndVertex);
					var l2Mod = drawing.Factory.GetVisualLine(l2.LayerId, l2.DrawingPriority, null, Matrix3x3.Identity, l2.GraphicsResource, closerToL1Start ? l2.StartVertex : ipoint, closerToL1Start ? ipoint : l2.EndVertex);
					var cmd = new ReplaceElementCommand(l2, l2Mod, drawing);
					appExec(new BatchCommand(cmd));
				}
				else if (l2.Segment.ContainsPoint(ipoint))
				{
					// <----- X ------>
					//          &
					//          &
					//          &
					var closerToL2Start = Vect2.Distance(ipoint, l1.StartVertex) > Vect2.Distance(ipoint, l1.EndVertex);
					var l1Mod = drawing.Factory.GetVisualLine(l1.LayerId, l1.DrawingPriority, null, Matrix3x3.Identity, l1.GraphicsResource, closerToL2Start ? l1.StartVertex : ipoint, closerToL2Start ? ipoint : l1.EndVertex);
					var cmd = new ReplaceElementCommand(l1, l1Mod, drawing);
					appExec(new BatchCommand(cmd));
				}
				else
				{
					// <----- X ------>
					//          &
					//          &
					//          &
					var closerToL1Start = Vect2.Distance(ipoint, l1.StartVertex) > Vect2.Distance(ipoint, l1.EndVertex);
					var l1Mod = drawing.Factory.GetVisualLine(l1.LayerId, l1.DrawingPriority, null, Matrix3x3.Identity, l1.GraphicsResource, closerToL1Start ? l1.StartVertex : ipoint, closerToL1Start ? ipoint : l1.EndVertex);
					var closerToL2Start = Vect2.Distance(ipoint, l2.StartVertex) > Vect2.Distance(ipoint, l2.EndVertex);
					var l2Mod = drawing.Factory.GetVisualLine(l2.LayerId, l2.DrawingPriority, null, Matrix3x3.Identity, l2.GraphicsResource, closerToL2Start ? l2.StartVertex : ipoint, closerToL2Start ? ipoint : l2.EndVertex);
					var cmd = new BatchCommand(new ReplaceElementCommand(l1, l1Mod, drawing), new ReplaceElementCommand(l2, l2Mod, drawing));
					appExec(cmd);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Splits a selected line at its intersections with a selected shape's edges,
		/// or extends it up to the nearest shape edges if it does not cross any.
		/// </summary>
		public static bool ExtendOrSplitLineByPolygon(VisualDrawingTool.ApplicationExecute appExec, VisualDrawingDatabase drawing)
		{
			if (drawing.SelectedCount != 2) return false;
			var selelements = drawing.SelectedElementsCopy;
			// The line and the shape may be selected in either order.
			var l = (selelements[0] as VisualLine) ?? (selelements[1] as VisualLine);
			var s = (selelements[0] as VisualShape) ?? (selelements[1] as VisualShape);
			if (l == null || s == null) return false;

			var interSects = new List<Vect2>();
			// Only straight edges of every contour are tested; arc edges are skipped.
			foreach (var shapeline in s.Contours.SelectMany(contour => contour.OfType<VisualLine>()))
			{
				var inter = IntersectionUtil.Intersect(l.Segment, shapeline.Segment);
				// Crossings already in the list, or approximately equal to either endpoint of the
				// line, are skipped.
				if (inter.IntersectionType == IntersectionType.Intersecting && !interSects.Contains(inter.GetVect2()) && !ApproximateComparer.Default.Equals(inter.GetVect2(), l.Segment.Start) && !ApproximateComparer.Default.Equals(inter.GetVect2(), l.Segment.End))
				{
					interSects.Add(inter.GetVect2());
				}
			}
			if (interSects.Count > 0)
			{
				interSects.Add(l.Segment.Start);
				interSects.Add(l.Segment.End);
				interSects = Vect2.SortOnLine(l.Segment.Start, l.Segment.End, interSects);
				var bcmd = new BatchCommand(
					new ReplaceElementCommand(
						l,
						drawing.Factory.GetVisualLine(
							l.LayerId,
							l.DrawingPriority,
							null,
							Matrix3x3.Identity,
							l.GraphicsResource,
							interSects[0],
							interSects[1]),
						drawing)
					);
				for (int i = 1; i < interSects.Count - 1; i++)
				{
					bcmd.Commands.Add(
						new AddElementCommand(
							drawing.Factory.GetVisualLine(
								l.LayerId,
								l.DrawingPriority,
								null,
								Matrix3x3.Identity,
								l.GraphicsResource,
								interSects[i],
								interSects[i + 1]),
							drawing,
							true));
				}
				appExec(bcmd);
			}
			else
			{
				// With no crossings, two rays point outward from the line's ends, each away from
				// the other end.
				var ray0 = Ray2.FromStartDir(l.Segment.Start, l.Segment.Start - l.Segment.End);
				var ray1 = Ray2.FromStartDir(l.Segment.End, l.Segment.End - l.Segment.Start);
				var eStart = l.Segment.Start;
				var eStartFound = false;
				var eEnd = l.Segment.End;
				var eEndFound = false;
				foreach (var contour in s.Contours)
				{
					foreach (var shapeline in contour.OfType<VisualLine>())
					{
						var inter = IntersectionUtil.Intersect(ray0, shapeline.Segment);
						if (inter.IntersectionType == IntersectionType.Intersecting)
						{
							// For each ray, the hit nearest its own endpoint wins; an end with no
							// hit stays where it was.
							if (!eStartFound)
							{
								eStart = inter.GetVect2();
								eStartFound = true;
							}
							else if (Vect2.Distance(l.Segment.Start, inter.GetVect2()) < Vect2.Distance(l.Segment.Start, eStart))
							{
								eStart = inter.GetVect2();
							}
						}
						inter = IntersectionUtil.Intersect(ray1, shapeline.Segment);
						if (inter.IntersectionType == IntersectionType.Intersecting)
						{
							if (!eEndFound)
							{
								eEnd = inter.GetVect2();
								eEndFound = true;
							}
							else if (Vect2.Distance(l.Segment.End, inter.GetVect2()) < Vect2.Distance(l.Segment.End, eEnd))
							{
								eEnd = inter.GetVect2();
							}
						}
					}
				}
				// The line is replaced only if at least one end moved, yet the method returns true
				// either way.
				if (!ApproximateComparer.Default.Equals(ref eStart, l.Segment.Start) || !ApproximateComparer.Default.Equals(ref eEnd, l.Segment.End))
				{
					var replacer = drawing.Factory.GetVisualLine(
						l.LayerId,
						l.DrawingPriority,
						null,
						Matrix3x3.Identity,
						l.GraphicsResource,
						eStart,
						eEnd);
					var cmd = new ReplaceElementCommand(l, replacer, drawing);
					appExec(new BatchCommand(cmd));
				}
			}

			return true;
		}
	}
}
