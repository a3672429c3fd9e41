using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Vect3F = Welnevan.MathF.LinearAlgebra.Vect3F;

namespace Welnevan.VisualModeler3.Tools {
	public class CameraTool : GraphicsControlTool {
		#region Construction and destruction

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CameraTool(VisualScene scene = null) : base(scene) {
			this.EnableZoom = true;
			this.EnableRotate = true;
			this.EnablePan = true;
			
			this.EnableKeyboardNavigation = true;
			// Value is in navigation steps per keystroke, as described below.
			this.KeyboardNavigationStep = 3;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Enables or disables zooming. Defaults to true.
		/// </summary>
		public bool EnableZoom { get; set; }
		/// <summary>
		/// Enables or disables rotation. Defaults to true.
		/// </summary>
		public bool EnableRotate { get; set; }
		/// <summary>
		/// Enables or disables uniform panning (panning in x and y at the same time). Defaults to true.
		/// </summary>
		public bool EnablePan { get; set; }
		/// <summary>
		/// Enables or disables keyboard navigation (arrow keys for pan and rotate). Defaults to true.
		/// </summary>
		public bool EnableKeyboardNavigation { get; set; }
		/// <summary>
		/// Pan distance with each arrow keystroke. Defaults to 3.
		/// </summary>
		public int KeyboardNavigationStep { get; set; }
		/// <summary>
		/// A public field, not an event, so assigning to it replaces any previous handler.
		/// </summary>
		public Action OnCameraMoved;
		#endregion
	}
	
	public class HackyCameraTool : DefaultCameraTool
	{
		#region Implementation
		
		protected override bool OnMouseWheel(int delta)
		{
			// Zooming in is refused once the eye's z falls below 0.03; zooming out is always
			// passed on.
			if (delta > 0 && Control.Camera.EyeLocation.z < 0.03f) 
				return true;
			
			return base.OnMouseWheel(delta);
		}
		#endregion
	}
}
