namespace FwkEditor3D.Tools.Modeler
{
	using System;
	using System.Windows.Forms;
	using Framework3D.Geometry;
	using Framework3D.VirtualDatabase;
	using Kernel.dotnet.SceneGraph;

	internal class SingleSegmentTool : AbsModelerTool
	{
		/// <summary>
		/// Invoke on double click if nothing is found, used for escape to selecttool
		/// </summary>
		public Action DoubleclickOnNothing;

		/// <summary>
		/// The select tool is changed to the triggered action
		/// </summary>
		public Action<object, MouseEventArgs, object> ChangeToSelectTool;

		public SingleSegmentTool(Framework framework, FrameworkScene scene, Camera camera, ModelerSegmentOrientation orientation, bool cutSegmentOnly = false)
			: base(framework, scene, camera, orientation)
		{
			this.LimitedToFace = cutSegmentOnly;
		}

		public override bool OnMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return false;
			}
			// Snapping is requested here and not on mouse move; when a segment is found it is
			// added and the tool reports completion.
			if (this.GetSegments(e.Location, true))
			{
				this.AddSegments();
				base.OnApplyed();
				return true;
			}
			// Nothing to add: whatever edge, dimension lock or dimension lies under the cursor is
			// passed on for the select tool.
			var newObject = this.picker.RetrieveTypes<HydroWireframeEdge, DimensionLock, Dimension>();
			this.ChangeToSelectTool?.Invoke(sender, e, newObject);
			return false;
		}

		/// <summary>
		/// Feedback to mouse displacement
		/// </summary>
		public override bool OnMouseMove(object sender, MouseEventArgs e)
		{
			// Old feedback is cleared first, so this returns true whenever clearing changed the
			// view, even if no segment is found.
			bool result = this.ClearFeedback();
			if (this.GetSegments(e.Location, false))
			{
				// The dimension is drawn only when segment feedback was actually drawn.
				if (this.DrawFeedBackSegments())
				{
					this.DrawFeedbackDimension();
				}
				return true;
			}
			return result;
		}

		/// <summary>
		/// End the segment process
		/// </summary>
		public override bool OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			this.DoubleclickOnNothing?.Invoke();
			return true;
		}
	}
}
