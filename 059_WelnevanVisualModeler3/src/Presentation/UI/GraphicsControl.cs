/*
 * Hosts a renderer inside a Windows Forms control and routes mouse, keyboard and drag input to a
 * chain of tools. When the handle is created outside design mode, the chosen RenderSystem builds
 * an implementing child control, docked to fill this one, plus a renderer on that child's device.
 * The child's input events are then wired to handlers that pass each event to the auxiliary tool,
 * the camera tool and the user tool, in that order, and then raise this control's own matching
 * event. Size and visibility changes recreate the renderer's size-dependent resources, and resize
 * is also reported to the tools. Handle destruction and disposal release the device and renderer
 * and detach the tools.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using Welnevan.VisualModeler3.Tools;
using Welnevan.Utils;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Vect2=Welnevan.Math.LinearAlgebra.Vect2;
using Vect2F=Welnevan.MathF.LinearAlgebra.Vect2F;

namespace Welnevan.VisualModeler3.Presentation.UI
{

	/// <summary>
	/// A Windows-Forms-Control that is made for integration of a renderer and the capturing of mouse and keyboard input
	/// </summary>
	public class GraphicsControl : Control
	{
        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<GraphicsControl>(false);

		/// <summary>
		/// Read in OnHandleCreated to build the child control and renderer, so it must be set
		/// before the handle exists.
		/// </summary>
		private RenderSystem _rendererSystem;

		public IImplementingControl ImplementingControl { get; private set; }

		public IRenderer Renderer { get; private set; }
		
		public IRendererDevice RendererDevice { get; private set; }

		public bool ForceDesignMode { get; set; }

		private GraphicsControlTool _currentTool;

		/// <summary>
		/// Both built and attached in OnHandleCreated, even in design mode; until then
		/// ExecuteOnTools skips them as null.
		/// </summary>
		private AuxillaryTool _auxTool;
		private CameraTool _cameraTool;

		/// <summary>
		/// <remarks>This property is only intended for internal use. Do NOT tinker with the instance's properties!</remarks>
		/// </summary>
		internal InputState InputState { get; private set; }

		public bool CatchFocus { get; set; }

		/// <summary>
		/// Flags whether the Renderer's Viewport dimensions should be updated, when the visibility of the control changes
		/// </summary>
		public bool AutoUpdateRendererViewportOnVisibilityChange { get; set; } = true;

		public bool DismissExceptions { get; set; }

		public bool EnableOffscreenRendering { get; set; }

		public ShadowSettings ShadowSettings { get; private set; }

		public Vect2F LastMousePos
		{
			get { return InputState.LastMousePos; }
		}

		/// <summary>
		/// Occurs after a new user tool has been attached to this GraphicsControl
		/// </summary>
		public event Action<GraphicsControlTool> UserToolAttached;

		/// <summary>
		/// Occurs after a new user tool has been detached from this GraphicsControl
		/// </summary>
		public event Action<GraphicsControlTool> UserToolDetached;

		/// <summary>
		/// Gets and sets the <see cref="Welnevan.VisualModeler3.Presentation.RenderSystem"/> that should be used for this control.
		/// The value must not be null.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RenderSystem RenderSystem
		{
			get { return this._rendererSystem; }
			set
			{
				// Blocked once the handle exists, because the child control and renderer were
				// already built from the old system and would not be rebuilt.
				if (this.Created)
					throw new Exception("Can not assign GraphicsControl.RenderSystem if control is created!");
				this._rendererSystem = value;
			}
		}

		/// <summary>
		/// Gets or sets the current user tool. May be null.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GraphicsControlTool UserTool
		{
			get { return this._currentTool; }
			set
			{
				// Reassigning the same tool is a no-op, so it is not detached and reattached.
				if (this._currentTool == value)
					return;

				// The old tool is detached and its event raised before the new one is attached, so
				// subscribers see detach then attach.
				if (this._currentTool != null)
				{
					this._currentTool.Detach(this);
					UserToolDetached?.Invoke(_currentTool);
				}
				this._currentTool = value;

				if (_currentTool != null)
				{
					_currentTool.Attach(this);
					UserToolAttached?.Invoke(this._currentTool);
				}
			}
		}

		/// <summary>
		/// Gets or sets the current camera tool.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CameraTool CameraTool
		{
			get { return _cameraTool; }
			set
			{
				// A null value throws; a non-null value only takes effect when a camera tool is
				// already attached, and then replaces it with detach then attach.
				if (value != null)
				{
					if (_cameraTool != null)
					{
						_cameraTool.Detach(this);
						_cameraTool = value;
						_cameraTool.Attach(this);
					}
				}
				else throw new Exception("Can not set null for CameraTool!");
			}
		}

		/// <summary>
		/// Fixed dispatch order: auxiliary, then camera, then user tool, skipping any that are
		/// null.
		/// </summary>
		private void ExecuteOnTools(Action<GraphicsControlTool> act)
		{
			if (_auxTool != null)
			{
				act.Invoke(_auxTool);
			}

			if (_cameraTool != null)
			{
				act.Invoke(_cameraTool);
			}

			if (_currentTool != null)
			{
				act.Invoke(_currentTool);
			}
		}

		/// <summary>
		/// Gets the current camera of this GraphicsControl.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICamera Camera
		{
            get { return this.Renderer.Camera; }
            set { this.Renderer.Camera = value; }
		}

		/// <summary>
		/// Gets/Sets the current background image.
		/// </summary>
		public override Image BackgroundImage
		{
            // In design mode no renderer is created, so the getter returns null and the setter
            // does nothing.
            get { return this.DesignMode ? null : this.Renderer.BackgroundImage; }
			set
            {
                if (!this.DesignMode)
                    this.Renderer.BackgroundImage = value;
            }
		}

		/// <summary>
		/// Gets/Sets the current top image.
		/// </summary>
		public Image TopImage
		{
			get { return this.DesignMode ? null : this.Renderer.TopImage; }
			set
			{
				if (!this.DesignMode)
					this.Renderer.TopImage = value;
			}
		}

		public new bool AllowDrop
		{
			// Forwards to the child control, since it is the one wired for the drag events.
			get { return !this.DesignMode && this.ImplementingControl.AsControl().AllowDrop; }
			set
			{
				if (!this.DesignMode)
					this.ImplementingControl.AsControl().AllowDrop = value;
			}
		}

		/// <summary>
		/// Invalidates the whole control.
		/// </summary>
		public new void Invalidate()
		{
			// Passing true also invalidates child controls, including the implementing control
			// that does the drawing.
			base.Invalidate(true);
		}
		
		public GraphicsControl()
		{
			this.ForceDesignMode = false;
			this.EnableOffscreenRendering = false;

			this.RenderSystem = Presentation.RenderSystem.Default;
			// If no default render system is registered, falls back to loading a known one by
			// name.
			if (RenderSystem == null)
			{
				this.RenderSystem = Presentation.RenderSystem.LoadKnownRenderSystem("OPENGL");
			}

			this.InputState = new InputState();
			this.CatchFocus = true;

			this.ShadowSettings = new ShadowSettings();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			if (this.DesignMode == false)
			{
                if (this._rendererSystem == null)
                    throw new Exception("GraphicsControl.RenderSystem is not set!");

				ImplementingControl = this._rendererSystem.CreateImplementingControl(this);
				RendererDevice = this.ImplementingControl.RendererDevice;
				var c = this.ImplementingControl.AsControl();
				// add imp as a child control:
				c.Dock = DockStyle.Fill;
				this.Controls.Add(c);

				try
				{
					this.Renderer = this._rendererSystem.CreateRenderer(this.ImplementingControl.RendererDevice);
				}
				catch (Exception ex)
				{
					// Logs the failure, then wraps it in a typed exception while keeping the cause
					// as inner exception.
					Log.Error("_rendererSystem.CreateRenderer() failed!");
					Log.Error(ex);
					throw new GraphicsInitializationFailedException("_rendererSystem.CreateRenderer() failed!", ex);
				}

				// Wired only after the renderer exists, so no child input event reaches the tools
				// before Renderer is set.
				AddEventsToImplementingControl();
			}

			this._auxTool = new AuxillaryTool();
			this._auxTool.Attach(this);

			this._cameraTool = new DefaultCameraTool(null);
			this._cameraTool.Attach(this);

			base.OnHandleCreated(e);
		}

		private void AddEventsToImplementingControl()
		{
			var c = ImplementingControl.AsControl();
			c.MouseDown += HandleMouseDown;
			c.MouseUp += HandleMouseUp;
			c.DoubleClick += HandleDoubleClick;
			c.MouseMove += HandleMouseMove;
			c.DragEnter += HandleDragEnter;
			c.DragLeave += HandleDragLeave;
			c.DragDrop += HandleDragDrop;
			c.DragOver += HandleDragOver;
			c.MouseEnter += HandleMouseEnter;
			c.MouseLeave += HandleMouseLeave;
			c.MouseWheel += HandleMouseWheel;
			c.KeyDown += HandleKeyDown;
			c.KeyUp += HandleKeyUp;
			c.KeyPress += HandleKeyPress;
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (!this.DesignMode)
			{
				this.RendererDevice.Dispose();
				this.Renderer.Dispose();

				// Unhooks the same handlers AddEventsToImplementingControl added, before the child
				// control is removed.
				RemoveEventsFromImplementingControl();
				this.Controls.Remove(this.ImplementingControl.AsControl());
			}

			base.OnHandleDestroyed(e);
		}

		private void RemoveEventsFromImplementingControl()
		{
			var c = this.ImplementingControl.AsControl();
			c.MouseDown -= HandleMouseDown;
			c.MouseUp -= HandleMouseUp;
			c.DoubleClick -= HandleDoubleClick;
			c.MouseMove -= HandleMouseMove;
			c.DragEnter -= HandleDragEnter;
			c.DragLeave -= HandleDragLeave;
			c.DragDrop -= HandleDragDrop;
			c.DragOver -= HandleDragOver;
			c.MouseEnter -= HandleMouseEnter;
			c.MouseLeave -= HandleMouseLeave;
			c.MouseWheel -= HandleMouseWheel;
			c.KeyDown -= HandleKeyDown;
			c.KeyUp -= HandleKeyUp;
			c.KeyPress -= HandleKeyPress;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (AutoUpdateRendererViewportOnVisibilityChange)
			{
				this.NotifyOfRendererViewportUpdate();
			}
		}

		public void NotifyOfRendererViewportUpdate()
		{
			// Skipped while hidden, before the renderer exists, or after it is disposed.
			if (Visible && (Renderer != null) && !Renderer.IsDisposed)
			{
				Renderer.CreateSizeDependentResources(Width, Height);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			if (Renderer == null)
				return;

			// The old size is read before the base call and the renderer update, so tools get both
			// sizes; for example, a 400x300 control grown to 800x600 gives old (400,300) and new
			// (800,600).
			var oldSize = new Vect2(Renderer.Width, Renderer.Height);

			base.OnSizeChanged(e);

			NotifyOfRendererViewportUpdate();

			var newSize = new Vect2F(Renderer.Width, Renderer.Height);

			ExecuteOnTools(tool => tool.HandleResized((Vect2F)oldSize, newSize));
		}

		protected override void Dispose(bool disposing)
		{
			if (!IsDisposed)
            {
                if (Renderer != null)
                {
                    RendererDevice.Dispose();
                    Renderer.Dispose();
                }
			}
			
			// Setting null runs the UserTool setter, which detaches the tool and raises
			// UserToolDetached.
			this.UserTool = null;
			this._cameraTool?.Detach(this);

			base.Dispose(disposing);
		}

        #region Mouse and keyboard event handling

		/// <summary>
		/// Compares the drag point with the last mouse position, using an approximate zero test on
		/// each axis difference.
		/// </summary>
		private bool MousePosChanged(DragEventArgs e)
		{
			return !ApproximateComparerF.Default.IsZero(LastMousePos.x - e.X) || !ApproximateComparerF.Default.IsZero(LastMousePos.y - e.Y);
		}

		private void HandleMouseDown(object sender, MouseEventArgs e)
		{
			Focus();

			// The button flags are tested independently, so a value with several buttons set
			// dispatches each matching handler.
			if ((e.Button & MouseButtons.Left) != 0)
			{
				ExecuteOnTools(tool => tool.HandleLeftButtonDown(e));
			}

			if ((e.Button & MouseButtons.Right) != 0)
			{
				ExecuteOnTools(tool => tool.HandleRightButtonDown(e));
			}

			if ((e.Button & MouseButtons.Middle) != 0)
			{
				ExecuteOnTools(tool => tool.HandleMiddleButtonDown(e));
			}

			// Raises this control's own event after the tools have handled it, for outside
			// subscribers.
			OnMouseDown(e);
		}

		private void HandleMouseUp(object sender, MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) != 0)
			{
				ExecuteOnTools(tool => tool.HandleLeftButtonUp(e));
			}

			if ((e.Button & MouseButtons.Right) != 0)
			{
				ExecuteOnTools(tool => tool.HandleRightButtonUp(e));
			}

			if ((e.Button & MouseButtons.Middle) != 0)
			{
				ExecuteOnTools(tool => tool.HandleMiddleButtonUp(e));
			}

			OnMouseUp(e);
		}

		private void HandleDoubleClick(object sender, EventArgs e)
		{
			var me = (MouseEventArgs) e;
			if ((me.Button & MouseButtons.Left) != 0)
			{
				ExecuteOnTools(tool => tool.HandleDoubleClick(me));
			}

			OnDoubleClick(e);
		}

		private void HandleMouseMove(object sender, MouseEventArgs e)
		{
			// Moves keyboard focus to the child so that the key handlers wired on it receive
			// input.
			if (this.CatchFocus)
			{
				this.ImplementingControl.AsControl().Focus();
			}
			ExecuteOnTools(tool => tool.HandleMouseMove(e));

			OnMouseMove(e);
		}

		private void HandleDragEnter(object sender, DragEventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleDragEnter(e));

			OnDragEnter(e);
		}

		private void HandleDragLeave(object sender, EventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleDragLeave());

			OnDragLeave(e);
		}

		private void HandleDragDrop(object sender, DragEventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleDragDrop(e));

			OnDragDrop(e);
		}

		private void HandleDragOver(object sender, DragEventArgs e)
		{
			// Tools see DragOver only when the pointer has moved beyond the tolerance; this
			// control's own event is still always raised.
			if (MousePosChanged(e))
			{
				ExecuteOnTools(tool => tool.HandleDragOver(e));
			}

			OnDragOver(e);
		}

		private void HandleMouseEnter(object sender, EventArgs e)
		{
			if (this.CatchFocus)
			{
				ImplementingControl.AsControl().Focus();
			}

			ExecuteOnTools(tool => tool.HandleMouseEnter());

			OnMouseEnter(e);
		}

		private void HandleMouseLeave(object sender, EventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleMouseLeave());

			OnMouseLeave(e);
		}

		private void HandleMouseWheel(object sender, MouseEventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleMouseWheel(e));

			OnMouseWheel(e);
		}

		private void HandleKeyDown(object sender, KeyEventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleKeyDown(e));

			OnKeyDown(e);
		}

		private void HandleKeyUp(object sender, KeyEventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleKeyUp(e));

			OnKeyUp(e);
		}

		private void HandleKeyPress(object sender, KeyPressEventArgs e)
		{
			ExecuteOnTools(tool => tool.HandleKeyPress(e));

			OnKeyPress(e);
		}

        #endregion
	}
}
