/*
 * Mirrors visual drawing elements as plain geometry: lines as segments, shapes as contours and
 * simple arcs as arcs. Register, update and unregister dispatch on the element type and ignore any
 * other type. An update finds the old entry by mapping the element's current geometry back through
 * the inverse of the applied transform and then replaces it. Results are read either shifted by
 * the first contour's offset or turned back into drawing elements by RestoreVisuals.
 */
using System;
using System.Collections.Generic;

using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

using Welnevan.ProductModeling;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace RenviRen.Tools.TemplateDefinitions.DDElements
{
    public class DDElementCollection
    {
        //
        // Data members
        //
        private List<DDContour> mContours = new List<DDContour>();
        private List<LineSegment2> mLines = new List<LineSegment2>();
        private List<Arc> mInnerArcs = new List<Arc>();
        /// <summary>
        /// The negated minimum corner of the first contour's bounding box, so adding it moves that
        /// corner to the origin: a minimum of (10, -5) gives (-10, 5). It throws
        /// ArgumentOutOfRangeException while no contour is held.
        /// </summary>
        internal Vect2 Offset { get { return -mContours[0].BoundingBox.Min; } }

        //
        // Const data members
        private const double HackEps = 20.0;
        private const int ElementPriority = 2;
        private const int ShapePriority = 1;

        //
        // Properties
        //
        public DDContour FirstContour { get { return mContours[0].OffsetedToOrigo; } }
        public int ContoursCount { get { return mContours.Count; } }

        //
        // Methods
        //
        public void RegisterElement(VisualDrawingElement pElement)
        {
            if (pElement is VisualLine)
                AddLineSegment(pElement as VisualLine);
            else if (pElement is VisualShape)
                AddContour(pElement as VisualShape);
            else if (pElement is VisualSimpleArc)
                AddInnerArc(pElement as VisualSimpleArc);
        }
        /// <summary>
        /// pTransform is the transform already applied to the element; the stored entry is expected
        /// to equal the element's geometry mapped back by its inverse.
        /// </summary>
        public void UpdateElement(VisualDrawingElement pElement, Matrix3x3 pTransform)
        {
            if (pElement is VisualLine)
                UpdateLineSegment(pElement as VisualLine, pTransform);
            else if (pElement is VisualShape)
                UpdateContour(pElement as VisualShape, pTransform);
            else if (pElement is VisualSimpleArc)
                UpdateInnerArc(pElement as VisualSimpleArc, pTransform);
        }
        public void UnregisterElement(VisualDrawingElement pElement)
        {
            if (pElement is VisualLine)
                RemoveLineSegment(pElement as VisualLine);
            else if (pElement is VisualShape)
                RemoveContour(pElement as VisualShape);
            else if (pElement is VisualSimpleArc)
                RemoveInnerArc(pElement as VisualSimpleArc);
        }
        /// <summary>
        /// Yields shifted copies and leaves the stored arcs unchanged; because this is an iterator,
        /// Offset is read when enumeration starts, not when the method is called.
        /// </summary>
        public IEnumerable<Arc> OffsetedArcs()
        {
            Vect2 offset = Offset;

            foreach (Arc arc in mInnerArcs)
            {
                Arc resArc = new Arc(arc);
                resArc.Center += offset;
                yield return resArc;
            }
        }
        /// <summary>
        /// Hands the stored lines and the current Offset to the given contour's HackLines.
        /// </summary>
        public IEnumerable<LineBase2> OffsetedLines(DDContour pCutContour)
        {
            return pCutContour.HackLines(mLines, Offset);
        }

        //
        // Line operations
        //
        private void AddLineSegment(VisualLine visualLine)
        {
            LineSegment2 line = GetGeometricLine(visualLine);
            mLines.Add(line);
        }
        private void UpdateLineSegment(VisualLine visualLine, Matrix3x3 pTransform)
        {
            LineSegment2 newLine = GetGeometricLine(visualLine);
            LineSegment2 oldLine = new LineSegment2(newLine);

            // Example: a segment from (0,0) to (10,0) translated by (5,0) now reads (5,0) to
            // (15,0); the inverse maps it back to the stored segment, which is removed, and the
            // new segment is appended.
            Matrix3x3 invTransform = pTransform.Inverse;
            oldLine.Start = invTransform.HomogeneTransform(newLine.Start);
            oldLine.End = invTransform.HomogeneTransform(newLine.End);

            // List.Remove matches by equality; if no stored segment matches, this throws.
            if (!mLines.Remove(oldLine))
                throw new System.Exception("No such line!");

            mLines.Add(newLine);
        }
        private void RemoveLineSegment(VisualLine visualLine)
        {
            LineSegment2 line = GetGeometricLine(visualLine);
            // Throws when no stored segment equals the element's current endpoints.
            if (!mLines.Remove(line))
                throw new System.Exception("No such line!");
        }
        private LineSegment2 GetGeometricLine(VisualLine pVisualLine)
        {
            return new LineSegment2(pVisualLine.StartVertex, pVisualLine.EndVertex);
        }

        //
        // Arc operations
        //
        private void AddInnerArc(VisualSimpleArc pVisualArc)
        {
            Arc arc = GetGeometricArc(pVisualArc);
            mInnerArcs.Add(arc);
        }
        private void RemoveInnerArc(VisualSimpleArc pVisualArc)
        {
            Arc arc = GetGeometricArc(pVisualArc);
            if (!mInnerArcs.Remove(arc))
                throw new System.Exception("No such arc!");
        }
        private void UpdateInnerArc(VisualSimpleArc pVisualArc, Matrix3x3 pTransform)
        {
            Arc newArc = GetGeometricArc(pVisualArc);
            Arc oldArc = new Arc(newArc);
            // Only the center is mapped back, and the radius and angles come from the new arc, so
            // a match needs a transform that leaves those unchanged, such as a translation.
            oldArc.Center = pTransform.Inverse.HomogeneTransform(oldArc.Center);

            if (!mInnerArcs.Remove(oldArc))
                throw new System.Exception("No such arc!");

            mInnerArcs.Add(newArc);
        }
        private Arc GetGeometricArc(VisualSimpleArc pVisualArc)
        {
            // Start and sweep are taken in the element's GDI angle convention.
            return new Arc(pVisualArc.GetCenter(), pVisualArc.Radius, pVisualArc.GdiStartAngle, pVisualArc.GdiSweepAngle);
        }

        //
        // Contour operations
        //
        private void AddContour(VisualShape pContourShape)
        {
            DDContour contour = new DDContour(pContourShape);
            mContours.Add(contour);
        }
        private void RemoveContour(VisualShape pContourShape)
        {
            // Removes the first contour equal to the shape, and throws if there is none.
            DDContour contour = mContours.Find(delegate(DDContour c){return c.Equals(pContourShape);});
            if (contour == null)
                throw new System.Exception("No such contour!");
            mContours.Remove(contour);
        }
        private void UpdateContour(VisualShape pContourShape, Matrix3x3 pTransform)
        {
            DDContour contour = mContours.Find(delegate(DDContour c) { return c.EqualsTransformed(pContourShape, pTransform.Inverse); });
            if (contour == null)
                throw new System.Exception("No such contour!");
            mContours.Remove(contour);
            // The rebuilt contour is appended, so updating the first contour can change which
            // contour is first, and with it Offset.
            AddContour(pContourShape);
        }

        //
        // Restoring
        //
        public void RestoreVisuals(VisualDrawingDatabase pDrawing, Guid pLayerId, VisualGraphicsResource pElementResource, VisualGraphicsResource pShapeResource)
        {
            // Stored geometry is added as is, without Offset: lines, then arcs, then contours,
            // with the element resource and priority for lines and arcs and the shape resource and
            // priority for contours.
            foreach (LineSegment2 line in mLines)
            {
                VisualLine vLine = GetVisualLine(pDrawing, pLayerId, pElementResource, line);
                pDrawing.AddElement(vLine);
            }

            foreach (Arc arc in mInnerArcs)
            {
                VisualSimpleArc vArc = GetVisualArc(pDrawing, pLayerId, pElementResource, arc);
                pDrawing.AddElement(vArc);
            }

            foreach (DDContour contour in mContours)
                pDrawing.AddElement(contour.CreateShape(pDrawing, pLayerId, pShapeResource, ShapePriority));
        }
        private VisualLine GetVisualLine(VisualDrawingDatabase pDrawing, Guid pLayerId, VisualGraphicsResource pResource, LineSegment2 pLine)
        {
            VisualLine line = pDrawing.Factory.GetVisualLine(pLayerId, ElementPriority, null, Matrix3x3.Identity, pResource, pLine.Start, pLine.End);
            // Each recreated line carries one hot spot.
            line.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0.0)));
            return line;
        }
        private VisualSimpleArc GetVisualArc(VisualDrawingDatabase pDrawing, Guid pLayerId, VisualGraphicsResource pResource, Arc pArc)
        {
            VisualSimpleArc arc = pDrawing.Factory.GetVisualSimpleArc(pLayerId, ElementPriority, null, Matrix3x3.Identity, pResource,
                pArc.Start, pArc.End, pArc.Center, true);
            return arc;
        }

        //
        // Clear
        //
        internal void Clear()
        {
            mContours.Clear();
            mLines.Clear();
            mInnerArcs.Clear();
        }
    }
}
