/*
 * Drives the camera from user input. A right-button drag rotates, a middle-button drag pans and
 * the wheel zooms; arrow or WASD keys rotate, or pan while Ctrl is held, and + and - zoom. Each
 * move goes through DoCameraIf, which checks the matching Enable flag and that the camera is an
 * IUserCamera, then repaints. While a rotate or pan drag is active, edge detection is switched
 * off; its earlier setting comes back when the drag ends or the tool is reset.
 */
namespace Welnevan.VisualModeler3.Tools {
    using MathF.LinearAlgebra;
    using SceneGraph;
    using System;
    using System.Windows.Forms;

    public class DefaultCameraTool : CameraTool {
        /// <summary>
        /// Position from the last mouse move; rotating and panning move the camera from this point
        /// to the new position.
        /// </summary>
        Vect2F _prevMousepos;
        bool _rotationInProgress;
        bool _panningInProgress;
        /// <summary>
        /// Edge detection setting saved when a drag begins and restored when the drag ends.
        /// </summary>
        bool _edgeDetectionWasEnabled;

        public DefaultCameraTool(VisualScene scene = null)
            : base(scene) {
        }

        /// <summary>
        /// Does nothing when the flag is off or the camera is not an IUserCamera. Otherwise it runs
        /// the action and invalidates the control so the new view is drawn.
        /// </summary>
        protected void DoCameraIf(bool condition, Action<Presentation.IUserCamera> action) {
            if (!condition) {
                return;
            }

            if (!(Control.Camera is Presentation.IUserCamera cam)) {
                return;
            }
            action.Invoke(cam);

            Control.Invalidate();
        }
        protected virtual void OnRotated() {
            OnCameraMoved?.Invoke();
        }
        protected virtual void OnPanned() {
            OnCameraMoved?.Invoke();
        }
        /// <summary>
        /// Unlike rotating and panning, zooming does not raise OnCameraMoved.
        /// </summary>
        protected virtual void OnZoomed() {
        }

        protected void DoRotate(Vect2F mousepos) {
            DoCameraIf(EnableRotate, cam => {
                cam.Rotate(_prevMousepos, mousepos);
                OnRotated();
            });
        }
        protected void DoPan(Vect2F mousepos) {
            DoCameraIf(EnablePan, cam => {
                cam.Pan(_prevMousepos, mousepos);
                OnPanned();
            });
        }
        protected void DoZoom(int delta) {
            DoCameraIf(EnableZoom, cam => {
                cam.Zoom(delta);
                OnZoomed();
            });
        }

        /// <summary>
        /// Restores edge detection only if a drag was active, so a reset outside a drag leaves the
        /// renderer setting alone. Afterwards the saved value is back to true.
        /// </summary>
        public override void Reset() {
            if (_rotationInProgress || _panningInProgress) {
                ResetEdgeDetection();
            }
            _rotationInProgress = false;
            _panningInProgress = false;
            _edgeDetectionWasEnabled = true;
            base.Reset();
        }
        protected override bool OnLeftButtonDown(Vect2F mousepos) {
            Reset();
            return base.OnLeftButtonDown(mousepos);
        }
        protected override bool OnRightButtonDown(Vect2F mousepos) {
            if (!EnableRotate) {
                return false;
            }
            // Only the first of two overlapping drags saves the setting; a second drag would
            // otherwise save the value that is already switched off.
            if (!_rotationInProgress && !_panningInProgress) {
                SwitchOffEdgeDetection();
            }
            _rotationInProgress = true;
            return base.OnRightButtonDown(mousepos);
        }
        protected override bool OnRightButtonUp(Vect2F mousepos) {
            if (!EnableRotate) {
                return false;
            }
            // Skipped when no rotation is recorded, for example on a button-up after Reset has
            // already restored the setting.
            if (_rotationInProgress) {
                ResetEdgeDetection();
            }
            _rotationInProgress = false;
            return base.OnRightButtonUp(mousepos);
        }
        protected override bool OnMiddleButtonDown(Vect2F mousepos) {
            if (!EnablePan) {
                return false;
            }
            if (!_rotationInProgress && !_panningInProgress) {
                SwitchOffEdgeDetection();
            }
            _panningInProgress = true;
            return base.OnMiddleButtonDown(mousepos);
        }
        protected override bool OnMiddleButtonUp(Vect2F mousepos) {
            if (!EnablePan) {
                return false;
            }
            if (_panningInProgress) {
                ResetEdgeDetection();
            }
            _panningInProgress = false;
            return base.OnMiddleButtonUp(mousepos);
        }
        protected override bool OnMouseMove(Vect2F mousepos, MouseButtons button) {
            // Moves to an unchanged position are skipped. The switch matches the exact button
            // value, so holding right and middle together neither rotates nor pans.
            if (_prevMousepos != mousepos) {
                switch (button) {
                    case MouseButtons.Right:
                        DoRotate(mousepos);
                        break;
                    case MouseButtons.Middle:
                        DoPan(mousepos);
                        break;
                }
            }
            // Updated on every move, even with no button held, so the next drag starts from the
            // current point.
            _prevMousepos = mousepos;
            return true;
        }
        protected override bool OnMouseWheel(int delta) {
            DoZoom(delta);
            return true;
        }
        void KeyboardPanRot(Vect2F pos) {
            if (ControlKeyPressed) {
                DoPan(pos);
            }
            else {
                DoRotate(pos);
            }
        }

        /// <summary>
        /// Steps are applied from _prevMousepos, which is not updated here, so each key press moves
        /// the camera one step from the last mouse position. Returns true even when keyboard
        /// navigation is off.
        /// </summary>
        protected override bool OnKeyDown(KeyEventArgs e) {
            if (!EnableKeyboardNavigation) {
                return true;
            }
            switch (e.KeyCode) {
                case Keys.W:
                case Keys.Up:
                    KeyboardPanRot(_prevMousepos + Vect2F.UnitY * KeyboardNavigationStep);
                    break;
                case Keys.S:
                case Keys.Down:
                    KeyboardPanRot(_prevMousepos - Vect2F.UnitY * KeyboardNavigationStep);
                    break;
                case Keys.A:
                case Keys.Left:
                    KeyboardPanRot(_prevMousepos + Vect2F.UnitX * KeyboardNavigationStep);
                    break;
                case Keys.D:
                case Keys.Right:
                    KeyboardPanRot(_prevMousepos - Vect2F.UnitX * KeyboardNavigationStep);
                    break;
                case Keys.Add:
                    DoZoom(KeyboardNavigationStep);
                    break;
                case Keys.Subtract:
                    DoZoom(-KeyboardNavigationStep);
                    break;
            }
            return true;
        }

        void SwitchOffEdgeDetection() {
            // The current value is saved before it is switched off, so ResetEdgeDetection can put
            // it back.
            _edgeDetectionWasEnabled = Renderer.RenderingSettings.EdgeDetectionEnabled;
            Renderer.RenderingSettings.EdgeDetectionEnabled = false;
            Control.Invalidate();
        }
        void ResetEdgeDetection() {
            Renderer.RenderingSettings.EdgeDetectionEnabled = _edgeDetectionWasEnabled;
            Control.Invalidate();
        }
    }
}
