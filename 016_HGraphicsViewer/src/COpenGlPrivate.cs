/*
 * Hosts an OpenGL view for a Windows Forms control and holds native pointers to a camera, scene,
 * device context and rendering context. Zoom requests, from the wheel or from ZoomIn and ZoomOut,
 * change the camera through Module1. Each then tells the plugin manager the scale changed, renders
 * and swaps buffers, and does nothing while no scene is set. Resize makes the rendering context
 * current before the viewport and cached size change. Mouse mode, rotation and coordinate-system
 * flags are only stored here. Dispose frees the scene point, releases and deletes the rendering
 * context and destroys the native window.
 */
using System;
using System.Runtime.InteropServices;

partial class COpenGlPrivate : IDisposable
{
    private unsafe HGM_Camera* _camera;
    private MOUSE_MODE _mouseMode;
    private unsafe glm.bn* _currentPointOnScene;
    private unsafe HDC__* m_hDC;
    private unsafe HGLRC__* m_hglrc;
    /// <summary>
    /// Set to false by MiddleButtonRelease.
    /// </summary>
    private bool dragMode;
    private double oldPointX;
    private double oldPointY;
    /// <summary>
    /// Last size passed to SetViewPort.
    /// </summary>
    private int currW;
    private int currH;
    private unsafe HGM_Scene* _scene;
    private unsafe OpenGlCanvas* _canvas;
    private double zoom;
    private System.Windows.Forms.UserControl _parent;
    private System.Windows.Forms.NativeWindow _nativeWindow;
    private unsafe HGM_Group* _coordinateSytsem;
    private ScenePlugins.ScenePluginManager _pluginManager;
    private unsafe H_Font* testF;

    public bool _enableRotation;
    public bool _coordSystem;
    public bool _rotationState;

    /// <summary>
    /// Updates the camera for the new size, then sets the GL viewport to cover the whole area, and
    /// caches the size.
    /// </summary>
    private unsafe void SetViewPort(int width, int height)
    {
        Module1.cjw(this._camera, width, height);
        Module1.glViewport(0, 0, width, height);
        this.currW = width;
        this.currH = height;
    }

    private event NativeMouseMoveHandler nativeMouseMoveChanged;

    public event NativeMouseMoveHandler onNativeMouseMoveChanged
    {
        // Synchronized accessors lock on this instance, so adding and removing handlers from
        // different threads do not interleave.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { nativeMouseMoveChanged += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { nativeMouseMoveChanged -= value; }
    }
    protected void raise_onNativeMouseMoveChanged(int value0, int value1, double value2, double value3)
    {
        // Copies the delegate to a local first, so a handler removed after the null check cannot
        // lead to invoking null.
        NativeMouseMoveHandler handler = nativeMouseMoveChanged;
        if (handler != null) handler(value0, value1, value2, value3);
    }
    public System.Windows.Forms.MouseEventHandler OnSceneMouseDown;

    public unsafe HGM_Camera* GetCamera()
    {
        return this._camera;
    }

    /// <summary>
    /// Passes the camera pointer to the manager, so a null manager throws here.
    /// </summary>
    public unsafe void SetPluginManager(ScenePlugins.ScenePluginManager pluginManager)
    {
        this._pluginManager = pluginManager;
        pluginManager.SetPointerToCamera(this._camera);
    }

    public void PluginsScaleChanged()
    {
        if (this._pluginManager != null) this._pluginManager.OnScaleChanged();
    }

    public void SetMouseMode(MOUSE_MODE mouseMode)
    {
        this._mouseMode = mouseMode;
    }

    public MOUSE_MODE GetMouseMode()
    {
        return this._mouseMode;
    }

    public unsafe HGM_Scene* GetScene()
    {
        return this._scene;
    }

    private unsafe void ReleaseResources()
    {
        // The null check and reset make a second call skip the delete.
        if (_currentPointOnScene != null)
        {
            Module1.delete(this._currentPointOnScene, 8);
            _currentPointOnScene = null;
        }
        // Releases the context from the thread before deleting it.
        Module1.wglMakeCurrent(null, null);
        Module1.wglDeleteContext(this.m_hglrc);
        this._nativeWindow.DestroyHandle();
    }

    private void DisposeFromFinalizer()
    {
        this.Dispose();
    }

    public void MiddleButtonRelease()
    {
        this.dragMode = false;
    }


    public double dx = 0, dy = 0;

    /// <summary>
    /// A negative zDelta calls the same camera routine as ZoomOut. Zero or a positive value calls
    /// the one ZoomIn uses. Both take the cursor position x, y.
    /// </summary>
    public unsafe void MouseWheelAction(int x, int y, int zDelta)
    {
        if (this._scene != null)
        {
            if (zDelta < 0)
            {
                Module1.cjd(this._camera, x, y);
            }
            else
            {
                Module1.cje(this._camera, x, y);
            }
            if (this._pluginManager != null) this._pluginManager.OnScaleChanged();
            Render();
            Module1.SwapBuffers(this.m_hDC);
        }
    }

    public unsafe void ZoomIn()
    {
        if (this._scene != null)
        {
            Module1.cje(this._camera);
            if (this._pluginManager != null) this._pluginManager.OnScaleChanged();
            Render();
            Module1.SwapBuffers(this.m_hDC);
        }
    }

    public unsafe void ZoomOut()
    {
        if (this._scene != null)
        {
            Module1.cjd(this._camera);
            if (this._pluginManager != null) this._pluginManager.OnScaleChanged();
            Render();
            Module1.SwapBuffers(this.m_hDC);
        }
    }

    public void UpdateProjection()
    {
    }

    public unsafe void Resize(int w, int h)
    {
        // The context must be current so that glViewport in SetViewPort applies to this context
        // and not another one.
        Module1.wglMakeCurrent(this.m_hDC, this.m_hglrc);
        this.SetViewPort(w, h);
        Module1.SetWindowPos(Module1.WindowFromDC(this.m_hDC), null, 0, 0, w, h, 6);
    }

    public unsafe void SwapOpenGLBuffers()
    {
        Module1.SwapBuffers(this.m_hDC);
    }

    /// <summary>
    /// Stores the flag only; the public _enableRotation field can also be set directly.
    /// </summary>
    public void EnableRotationByMouse([MarshalAs(UnmanagedType.U1)] bool enable)
    {
        this._enableRotation = enable;
    }

    public void ShowCoordinateSystem([MarshalAs(UnmanagedType.U1)] bool enable)
    {
        this._coordSystem = enable;
    }

    public void ZoomWindowMode()
    {
        this._mouseMode = MOUSE_MODE.MOUSE_ZOOM;
    } 
    
    
    
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // On the finalizer path, DisposeFromFinalizer calls Dispose(), which comes back here with
        // disposing true.
        if (disposing)
        {
            this.ReleaseResources();
        }
        else
        {
            this.DisposeFromFinalizer();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        // Resources are already released, so the finalizer is not needed.
        GC.SuppressFinalize(this);
    }
}
