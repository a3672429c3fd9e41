/*
 * Hosts an OpenGL view for a WinForms user control by forwarding most calls to a COpenGlPrivate
 * instance built in the constructor. The camera commands instead call HGM_Camera functions
 * directly on the camera that instance returns. Native mouse movement flows from the private
 * implementation into MouseMoveAction, which re-raises it through onOpenGLMouseMoveChanged to
 * outside subscribers. The private implementation and a 50 ms timer are owned here and released by
 * Dispose.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Kernel.dotnet;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Threading;
using System.Runtime.ExceptionServices;
using ScenePlugins;
using std;
using static HGraphicsViewer.Global;

namespace HGraphicsViewer
{
	unsafe public partial class COpenGL : NativeWindow, IDisposable
	{
		private UserControl _parentControl;
		private COpenGlPrivate _privateImplementation;
		private Boolean _focusByMouseMove;
		private System.Windows.Forms.Timer _mouseDelay;
		private Point _currentMousePosition;
		private Point _lastMousePosition;
		private Point _mousePositionToSet;

		public MouseEventHandler OnSceneMouseDown;

		private COpenGLMouseMoveHandler _onOpenGLMouseMoveChanged;

		public COpenGL(UserControl parentControl,Int32 iWidth,Int32 iHeight)
		{
			_parentControl = parentControl;
			// Subscribing here routes every native mouse move reported by the private
			// implementation to MouseMoveAction and on to the public event for the life of this
			// object.
			_privateImplementation = new COpenGlPrivate(parentControl, this, iWidth, iHeight);
			_privateImplementation.onNativeMouseMoveChanged += MouseMoveAction;
			_focusByMouseMove = false;
			// The timer starts disabled with a 50 ms interval, and nothing in the constructor
			// enables it, so MouseDelay_Tick runs only once something sets Enabled.
			_mouseDelay = new System.Windows.Forms.Timer();
			_mouseDelay.Enabled = false;
			_mouseDelay.Interval = 50;
			_mouseDelay.Tick += MouseDelay_Tick;
		}

		/// <summary>
		/// The finalizer calls Dispose(false), which goes through FinalizeResources back into the
		/// public Dispose, so managed resources are also disposed on the finalizer path.
		/// </summary>
		~COpenGL()
		{
			Dispose(false);
		}

		private void DisposeManagedResources()
		{
			IDisposable idisposable;
			idisposable = this._privateImplementation;
			if (idisposable != null)
			{
				idisposable.Dispose();
			}
			idisposable = this._mouseDelay;
			if (idisposable != null)
			{
				idisposable.Dispose();
			}
		}

		private void FinalizeResources()
		{
			((IDisposable)this).Dispose();
		}

		//OpenGL Events
		public event COpenGLMouseMoveHandler onOpenGLMouseMoveChanged
		{
			// Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
			// handler while Delegate.Combine or Delegate.Remove rebuilds the invocation list.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._onOpenGLMouseMoveChanged = (COpenGLMouseMoveHandler)Delegate.Combine(_onOpenGLMouseMoveChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._onOpenGLMouseMoveChanged = (COpenGLMouseMoveHandler)Delegate.Remove(_onOpenGLMouseMoveChanged, value);
			}
		}
		[SpecialName]
		 protected void raise_onOpenGLMouseMoveChanged(int x, int y, double xscene, double yscene)
		{
			// Copying the delegate to a local means a handler removed on another thread between
			// the null check and the call cannot turn the invocation into a call on null.
			COpenGLMouseMoveHandler onOpenGLMouseMoveChanged = this._onOpenGLMouseMoveChanged;
			if (onOpenGLMouseMoveChanged != null)
			{
				onOpenGLMouseMoveChanged(x, y, xscene, yscene);
			}
		}



		//Interface
		public void MouseMove(Int32 x, Int32 y)
		{
			_privateImplementation.MouseMove(x, y);
		}
		public void SetPluginManager(ScenePluginManager pluginManager)
		{
			_privateImplementation.SetPluginManager(pluginManager);
		}
		public void Resize(Int32 width,Int32 height)
		{
			_privateImplementation.Resize(width, height);
		}
		public void Render()
		{
			_privateImplementation.Render();
		}
		public void SwapOpenGLBuffers()
		{
			_privateImplementation.SwapOpenGLBuffers();
		}
		public void SetScene(HGM_Scene *scene)
		{
			_privateImplementation.SetScene(scene);
		}
		public void LoadTextures(HGM_Scene *scene)
		{
			// The scene pointer is dereferenced here, so it must not be null; the private
			// implementation receives the result of its pointer() call rather than the scene
			// itself.
			_privateImplementation.LoadTextures(scene->pointer());
		}
		public OpenGlScene* GetScene()
		{
			return _privateImplementation.GetOpenGlScene();
		}
		public void EnableRotationByMouse([MarshalAs(UnmanagedType.U1)] Boolean enable)
		{
			_privateImplementation._enableRotation = enable;
		}
		public void ShowCoordinateSystem([MarshalAs(UnmanagedType.U1)] Boolean enable)
		{
			_privateImplementation._coordSystem = enable;
		}
		public void SetFocusByMouseMove([MarshalAs(UnmanagedType.U1)] Boolean active)
		{
			_focusByMouseMove = active;
		}
		public void MouseWheelAction(Int32 x,Int32 y,Int32 delta)
		{
			this._privateImplementation.MouseWheelAction(x, y, delta);
		}
		public void MouseMoveAction(Int32 x, Int32 y, Double xscene, Double yscene)
		{
			this.raise_onOpenGLMouseMoveChanged(x, y, xscene, yscene);
		}

		// Other
		public virtual void UpdateProjection()
		{
		}

		// Console functions
		public void ZoomWindowMode()
		{
			_privateImplementation.ZoomWindowMode();
		}
		public void ZoomAll()
		{
			_privateImplementation.ZoomAll();
		}
		public void ZoomIn()
		{
			_privateImplementation.ZoomIn();
		}
		public void ZoomOut()
		{
			_privateImplementation.ZoomOut();
		}
		public void MoveScene(Int32 x, Int32 y)
		{
			// Both angles are reset to zero first, so the x and y shift is applied to an unrotated
			// camera instead of whatever rotation the user had set.
			HGM_Camera_Set_X_Y_Angles(_privateImplementation.GetCamera(), 0, 0);
			HGM_Camera_Move_Zplane_And_XYplane(_privateImplementation.GetCamera(), x, y);
		}
		public void ViewFromFront()
		{
			HGM_Camera_View_From_Front(_privateImplementation.GetCamera());
		}
		public void ViewFromBack()
		{
			HGM_Camera_View_From_Back(_privateImplementation.GetCamera());
		}
		public void ViewFromTop()
		{
			HGM_Camera_View_From_Top(_privateImplementation.GetCamera());
		}
		public void ViewFromBottom()
		{
			HGM_Camera_View_From_Bottom(_privateImplementation.GetCamera());
		}
		public void ViewFromLeft()
		{
			HGM_Camera_View_From_Left(_privateImplementation.GetCamera());
		}
		public void ViewFromRight()
		{
			HGM_Camera_View_From_Right(_privateImplementation.GetCamera());
		}

		#region IDisposable Support
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
		{
			// With disposing true, the method returns after releasing the private implementation
			// and the timer. With false, it goes through FinalizeResources, which calls Dispose()
			// and so comes back here with true.
			if (disposing)
			{
				this.DisposeManagedResources();
				return;
			}
			this.FinalizeResources();
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after an explicit dispose keeps the finalizer from running
			// the dispose path a second time.
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
