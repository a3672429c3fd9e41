/*
 * A base dialog holding a float Value that cancels itself when Escape is pressed or when it loses
 * activation, and sets escaping so subclasses can tell a cancel happened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FwkEditor3D.Forms.Dimensions {
	public class AbstractDimensionForm : System.Windows.Forms.Form {
		private const uint WM_NCACTIVATE = 0x0086;
		private Rectangle _parentRectangle;
		protected bool escaping = false;
		protected bool keyEnter = false;

		public float Value { get; set; }
		
		
		public AbstractDimensionForm() {
		}
		
		public AbstractDimensionForm(Rectangle parentRect) {
			this._parentRectangle = parentRect;
		}
		
		
		protected virtual void UpdateLabels() {
		}
		
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			bool returnValue = false;
			if (keyData == (Keys.Escape)) {
				escaping = true;
				this.DialogResult = DialogResult.Cancel;
				returnValue = true;
			}
			// Escape is reported as handled, while other keys pass to the base handling.
			return returnValue || base.ProcessCmdKey(ref msg, keyData);
		}
		
		protected override void WndProc(ref Message m) {
			// A zero WParam means the window is being deactivated, so clicking away cancels unless
			// keyEnter is set.
			if (m.Msg == WM_NCACTIVATE && (m.WParam == IntPtr.Zero) && !keyEnter) {
				escaping = true;
				this.DialogResult = DialogResult.Cancel;
			}
			base.WndProc(ref m);
		}
	}
}
