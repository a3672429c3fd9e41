/*
 * Lets the user place a circular arc with clicks. When the tool activates, the first endpoint is
 * expected in `_firstPoint`. The next left click fixes the second endpoint and a predicted center,
 * and the click after that commits an arc through both endpoints and that last point. `_state`
 * drives both `OnLeftButtonDown` and `DrawFeedback`, so the preview always matches what the next
 * click will do. Backspace steps back one state through `Rollback`, and Escape ends the tool
 * through `Terminate`.
 */
using System;
using System.Windows.Forms;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.Commands;
using VisualDrawing.Commands;


namespace GdiDrawingControl.CadDrawing
{
	public class CDArcTool : CadDrawingTool
	{
		public const CDTools DefaultType = CDTools.Arc;
		public const string DefaultName = "Arc";

		/// <summary>
		/// Only `StartPointObtained` and `MidPointObtained` react to clicks and feedback;
		/// `FinishedInput` is set just before the tool ends.
		/// </summary>
		private State _state;
		private Vect2 _secondPoint;
		/// <summary>
		/// Center predicted at the second click; it is used only for the cross marker during the
		/// last step, never for the committed arc.
		/// </summary>
		private Vect2 _arcCenter;


		public CDArcTool(VisualDrawingTool.ApplicationExecute appExec)
			: base(appExec)
		{
			_name = DefaultName;
			_type = CDTools.Arc;
		}


		internal override void OnActivate()
		{
			_state = State.StartPointObtained;
		}


		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);
			var actPt = ActualMouseposWorld;
			switch (_state)
			{
				case State.StartPointObtained:
					// describe the arc by its endpoints and a point on it. first obtain the second endpoint
					_secondPoint = actPt;


					// predict the arc center from the halfway vector between both endpoints
					Vect2 hwv = Vect2.HalfwayVector(_firstPoint, _secondPoint);
					int sign = Math.Sign(_secondPoint.y - _firstPoint.y);
					// Offsets `_firstPoint + hwv` perpendicular to hwv by twice its length, on the
					// side picked by sign. With the first point at the origin, hwv = (2,1) and the
					// second point above the first, the center is (0+2+2, 0+1-4) = (4,-3). When
					// both points share a y value, sign is 0 and the center falls exactly at
					// `_firstPoint + hwv`.
					_arcCenter = new Vect2(_firstPoint.x + hwv.x + hwv.y * 2.0 * sign, _firstPoint.y + hwv.y + hwv.x * 2.0 * -sign);

					_state = State.MidPointObtained;
					break;
				case State.MidPointObtained:

					// construct the arc through both endpoints and the last clicked point
					Vect2 lastSample = actPt;

					// The committed arc does not use `_arcCenter`; the two endpoints and the last
					// clicked point alone define it.
					AddElementCommand cmd = new AddElementCommand(mDrawing.Factory.GetVisualSimpleArc(
						_layer,
						_drawingPriority,
						null,
						Matrix3x3.Identity
						, LineRsc,
						_firstPoint,
						_secondPoint,
						lastSample), mDrawing, false);

					// The add is run through the application callback, wrapped in a
					// `BatchCommand`, rather than applied to the drawing directly.
					mApplicationExecute(new BatchCommand(cmd));

					mControl.Refresh();

					_state = State.FinishedInput;
					this.Terminate();
					break;
			} /* switch */
		}


		public override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
			{
				this.Terminate();
			}
			else if (e.KeyCode == Keys.Back)
			{
				this.Rollback();
			}
		}

		public override void DrawFeedback()
		{
			base.DrawFeedback();
			switch (_state)
			{
				case State.StartPointObtained:
					Vect2 pt = ActualMouseposWorld; // actual mouse position
					// disallow degeneracy
					if (ApproximateComparer.Default.Equals(ref pt, ref _firstPoint) || ApproximateComparer.Default.Equals(ref pt, ref _secondPoint))
						break;

					// construct the segment arc and compute the predicted arc center
					Vect2 hwv = Vect2.HalfwayVector(_firstPoint, pt);
					int sign = Math.Sign(pt.y - _firstPoint.y);
					Vect2 predictedCenter = new Vect2(_firstPoint.x + hwv.x + hwv.y * 2.0 * sign,
						_firstPoint.y + hwv.y + hwv.x * 2.0 * -sign);

					// The last argument is the sweep flag. It is true when the mouse lies at a
					// greater angle around the predicted center than the first point does.
					VisualDrawingElement feedback1 = mDrawing.Factory.GetVisualSimpleArc(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackStrongRsc, _firstPoint, pt, predictedCenter, ApproximateComparer.Default.IsGreater(Vect2.GetAngle(pt - predictedCenter), Vect2.GetAngle(_firstPoint - predictedCenter)));

					// A dot with a fresh Guid is built on every redraw only to mark the predicted
					// center as a small cross of size 3.
					mDrawing.Factory.GetVisualDot(Guid.NewGuid(), _layer, _drawingPriority, LineRsc, predictedCenter, VisualDot.DotType.SmallCross, 3).Draw(Device);
					feedback1.Draw(this.Device);

					break;
				case State.MidPointObtained:
					pt = ActualMouseposWorld; // actual mouse position
					// disallow degeneracy
					if (ApproximateComparer.Default.Equals(ref pt, ref _firstPoint) || ApproximateComparer.Default.Equals(ref pt, ref _secondPoint))
						break;
					var elementSimpleArc = mDrawing.Factory.GetVisualSimpleArc(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackStrongRsc, _firstPoint, _secondPoint, pt);

					// The cross still marks the center predicted at the second click, not the
					// center of the arc being previewed.
					mDrawing.Factory.GetVisualDot(Guid.NewGuid(), _layer, _drawingPriority, LineRsc, _arcCenter, VisualDot.DotType.SmallCross, 3).Draw(Device);
					elementSimpleArc.Draw(Device);
					break;
			} /* switch */
		}
		protected override void Terminate()
		{
			// Resets the first endpoint and the state before the base class ends the tool.
			_firstPoint = Vect2.Zero;
			_state = State.FinishedInput;
			base.Terminate();
		}

		protected void Rollback()
		{
			switch (_state)
			{
				// Before the second endpoint there is nothing to step back to within this tool, so
				// Backspace ends it.
				case State.StartPointObtained:
					this.Terminate();
					break;
				case State.MidPointObtained:
					// Clears the second endpoint and predicted center so that the next click picks
					// them again.
					_arcCenter = Vect2.Zero;
					_secondPoint = Vect2.Zero;
					_state = State.StartPointObtained;
					break;
				// Any value outside the three states throws; `FinishedInput` is a no-op.
				default:
					throw new ArgumentOutOfRangeException("Invalid state for CDArcTool");
				case State.FinishedInput:
					break;
			}
		}

		private enum State
		{
			StartPointObtained,
			MidPointObtained,
			FinishedInput
		};

	}
}
