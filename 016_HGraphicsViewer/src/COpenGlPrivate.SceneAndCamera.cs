using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The viewer's camera, scene and mouse handling over the native renderer. The OpenGL context of
/// the native window is the renderer's: under the native-kernel stand-in there is none, and
/// nothing is drawn.
/// </summary>
partial class COpenGlPrivate
{
    public unsafe COpenGlPrivate(UserControl parent, NativeWindow nativeWindow, int width, int height)
    {
        this._parent = parent;
        this._nativeWindow = nativeWindow;
        this._mouseMode = MOUSE_MODE.MOUSE_NONE;
        this.zoom = 1.0;
        this._camera = Module1.NewCamera();
        this._canvas = Module1.NewCanvas();
        this._currentPointOnScene = (glm.bn*)Module1.@new(8);
        this._scene = null;
        this.SetViewPort(width, height);
    }

    /// <summary>Draws the scene through the camera, when there is one.</summary>
    public unsafe void Render()
    {
        if (this._scene == null)
            return;
        Module1.wglMakeCurrent(this.m_hDC, this.m_hglrc);
        Module1.OpenGlCanvas_Draw(this._canvas, this._scene, this._camera);
    }

    public unsafe void SetScene(HGM_Scene* scene)
    {
        this._scene = scene;
    }

    public unsafe void LoadTextures(HGM_Scene* scene)
    {
        Module1.OpenGlCanvas_LoadTextures(this._canvas, scene);
    }

    public unsafe OpenGlScene* GetOpenGlScene()
    {
        return Module1.OpenGlCanvas_GetScene(this._canvas);
    }

    /// <summary>The scene point under a point of the control.</summary>
    public unsafe PointF ConvertToScenePoint(Point point)
    {
        double x, y;
        Module1.ScreenToScene(this._camera, point.X, point.Y, out x, out y);
        return new PointF((float)x, (float)y);
    }

    /// <summary>Keeps the scene point under the mouse and reports it.</summary>
    public unsafe void MouseMove(int x, int y)
    {
        double sx, sy;
        Module1.ScreenToScene(this._camera, x, y, out sx, out sy);
        this._currentPointOnScene->x = (float)sx;
        this._currentPointOnScene->y = (float)sy;
        this.raise_onNativeMouseMoveChanged(x, y, sx, sy);
    }

    /// <summary>Fits the scene into the view and tells the plugins of the new scale.</summary>
    public unsafe void ZoomAll()
    {
        if (this._scene != null)
        {
            Module1.ZoomAll(this._camera, this._scene);
            if (this._pluginManager != null) this._pluginManager.OnScaleChanged();
            Render();
            Module1.SwapBuffers(this.m_hDC);
        }
    }
}
