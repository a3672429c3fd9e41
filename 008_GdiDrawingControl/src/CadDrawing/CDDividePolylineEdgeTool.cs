using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;

using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing
{
	/// <summary>
	/// A <see cref="CadDrawingTool"/> that implements a tool that divides the edge of a
	/// <see cref="VisualPolyCurve"/>
	/// </summary>
	public class CDDividePolylineEdgeTool : CDDividePolylineEdgeBaseTool
	{
		#region Fields
		/// <summary>
		/// Polyline being edited; it is swapped out whole, never changed in place.
		/// </summary>
		protected VisualPolyCurve _polyline; 
		#endregion

		#region Properties
		public VisualPolyCurve Polyline
		{
			get { return _polyline; }
			set { _polyline = value; }
		}
		#endregion

		#region Constructors
		public CDDividePolylineEdgeTool(ApplicationExecute appExec)
			: base(appExec)
		{
			_name = "Split polyline edge";
			_type = CDTools.DividePolylineEdge;
		}
		#endregion

		#region Overridden Methods

		/// <summary>
		/// This is the crucial step to divide the edge.
		/// </summary>
		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);
			HandleButtonDown(this.ActualMouseposWorld);
		}

		internal override void HandleButtonDown(Vect2 point)
		{
			// Stops on an end vertex (after terminating) or on a rejected intersection; no command
			// is issued then.
			if (!PrepareForPlacement(point))
				return;
			// the new polyline that represents a new edge consisting of one or more visual curves element
			VisualPolyCurve newPoly = mDrawing.Factory.GetVisualPolyCurve(
				_polyline.LayerId, _polyline.DrawingPriority, null, Matrix3x3.Identity, _polyline.GraphicsResource);

			// loop through the edges of the polyline
			foreach (VisualCurve elem in Lines)
			{
				// Matched by reference, so only the one edge held in Line is split, even if
				// another edge has the same coordinates.
				if ((elem as VisualLine) == Line) // found the line
				{
					// add the first part of the new polyline edge
					VisualLine o1 = mDrawing.Factory.GetVisualLine(_polyline.LayerId, _polyline.DrawingPriority, newPoly, Matrix3x3.Identity,
						_polyline.GraphicsResource, Line.StartVertex, point);
					// Hotspot at parameter 0.5 puts the handle at the middle of the new edge.
					o1.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
					newPoly.AddEndingCurve(o1);

					// add the second part
					VisualLine o2 = mDrawing.Factory.GetVisualLine(_polyline.LayerId, _polyline.DrawingPriority, newPoly, Matrix3x3.Identity,
						_polyline.GraphicsResource, point, Line.EndVertex);
					o2.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
					newPoly.AddEndingCurve(o2);

					// Both halves replace the old edge at its place, keeping the edge order.
					continue;
				}

				// otherwise add the edge 
				if (elem is VisualLine)	// the edge can only be of type VisualLine or VisualSimpleArc
				{
					VisualLine o = mDrawing.Factory.GetVisualLine(_polyline.LayerId, _polyline.DrawingPriority, newPoly, Matrix3x3.Identity,
						_polyline.GraphicsResource, elem.GetStartVertex(), elem.GetEndVertex());
					// add a hotspot for the handle
					o.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));

					newPoly.AddEndingCurve(o);
				}
				else // if its not a line its an arc (polylines and their edges only consist of these two distinct types
				{
					// Assumes every non-line edge is a VisualSimpleArc; any other curve type would
					// leave arc null.
					VisualSimpleArc arc = elem as VisualSimpleArc;
					// same procedure with arcs
					VisualSimpleArc o = mDrawing.Factory.GetVisualSimpleArc(_polyline.LayerId, _polyline.DrawingPriority, newPoly, Matrix3x3.Identity,
						_polyline.GraphicsResource, arc.GetStartVertex(), arc.GetEndVertex(), arc.GetCenter(), arc.IsPositiveSweep);
					// set a hotspot for the handle
					o.AddHotSpot(new VisualHotSpot(o.GetMiddleVertex()));

					newPoly.AddEndingCurve(o);
				}
			}

			// the final command and execution of the command to refresh the view in the gdi control
			ReplaceElementCommand comm = new ReplaceElementCommand(_polyline, newPoly, mDrawing);
			// Swapping the whole polyline in one command keeps the split as a single undoable
			// step.
			mApplicationExecute(new BatchCommand(comm));

			Terminate();
		}
		#endregion
	}
}
