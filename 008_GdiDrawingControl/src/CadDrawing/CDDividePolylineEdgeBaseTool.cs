using System.Windows.Forms;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;

using System.Collections.Generic;

namespace GdiDrawingControl.CadDrawing
{
	/// <summary>
	/// Provides the base functionality for dividing the edge of a <see cref="VisualPolyCurve"/>
	/// </summary>
	public abstract class CDDividePolylineEdgeBaseTool : CadDrawingTool
	{
		#region Fields
		/// <summary>
		/// Edge being split; the preview and placement checks read its start and end vertices, so
		/// it must be set before feedback is drawn.
		/// </summary>
		protected VisualLine _line;
		/// <summary>
		/// All edges of the polyline, including _line itself, which the intersection checks skip by
		/// reference.
		/// </summary>
		protected List<VisualCurve> _lines;
		// indicates wether you can place a new divider point inside of a line segment
		protected bool _allowIntersection;
		#endregion

		#region Properties

		/// <summary>
		/// The line that should be divided
		/// </summary>
		public VisualLine Line
		{
			get { return _line; }
			set { _line = value; }
		}

		/// <summary>
		/// The edges of the polyline or simply a list of curves
		/// </summary>
		public List<VisualCurve> Lines
		{
			get { return _lines; }
			set { _lines = value; }
		}

		/// <summary>
		/// A list of addtional lines to consider when splitting. This is meant to be used 
		/// when spliting arcs where you ave to consider the underlying circle.
		/// </summary>
		public List<VisualCurve> AdditionalLines
		{
			get { return _additionalLines; }
			set { _additionalLines = value; }
		}
		/// <summary>
		/// Starts empty, so the case 2 and case 3 loops do nothing unless callers supply curves.
		/// </summary>
		protected List<VisualCurve> _additionalLines = new List<VisualCurve>(); 
		#endregion

		#region Constructors
		protected CDDividePolylineEdgeBaseTool(ApplicationExecute appExec)
			: base(appExec)
		{ }
		#endregion

		#region Overridden Methods
		public override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.KeyCode == Keys.Escape)
				this.Terminate();
		}

		public override void DrawFeedback()
		{
			base.DrawFeedback();

			// The rubber band from each end to the cursor is skipped when the cursor sits on that
			// end, so no zero-length line is built.
			if (!ApproximateComparer.Default.Equals(_line.StartVertex, this.ActualMouseposWorld))
			{
				VisualLine temp = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity,
					FeedbackStrongRsc, _line.StartVertex, this.ActualMouseposWorld);
				temp.Draw(this.mControl.Device);
			}

			if (!ApproximateComparer.Default.Equals(_line.EndVertex, this.ActualMouseposWorld))
			{
				VisualLine temp = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity,
					FeedbackStrongRsc, _line.EndVertex, this.ActualMouseposWorld);
				temp.Draw(this.mControl.Device);
			}
		}
		#endregion

		#region Methods

		// perforems the basic checks, combine with your own checks
		protected bool PrepareForPlacement(Vect2 point)
		{
			// A point on either end would give a zero-length edge, so the tool ends without
			// changing anything.
			if (ApproximateComparer.Default.Equals(ref point, _line.StartVertex) ||
				ApproximateComparer.Default.Equals(ref point, _line.EndVertex))
			{
				Terminate(); // placing it at the edge of the line equals the same as terminating
				return false;
			}

			// if intersections are not allowed, check for that
			if (!_allowIntersection && CausesIntersection(point))
				return false;
			
			return true;
		}
		
		/// <summary>
		/// Only VisualLine curves are tested in every case; arcs in either list never block a
		/// placement.
		/// </summary>
		protected bool CausesIntersection(Vect2 point)
		{
			//ignore the start and end point of the polyline
			if (ApproximateComparer.Default.Equals(ref point, _line.StartVertex) ||
				ApproximateComparer.Default.Equals(ref point, _line.EndVertex))
				return false;

			// Instead of going over all lines to calculate all intersections, we stick to 3 cases.

			// 1. Case: The point lies on another edge of the polyline.
			// 2. Case: The point lies on one of the additional lines.
			// 3. Case: The new edges intersect other edges or additional lines.

			#region Calculating Case 1

			foreach (VisualCurve divider in _lines)
			{
				if (divider is VisualLine)
				{
					VisualLine y = divider as VisualLine;
					// The edge being split is skipped, since the new point lies on it by design.
					if (y != _line)
					{
						if(y.Segment.ContainsPoint(point))
							return true;
					}
				}
			}
			#endregion

			#region Calculating Case 2

            foreach (VisualCurve divider in _additionalLines)
            {
                if (divider is VisualLine)
                    if ((divider as VisualLine).Segment.ContainsPoint(point))
                        return true;
            }
			#endregion
			// we only need to know wether the line segments between point vertex and the startVertex and endVertex
			// of the divider were hit or not, points outside of the divider line are of no consern

			#region Calculating Case 3

			LineSegment2 lseg1 = new LineSegment2(_line.StartVertex, point);
			LineSegment2 lseg2 = new LineSegment2(_line.EndVertex, point);

			foreach (VisualCurve divider in _lines)
			{
				if (divider is VisualLine)
				{
					VisualLine y = divider as VisualLine;
					if (y != _line)
					{
						// Edges sharing the start vertex always touch lseg1 there, so they are
						// left out to avoid a false hit; the same holds for lseg2 and the end
						// vertex.
						if (!ApproximateComparer.Default.Equals(y.Segment.Start, lseg1.Start) && !ApproximateComparer.Default.Equals(y.Segment.End, lseg1.Start))
							if (IntersectionUtil.Intersect(y.Segment, lseg1).IntersectionType != IntersectionType.No )
								return true;
						if (!ApproximateComparer.Default.Equals(y.Segment.Start, lseg2.Start) && !ApproximateComparer.Default.Equals(y.Segment.End, lseg2.Start))
							if (IntersectionUtil.Intersect(y.Segment, lseg2).IntersectionType != IntersectionType.No)
								return true;
					}
				}
			}

			// Additional lines share no vertex with the polyline, so any contact counts, including
			// one at a segment end.
			foreach (VisualCurve divider in _additionalLines)
			{
				if (divider is VisualLine)
				{
					VisualLine y = divider as VisualLine;
					if (IntersectionUtil.Intersect(y.Segment, lseg1).IntersectionType != IntersectionType.No)
						return true;
					if (IntersectionUtil.Intersect(y.Segment, lseg2).IntersectionType != IntersectionType.No)
						return true;
				}
			}
			#endregion

			return false;
		}
		#endregion
	}
}
