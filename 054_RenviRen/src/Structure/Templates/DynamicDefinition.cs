using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;
using RenviRen.Tools.TemplateDefinitions.DDElements;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace RenviRen.Structure.Templates
{
    /// <summary>
    /// Template whose grid comes from hand-drawn contours: the first contour becomes the outline
    /// polygon and the remaining registered elements become offset lines and arcs inside it.
    /// </summary>
    public class DynamicDefinition : CurvedTemplateDefinition
    {
        private DDElementCollection _elements = new DDElementCollection();
        #region Protected Stuff

        protected DynamicDefinition()
        {
        }

        #endregion

        public DynamicDefinition(RenviRenCurvedGridObjectFactory gridObjectFactory)
            : base(gridObjectFactory)
        {
        }

        #region DD handling

        /// <summary>
        /// Indicates if the status of the dynamic is active (i.e., is in the dynamic handling mode)
        /// </summary>
        public bool HasActiveContour
        {
            get { return _elements.ContoursCount > 0; }
        }

        /// <summary>
        /// The number of active contours.
        /// </summary>
        public int ActiveContoursCount
        {
            get { return _elements.ContoursCount; }
        }

        /// <summary>
        /// Registers the given element in the DD structure if it is selectable.
        /// </summary>
        /// <param name="pElement">the element to register</param>
        public void RegisterElement(VisualDrawingElement pElement)
        {
            // Non-selectable elements are ignored here and in update and unregister, so all three
            // calls stay symmetric for the same element.
            if (pElement.IsSelectable)
                _elements.RegisterElement(pElement);
        }

        /// <summary>
        /// Updates the DD element in the collection. Called ONLY when an element gets transformed.
        /// The pElement parameter has to be the same reference as for the one used above at registration...
        /// We don't have to remove and add the element as in the case of draw.
        /// </summary>
        /// <param name="pElement">The element that has been transformed</param>
        /// <param name="pTransform">The transform applied to the element</param>
        public void UpdateElement(VisualDrawingElement pElement, Matrix3x3 pTransform)
        {
            if (pElement.IsSelectable)
                _elements.UpdateElement(pElement, pTransform);
        }

        /// <summary>
        /// Method to unregister an element.
        /// </summary>
        /// <param name="pElement">the element to be removed</param>
        public void UnregisterElement(VisualDrawingElement pElement)
        {
            if (pElement.IsSelectable)
                _elements.UnregisterElement(pElement);
        }

        /// <summary>
        /// Method to clear the structure in case of activemode cancellation..
        /// </summary>
        public void Clear()
        {
            _elements.Clear();
        }

        /// <summary>
        /// Method used to restore the visuals after the deserialization
        /// </summary>
        /// <param name="pDrawing">The drawing db of the drawing window</param>
        /// <param name="pLayerId">The id of wireframe layer</param>
        /// <param name="pElementResource">Resource used for elements</param>
        /// <param name="pShapeResource">Resource used for shapes</param>
        public void RestoreVisuals(VisualDrawingDatabase pDrawing,Guid pLayerId,VisualGraphicsResource pElementResource, 
			VisualGraphicsResource pShapeResource)
        {
            _elements.RestoreVisuals(pDrawing,pLayerId,pElementResource,pShapeResource);
        }

        #endregion

        protected internal override RenviRenCurvedGpGroup Create2D()
        {/* Get the first contour generate the polygon and take the rest as a set of lines...*/
        	var group  =new RenviRenCurvedGpGroup(GridObjectFactory);
            // Only the first contour shapes the outline; arcs are flattened into points so the
            // polygon has straight edges only.
            SimplePolygon2 polygon=new SimplePolygon2(DDContourToSegments(_elements.FirstContour));
            // The grid polygon is built from counter-clockwise vertices; the contour is already
            // oriented, but the flattened arc points are normalized again here.
            polygon.SetVerticesToCounterClockwise();
            group.AddGridPolygon(polygon.Vertices);
            
            // Straight segments go in first because the arc action targets group.First(), the
            // polygon that was just added.
            new GAddStraightSegmentGroupCommand(group, -1, _elements.OffsetedLines(_elements.FirstContour)).Execute();
  			new AddArcSegmentGroupAction(group.First(),_elements.OffsetedArcs()).Execute();
            return group;
        }
        /// <summary>
        /// Given a DD contour, this method breaks the contour into segments.
        /// </summary>
        /// <param name="pDDContour">The contour.</param>
        /// <returns>The list of vertices consisting of the contour's segment.</returns>
        private IEnumerable<Vect2> DDContourToSegments(DDContour pDDContour)
        {
           // Orienting before walking the edges makes IsReversedArc and the point order agree with
           // a counter-clockwise loop.
           pDDContour.OrientCounterClockwise();
           List<Vect2> segments = new List<Vect2>();
           foreach (IBoundedCurve2 edge in pDDContour.Edges)
           {
               Arc arc = edge as Arc;
               if (arc != null)
               {
                   List<Vect2> arcPoints = SegmentArc(arc);
                   // An arc stored against the contour direction would otherwise insert its points
                   // backwards and fold the polygon.
                   if (pDDContour.IsReversedArc(arc))
                       arcPoints.Reverse();
                   // The arc end equals the next edge's start, which adds itself; keeping it would
                   // give duplicate consecutive vertices.
                   arcPoints.RemoveAt(arcPoints.Count - 1); //Remove the end point...avoid duplication at the end
                   segments.AddRange(arcPoints);
               }
               else
                   segments.Add(edge.Start);
           }
            

           return segments;
        }

        private static List<Vect2> LoadIntoWireframe(DDContour pDDContour, WireframeModel wf, Matrix4x4 unprojection )
        {
			pDDContour.OrientCounterClockwise();
            List<Vect2> segments = new List<Vect2>();
            foreach (IBoundedCurve2 edge in pDDContour.Edges)
            {
                Arc arc = edge as Arc;
                if (arc != null)
                {
                    List<Vect2> arcPoints = SegmentArc(arc);
                 	if (pDDContour.IsReversedArc(arc))
                       arcPoints.Reverse();
                  
                    // The wireframe gets the full arc point list, with the end point still
                    // present; it is removed only afterwards for the outline.
                    wf.AddSegmentedArc(arc,Verts2Segments(arcPoints, unprojection));
                    arcPoints.RemoveAt(arcPoints.Count - 1); //Remove the end point...avoid duplication at the end
                    segments.AddRange(arcPoints);
                }
                else
                {
                	// 2D contour points are lifted to z = 0 and mapped back into model space with
                	// the unprojection matrix.
                	wf.AddEdge(Vect3.Transform(new Vect3(edge.Start,0),unprojection), Vect3.Transform(new Vect3(edge.End,0),unprojection));
                    segments.Add(edge.Start);
                }
                    
            }

            return segments;
        }

        private static List<LineSegment3> Verts2Segments(List<Vect2> verts, Matrix4x4 unprojection)
        {
            var segments=new List<LineSegment3>();
            // Builds a closed ring: the last vertex links back to the first, so n points give n
            // segments.
            for (int i = 0; i < verts.Count; i++)
            {
                var nextI = i==verts.Count-1 ? 0 :i+1;
                segments.Add(new LineSegment3(Vect3.Transform(new Vect3(verts[i],0),unprojection),Vect3.Transform(new Vect3(verts[nextI],0),unprojection)));
            }
            return segments;
        }

        private static List<Vect2> SegmentArc(Arc pArc)
        {
            List<Vect2> points = new List<Vect2>();
            points.Add(pArc.StartVect);
            // Segment count is chosen so pieces are at least 200 units long; a smaller value gives
            // finer arcs and more vertices.
            int segCount = pArc.GetSegmentationCountByMinimalLength(200);
            // Example: sweep 90 degrees with 3 segments gives 30 degree steps, interior points at
            // 30 and 60, plus the exact start and end.
            double angleStep = pArc.SweepAngle / segCount;
            double currAngle = pArc.StartAngle + angleStep;
            int pointCount = 0;

            // Only segCount - 1 interior points are computed; the endpoints come straight from the
            // arc to avoid rounding drift.
            while (pointCount < segCount - 1)
            {
                Vect2 p = pArc.PointAtAngle(currAngle);
                points.Add(p);
                pointCount++;
                currAngle += angleStep;
            }
            points.Add(pArc.EndVect);

            return points;
        }

    }
}
