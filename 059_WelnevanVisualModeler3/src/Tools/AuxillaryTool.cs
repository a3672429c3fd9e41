/*
 * Mirrors raw mouse and keyboard events into the InputState object owned by the attached control,
 * so other code can read which buttons and modifier keys are held and where the pointer was. The
 * state reference is cached on attach and cleared on detach, so the handlers may only run between
 * those two calls. Button and key handlers set a flag on press and clear it on release, and every
 * handler returns true.
 */
using Welnevan.Utils;
using Welnevan.MathF.LinearAlgebra;
using System.Windows.Forms;

namespace Welnevan.VisualModeler3.Tools {
	internal class AuxillaryTool : GraphicsControlTool {
		private InputState _inputState;

		#region Construction and Destruction

		public AuxillaryTool() : base(null) {
		}

		#endregion

		#region Implementation

		protected override void OnAttached() {
			// Caches the control's shared state object; every handler below dereferences this
			// field, so a handler called before attach or after detach would throw.
			_inputState = Control.InputState;
		}

		protected override void OnDetached() {
			_inputState = null;
		}

		protected override bool OnLeftButtonDown(Vect2F mousepos) {
			_inputState.MouseButtons |= MouseButtons.Left;
			// Each button-down records where the press happened; button-up leaves the position
			// alone, so it always holds the most recent press.
			_inputState.MouseDownPos = mousepos;
			return true;
		}
		protected override bool OnLeftButtonUp(Vect2F mousepos) {
			_inputState.MouseButtons &= ~MouseButtons.Left;
			return true;
		}
		protected override bool OnRightButtonDown(Vect2F mousepos) {
			_inputState.MouseButtons |= MouseButtons.Right;
			_inputState.MouseDownPos = mousepos;
			return true;
		}
		protected override bool OnRightButtonUp(Vect2F mousepos) {
			_inputState.MouseButtons &= ~MouseButtons.Right;
			return true;
		}
		protected override bool OnMiddleButtonDown(Vect2F mousepos) {
			_inputState.MouseButtons |= MouseButtons.Middle;
			_inputState.MouseDownPos = mousepos;
			return true;
		}
		protected override bool OnMiddleButtonUp(Vect2F mousepos) {
			_inputState.MouseButtons &= ~MouseButtons.Middle;
			return true;
		}
		protected override bool OnMouseMove(Vect2F mousepos, MouseButtons button) {
			// Buttons reported during a move are only ORed in; they are cleared solely by the
			// matching button-up handler.
			_inputState.MouseButtons |= button;
			_inputState.LastMousePos = mousepos;
			return true;
		}
		protected override bool OnDragOver(Vect2F mousepos, DragEventArgs e) {
			_inputState.LastMousePos = mousepos;
			return true;
		}

		protected override bool OnKeyDown(KeyEventArgs e) {
			
			// Keys.Menu is the WinForms code for Alt; the three modifier keys map one-to-one onto
			// AuxKeys flags.
			if (e.KeyCode == Keys.Menu) 
				_inputState.AuxKeys |= AuxKeys.Alt;

			if (e.KeyCode == Keys.ControlKey) 
				_inputState.AuxKeys |= AuxKeys.Control;

			if (e.KeyCode == Keys.ShiftKey) 
				_inputState.AuxKeys |= AuxKeys.Shift;

			return true;
		}

		protected override bool OnKeyUp(KeyEventArgs e) {
			
			if (e.KeyCode == Keys.Menu) 
				_inputState.AuxKeys &= ~AuxKeys.Alt;
			
			if (e.KeyCode == Keys.ControlKey) 
				_inputState.AuxKeys &= ~AuxKeys.Control;

			if (e.KeyCode == Keys.ShiftKey) 
				_inputState.AuxKeys &= ~AuxKeys.Shift;

			return true;
		}

		#endregion

	}
}
