/*
 * Lets the user calibrate the renderer's camera from four known 3D points, a center and three
 * apexes, by dragging their on-screen handles. The points are projected into viewport coordinates,
 * the handles are hit-tested on mouse-down and moved on mouse-move, and each move calls Match.
 * Match passes the center, two apexes and a verification apex, with their 2D positions, to
 * P3PCalibrator. It then reprojects the 3D points through the renderer's camera, redraws, and
 * raises OnCameraCalibrated. The apex roles are reshuffled on each grab so the dragged apex is
 * never the verification apex.
 */
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Shapes;
using Welnevan.VisualModeler3.Tools;
using System;
using System.Windows.Forms;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.P3P
{
	public class SimpleP3PCameraMatchingTool : DefaultCameraTool
	{
		#region Internal

		private enum State
		{
			Standby,
			MovingCenter,
			MovingApex
		}

		private State _state;
		/// <summary>
		/// Index 0 is the center and 1 to 3 are the apexes; _points2d holds their viewport
		/// projections in the same order.
		/// </summary>
		private readonly Vect3F[] _points3d;
		private Vect2F[] _points2d;
		public float ApexRadius {get; set;}
		/// <summary>
		/// The three role indices always hold a permutation of 1, 2 and 3; the verification apex is
		/// drawn blue and passed last to the calibrator.
		/// </summary>
		private int _verificationApexIdx = 1;
		private int _lastApexIdx1 = 3;
		private int _lastApexIdx2 = 2;
		private int _movedIdx = -1;
		/// <summary>
		/// Snapshot of all four handles taken at mouse-down, so a center drag shifts every handle
		/// by the total mouse offset instead of adding up per-event deltas.
		/// </summary>
		private readonly Vect2F[] _startPositions = new Vect2F[4];
		public Action OnCameraCalibrated;

		#endregion

		public SimpleP3PCameraMatchingTool(VisualScene scene, Vect3F center, Vect3F p1, Vect3F p2, Vect3F p3,
			float apexRadius = 5.0f) : base(scene)
		{
			_points3d = new[] { center, p1, p2, p3 };
			ApexRadius = apexRadius;
		}

		private void ProjectPoints()
		{
			var center2d = PresentationUtils.ProjectToViewport(Control.Renderer, _points3d[0]);
			var apex2d1 = PresentationUtils.ProjectToViewport(Control.Renderer, _points3d[1]);
			var apex2d2 = PresentationUtils.ProjectToViewport(Control.Renderer, _points3d[2]);
			var apex2d3 = PresentationUtils.ProjectToViewport(Control.Renderer, _points3d[3]);
			_points2d = new[] { center2d, apex2d1, apex2d2, apex2d3 };
		}

		protected override bool OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.M)
			{
				Match();
			}

			return true;
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			Refresh();
		}

		/// <summary>
		/// Needs _points2d, which Refresh fills, first on attach. With refresh, handles are
		/// recomputed from the 3D points through the camera as it stands after the solve, rather
		/// than left at the dragged positions.
		/// </summary>
		public void Match(bool refresh = true)
		{
			P3PCalibrator.MatchCamera(Control.Renderer,
				_points3d[0], _points3d[_lastApexIdx1], _points3d[_lastApexIdx2], _points3d[_verificationApexIdx],
				_points2d[0], _points2d[_lastApexIdx1], _points2d[_lastApexIdx2], _points2d[_verificationApexIdx]);
			if (refresh)
			{
				Refresh();
			}

			OnCameraCalibrated?.Invoke();
		}

		protected override void DrawFeedbackCore()
		{
			RedrawFeedback();
		}

		private void RedrawFeedback()
		{
			// Clearing first keeps handles from piling up across redraws.
			FeedbackGroup.Clear();
			DrawCircle(_points2d[0], Vect4F.Black);
			DrawApex(1);
			DrawApex(2);
			DrawApex(3);
			
			Vect2F truth = new Vect2F(ApexRadius, ApexRadius);
			Rectangle debugRect = new Rectangle(2 * ApexRadius, 2 * ApexRadius, Materials.Green);
			debugRect.Transform.Translation =  truth - _points2d[0];
			FeedbackGroup.Add(debugRect);
			Scene.CommitChanges();
		}

		private void DrawApex(int toIdx)
		{
			DrawArrow(toIdx, toIdx != _verificationApexIdx ? Vect4F.Red : Vect4F.Blue);	
		}
		
		private void DrawArrow(int idx, Vect4F color)
		{
			// The circle is pulled back toward the center by half the radius: with ApexRadius 5
			// and an apex 100 px right of the center, the offset is (2.5, 0) and the arrow ends
			// 97.5 px out.
			var offset = (_points2d[idx] - _points2d[0]).Normalized * 0.5f * ApexRadius;
			var fromCenter = _points2d[idx] - offset;
			Line2D p1Arrow = new Line2D(_points2d[0], fromCenter, color);
			FeedbackGroup.Add(p1Arrow);
			DrawCircle(fromCenter, color);
		}

		private void DrawCircle(Math.LinearAlgebra.Vect2 dest, Vect4F color, float mul = 1.0f)
		{
			Circle c = new Circle(ApexRadius * mul, 32, new VisualMaterial() { DiffuseColor = color.XYZ });
			c.Transform.Translation = dest;
			FeedbackGroup.Add(c);
		}

		protected override bool OnResized(Vect2F oldSize, Vect2F newSize)
		{
			// A new viewport size changes the projection, so handles are recomputed before
			// redrawing.
			ProjectPoints();
			RedrawFeedback();
			return true;
		}

		protected override bool OnLeftButtonDown(Vect2F pMousepos)
		{
			if (_state == State.Standby)
			{
				// Hit apex?
				for (int i = 0; i < 4; ++i)
				{
					// Indices are tested in order with the center first, so where handles overlap
					// the lowest index wins and the loop stops at the first hit.
					if (Math.LinearAlgebra.Vect2.Distance(_points2d[i], pMousepos) <= ApexRadius)
					{
						_movedIdx = i;
						_state = _movedIdx == 0 ? State.MovingCenter : State.MovingApex;
						// These updates leave the grabbed apex in _lastApexIdx1. From the initial
						// roles (verification 1, last 3 and 2), grabbing apex 1 gives verification
						// 2 and last 1 and 3; grabbing apex 2 instead swaps the last pair to 2 and
						// 3.
						if (_movedIdx == _verificationApexIdx)
						{
							// Rotate the roles of the three apexes
							int temp = _verificationApexIdx;
							int temp2 = _lastApexIdx1;
							_verificationApexIdx = _lastApexIdx2;
							_lastApexIdx1 = temp;
							_lastApexIdx2 = temp2;
						} else if (_movedIdx == _lastApexIdx2)
						{
							// Swap 2nd and 3rd
							int temp = _lastApexIdx1;
							_lastApexIdx1 = _lastApexIdx2;
							_lastApexIdx2 = temp;
						}
						// Taken on every grab, though only a center drag reads it.
						_points2d.CopyTo(_startPositions, 0);
						break;
					}
				}
			}
			
			return true;
		}

		public void Refresh()
		{
			ProjectPoints();
			DrawFeedback();
		}

		protected override bool OnMouseWheel(int delta)
		{
			base.OnMouseWheel(delta);
			Refresh();
			return true;
		}

		private PerspectiveCamera Camera => (PerspectiveCamera)Control.Camera;
		/// <summary>
		/// The Camera cast throws if the control's camera is not a PerspectiveCamera. Rematching
		/// keeps the 2D handles where they are and solves again for the new field of view.
		/// </summary>
		public void SetFieldOfView(double fovyInRadians)
		{
			Camera.FovY = (float) fovyInRadians;
			Match();
		}

		protected override bool OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
		{
			switch (_state)
			{
				case State.MovingCenter:
					// Offset from the center's mouse-down position, applied to all four start
					// positions.
					var shift = pMousepos - _startPositions[0];
					for (var i = 0; i < 4; i++)
					{
						_points2d[i] = _startPositions[i] + shift;
					}
					Match();
					break;
				case State.MovingApex:
					// Only the grabbed handle moves; the other three keep their positions for the
					// solve.
					_points2d[_movedIdx] = pMousepos;
					Match();
					break;
				default:
					base.OnMouseMove(pMousepos, pButton);
					// Right or middle dragging goes to the base handler, which can change the
					// view, so handles are reprojected.
					if (RightMouseButtonPressed || MiddleMouseButtonPressed)
					{
						Refresh();
					}
					break;
			}

			return true;
		}

		protected override bool OnLeftButtonUp(Vect2F pMousepos)
		{
			// Any release ends a drag.
			_state = State.Standby;
			return true;
		}
	}
}
