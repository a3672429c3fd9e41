/*
 * Interactive tool for positioning photo placements in the scene, marked obsolete so any use fails
 * to compile. Button-down handlers call Pick, which either starts dragging a control point of the
 * current selection or clears it. Mouse move then acts by state: moving the placement across a
 * horizontal plane, dragging a control point and rematching the camera, or rotating it. The wheel
 * moves it along the eye ray. _lastHit is the shared state: the selected placement plus the pose
 * and grab point captured at hit time.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Appearance;
using System.Windows.Forms;
using Welnevan.VisualModeler3.Utils.PhotoMatching;
using Welnevan.VisualModeler3.Utils.PhotoMatching.P3P;

namespace Welnevan.VisualModeler3.Utils
{
	[Obsolete("Replaced by PhotoMatchingTool17", true)]
	public class PhotoMatching3DTool : GraphicsControlTool
	{
		private enum State
		{
			Idle_EmptySelection,
			Idle_Selection,
			Translating_Node,
			Translating_PointPair,
			Rotating
		}

		private State _currentState;
		/// <summary>
		/// Snapshot of a grab: the original translation and orientation are kept so drags apply
		/// motion relative to the start, not the last frame. The incidence plane is horizontal
		/// (normal UnitY) through the placement's position, and the point of incidence is where the
		/// pick ray meets it.
		/// </summary>
		private class Hit
		{
			public CompositeTransform3D CurrentTransform => Placement.Transform;
			public Vect3 OriginalPosition { get; }
			public Quat OriginalOrientation { get; }
			public Vect3 PointOfIncidence { get; }
			public Plane3 PlaneOfIncidence { get; }
			public PhotoPlacement3D Placement { get; }

			/// <summary>
			/// A new object on each read, with null Placement and default members.
			/// </summary>
			public static Hit Empty => new Hit(null, default(Ray3));
			public Hit(PhotoPlacement3D placement, Ray3 ray)
			{
				Placement = placement;
				if (placement != null)
				{
					OriginalPosition = placement.Transform.Translation;
					OriginalOrientation = placement.Transform.Quaternion;
					PlaneOfIncidence = new Plane3(placement.Transform.Translation, Vect3.UnitY);
					PointOfIncidence = IntersectionUtil.Intersect(ray, PlaneOfIncidence, ref ApproximateComparer.Default).GetVect3();
				}
			}
		}
		private Hit _lastHit = Hit.Empty;

		protected IVisualNodePlacementCollection _placements;
		/// <summary>
		/// Null whenever nothing is selected, since Hit.Empty has no placement.
		/// </summary>
		public PhotoPlacement3D Selection => _lastHit?.Placement;

		public PhotoMatchingToolSettings Settings { get; }
		private ApproximateComparerF _controlPointApx;
		/// <summary>
		/// Fixed tolerance passed to each camera rematch during a control point drag.
		/// </summary>
		private ApproximateComparer _matrixDecompositionApx = new ApproximateComparer(0.0066);

		public PhotoMatching3DTool(VisualScene scene, IVisualNodePlacementCollection placements,
			PhotoMatchingToolSettings customSettings = null) : base(scene)
		{
			_placements = placements;
			Settings = (customSettings ?? new PhotoMatchingToolSettings());
			// The hit tolerance for TrySelectControlPoint comes from UnselectedControlPointRadius.
			_controlPointApx = new ApproximateComparerF((float)Settings.UnselectedControlPointRadius);
		}

		protected override void DrawFeedbackCore()
		{
			// Idle_EmptySelection draws nothing; in Translating_PointPair only the point at
			// SelectedControlPointIndex is drawn as selected.
			switch (_currentState)
			{
				case State.Idle_Selection:
				case State.Translating_Node:
				case State.Rotating:
					foreach (PointPair pp in _lastHit.Placement.ControlPoints)
					{
						DrawCircle(PresentationUtils.ProjectToViewport(Control.Renderer, (Vect3F)pp.WorldPosition));
					}
					break;
				case State.Translating_PointPair:
					for (int i = 0; i < _lastHit.Placement.ControlPoints.Length; ++i)
					{
						var screenPos = PresentationUtils.ProjectToViewport(Control.Renderer, (Vect3F)_lastHit.Placement.ControlPoints[i].WorldPosition);
						if (i == _lastHit.Placement.SelectedControlPointIndex)
						{
							DrawCircle(screenPos, true);
						}
						else
						{
							DrawCircle(screenPos);
						}
					}
					break;
			}
		}

		protected override bool OnLeftButtonDown(Vect2F mousepos)
		{
			// A click the base class handles stops here, before any picking.
			if (base.OnLeftButtonDown(mousepos))
				return true;
			switch (_currentState)
			{
				case State.Idle_EmptySelection:
				case State.Idle_Selection:
					Pick(mousepos, true);
					DrawFeedback();
					break;
			}
			return true;
		}

		protected override bool OnRightButtonDown(Vect2F mousepos)
		{
			if (base.OnRightButtonDown(mousepos))
				return true;
            switch (_currentState)
			{
				case State.Idle_EmptySelection:
				case State.Idle_Selection:
					// With leftButton false, Pick cannot start a control point drag, so a right
					// click clears the selection.
					Pick(mousepos, false);
					DrawFeedback();
					break;
			}
			return true;
		}

		protected override bool OnLeftButtonUp(Vect2F mousepos)
		{
			if (base.OnLeftButtonUp(mousepos))
				return true;
			// Releasing ends any drag but keeps the selection; an empty selection stays empty.
			if (_currentState != State.Idle_EmptySelection)
			{
				_currentState = State.Idle_Selection;
			}
			DrawFeedback();
			return true;
		}
		protected override bool OnRightButtonUp(Vect2F mousepos)
		{
			if (base.OnRightButtonUp(mousepos))
				return true;
			
			if (_currentState != State.Idle_EmptySelection)
			{
				_currentState = State.Idle_Selection;
			}
			DrawFeedback();
			return true;
		}

		protected override bool OnMouseWheel(int delta)
		{
			if (delta == 0 || _currentState == State.Idle_EmptySelection)
				return true;
			Vect3 eyeLoc = (Vect3) Renderer.Camera.EyeLocation;
			Ray3 viewRay = new Ray3(eyeLoc, _lastHit.CurrentTransform.Translation - eyeLoc);
			double paramFromPoint = viewRay.GetParameterFromPoint(_lastHit.CurrentTransform.Translation);
			// Scaling the ray parameter moves the placement farther (wheel back, 1.1) or nearer
			// (0.9) along the eye ray, e.g. 10 units from the eye becomes 11 or 9.
			Vect3 newTranslation = viewRay.GetPointFromParameter(paramFromPoint * (delta < 0 ? 1.1 : 0.9));
			_lastHit.Placement.Transform = _lastHit.CurrentTransform.CreateModified(newTranslation);
			DrawFeedback();
			return true;
		}

		protected override bool OnMouseMove(Vect2F mousepos, MouseButtons buttons)
		{
			CompositeTransform3D newTransform;
			switch (_currentState)
			{
				case State.Idle_EmptySelection:
				case State.Idle_Selection:
					return true;
				case State.Translating_Node:
					// If the pick ray misses the plane, as when parallel to it, the move is
					// ignored. The new position is the original plus the motion of the incidence
					// point, so the grab offset is kept.
					if (!IntersectionUtil.Intersect((Ray3) Renderer.PickRay(mousepos), _lastHit.PlaneOfIncidence, ref ApproximateComparer.Default).TryGetVect3(out var newPointOfIncidence))
						return true;
					Vect3 difference = (newPointOfIncidence - _lastHit.PointOfIncidence);
					newTransform = _lastHit.CurrentTransform.CreateModified(_lastHit.OriginalPosition + difference);
					break;
				case State.Translating_PointPair:
					// Moves the selected control point to the mouse and solves the camera again
					// before the best matching is read.
					_lastHit.Placement.UpdateControlPointAndMatchCamera(mousepos, _lastHit.CurrentTransform, _matrixDecompositionApx);
					CameraMatchingData match = _lastHit.Placement.TryGetBestMatching();
					// Without a usable matching the placement keeps its current transform.
					if (match?.CalibratedWorldTransform == null)
						return true;

					_lastHit.Placement.ApplyCameraMatching(match);

					// The placement gets a duplicate of the calibrated transform rather than the
					// matching's own instance.
					newTransform = match.CalibratedWorldTransform.DuplicateMe();
					break;
				case State.Rotating:
					// Motion is measured from mouse-down: vertical feeds pitch, horizontal feeds
					// roll, yaw stays 0, and the result is composed onto OriginalOrientation so it
					// does not drift with the number of events.
					Vect2F motion = mousepos - MouseDownPos;
					Quat rotation = _lastHit.OriginalOrientation *
					                Quat.RotationYawPitchRoll(0, motion.y * Settings.RotationSensitivity,
						                motion.x * Settings.RotationSensitivity);

					newTransform = _lastHit.CurrentTransform.CreateModified(rotation.Axis.Normalized, rotation.Angle);
					break;
				default:
					throw new InvalidOperationException("The tool is in an invalid state: " +
					                                    _currentState.ToString());
			}

			if (newTransform == null)
				return true;
			_lastHit.Placement.Transform = newTransform;
			DrawFeedback();
			return true;
		}

		protected override bool OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.T)
			{
				var pp = _lastHit?.Placement;
				if (pp?.ActiveCameraMatching == null)
					return true;
				// T cycles the active matching; with three valid matchings, index 2 wraps to 0. An
				// active matching missing from the list is left as is.
				int idx = Array.IndexOf(pp.AllValidCameraMatchings, pp.ActiveCameraMatching);
				if (idx < 0)
					return true;
				idx = (idx + 1) % pp.AllValidCameraMatchings.Length;
				pp.ApplyCameraMatching(pp.AllValidCameraMatchings[idx]);
				DrawFeedback();
			}
			return true;
		}

		protected override bool OnResized(Vect2F oldSize, Vect2F newSize)
		{
			return true;
		}

		protected override void OnDetaching()
		{
			// Clearing on detach removes the selection modifier so no highlight is left behind.
			ClearSelection();
		}

		protected override void OnDetached()
		{
		}

		protected override bool OnKeyUp(KeyEventArgs e)
		{
			// Delete drops only the selection, then commits and repaints.
			if (e.KeyCode == Keys.Delete && _currentState != State.Idle_EmptySelection)
			{
				ClearSelection();
				Scene.CommitChanges();
				Control.Invalidate();
			}
			return base.OnKeyUp(e);
		}

		public event Action SelectionChanged;
		private void Pick(Vect2F mousepos, bool leftButton)
		{
			// Only a left click on a control point of the current selection starts a drag.
			// Anything else drops the selection, with ClearSelection told not to fire, so
			// SelectionChanged is raised once here.
			if (leftButton && _currentState == State.Idle_Selection &&
			    _lastHit.Placement.TrySelectControlPoint(mousepos, ref _controlPointApx))
			{
				_currentState = State.Translating_PointPair;
			}
			else
			{
				ClearSelection(false);
				SelectionChanged?.Invoke();
			}
		}

		public void OnFOVChanged()
		{
			if (IsAttached)
			{
				DrawFeedback();
			}
		}

		private void DrawCircle(Vect2 dest, bool selected = false)
		{
			var c = Settings.CreateFeedbackCircle(dest, selected);
			FeedbackGroup.Add(c);
		}

		public void ClearSelection(bool fireEvent = true)
		{
			// The selection modifier is unregistered before the hit is replaced, while the old
			// placement is still reachable.
			var oldPlacement = _lastHit.Placement;
			if (oldPlacement != null)
			{
				oldPlacement.Visualization.TryGetInternalAppearance()?.UnregisterGlobalModifier(Settings.SelectionModifier);
			}
			_lastHit = Hit.Empty;
			_currentState = State.Idle_EmptySelection;
			if (fireEvent)
			{
				SelectionChanged?.Invoke();
			}
			FeedbackGroup.Clear();
		}
	}
}
