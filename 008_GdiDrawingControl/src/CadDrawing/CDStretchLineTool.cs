/*
 * Replaces a line with a stretched copy. On activation it picks which endpoint stays fixed, then
 * tracks the cursor and draws feedback, with Shift keeping the point on the line's own direction.
 * On the click it swaps the old line for one running from the fixed point to the clicked point,
 * through a single batch command, and then ends the tool.
 */
using System;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing
{
	/// <summary>
	/// A <see cref="CadDrawingTool"/> that implements a tool that stretches a line with respect to a fixed point.
	/// </summary>
	public class CDStretchLineTool : CadDrawingTool
	{
		#region Fields
		/// <summary>
		/// The endpoint that does not move. It is set once in OnActivate and then used by both the
		/// feedback drawing and the placement.
		/// </summary>
		protected Vect2 _fixPoint;
		protected VisualLine _line;
		#endregion

		#region Properties
		public VisualLine Line
		{
			get { return _line; }
			set { _line = value; }
		}
		#endregion

		#region Constructors
		public CDStretchLineTool(ApplicationExecute appExec)
			: base(appExec)
		{
			_name = "Stretch line";
			_type = CDTools.StretchLine;
		} 
		#endregion

		#region Overridden Methods
		internal override void OnActivate()
		{
			base.OnActivate();
			// The test runs in device space, so the 5-unit grab tolerance does not change with
			// zoom. If the line start lies closer than 5 units to the first point, the start is
			// being dragged and the end stays fixed. At exactly 5, for example start (100,100) and
			// first point (103,104), the start stays fixed.
			var vect = Device.TransformToDevice.HomogeneTransform(_line.StartVertex) - Device.TransformToDevice.HomogeneTransform(_firstPoint);
			_fixPoint = vect.Length < 5.0 ? _line.EndVertex : _line.StartVertex;
		}

		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);

			Vect2 pt = ActualMouseposWorld;
			// With Shift held, the point is projected onto the line of the original segment, so
			// the stretched line keeps its direction.
			if (this.GdiDrawingControl.ShiftKeyPressed)
				pt = pt.ProjectToLine(new LineSegment2(_line.StartVertex, _line.EndVertex));

			HandleButtonDown(pt);
		}

		public override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.KeyCode == Keys.Escape)
				this.Terminate();
		}

		public override void DrawFeedback()
		{
			base.DrawFeedback();

			var mouse = ActualMouseposWorld;
			if (this.GdiDrawingControl.ShiftKeyPressed)
				mouse = mouse.ProjectToLine(new LineSegment2(_line.StartVertex, _line.EndVertex));

			if (!ApproximateComparer.Default.Equals(ref mouse, ref _fixPoint))
			{
				VisualLine temp = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackStrongRsc,
					_fixPoint, mouse);
				temp.Draw(mControl.Device);
			}
			// The dotted line only shows when the Shift projection has moved the point away from
			// the real cursor.
			if (!ApproximateComparer.Default.Equals(ref mouse, ActualMouseposWorld))
			{
				VisualLine temp = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackDottedRsc,
					mouse, ActualMouseposWorld);
				temp.Draw(mControl.Device);
			}
		}
		#endregion

		#region Methods
        internal override void HandleButtonDown(Vect2 point)
		{
			// A click on the fixed point would make a zero-length line, so nothing is replaced,
			// but the tool still terminates.
			if (!(ApproximateComparer.Default.Equals(ref point, ref _fixPoint)))
			{
				VisualLine newLine = mDrawing.Factory.GetVisualLine(_line.LayerId, _line.DrawingPriority, null, Matrix3x3.Identity, _line.GraphicsResource,
					_fixPoint, point);
				newLine.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));

				ReplaceElementCommand comm = new ReplaceElementCommand(_line, newLine, mDrawing);
				mApplicationExecute(new BatchCommand(comm));
			}

			Terminate();
		}
		#endregion
	}
}
