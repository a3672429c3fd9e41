// Native-kernel stand-in (not the project's code): the native functions of the OpenGL viewer
// that 016 calls through Module1. OpenGL, WGL and the window calls are the renderer's: they do
// nothing here, so nothing is drawn. The camera keeps its viewport and zoom for real: a zoom
// step scales by ZoomStep about the centre or about the point under the mouse.
using System;
using System.Runtime.CompilerServices;

internal static unsafe class Module1
{
    private const double ZoomStep = 1.25;

    private static readonly ConditionalWeakTable<Kernel.dotnet.HN_Scene, SceneBlock> Scenes = new ConditionalWeakTable<Kernel.dotnet.HN_Scene, SceneBlock>();

    private sealed class SceneBlock
    {
        public readonly IntPtr Scene = (IntPtr)NativeHeap.New<HGM_Scene>();
    }

    internal static void* @new(ulong size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }

    /// <summary>
    /// The native scene of the managed scene (HN_Scene gives no access to it): one block per
    /// scene object for as long as it lives.
    /// </summary>
    internal static HGM_Scene* GetNativeScene(Kernel.dotnet.HN_Scene scene)
    {
        return (HGM_Scene*)Scenes.GetValue(scene, s => new SceneBlock()).Scene;
    }

    internal static HGM_Camera* NewCamera()
    {
        HGM_Camera* camera = NativeHeap.New<HGM_Camera>();
        camera->Zoom = 1.0;
        return camera;
    }

    internal static OpenGlCanvas* NewCanvas()
    {
        return NativeHeap.New<OpenGlCanvas>();
    }

    internal static OpenGlScene* OpenGlCanvas_GetScene(OpenGlCanvas* canvas)
    {
        return NativeHeap.Member<OpenGlScene>(canvas, "scene");
    }

    internal static void OpenGlCanvas_Draw(OpenGlCanvas* canvas, HGM_Scene* scene, HGM_Camera* camera)
    {
    }

    internal static void OpenGlCanvas_LoadTextures(OpenGlCanvas* canvas, HGM_Scene* scene)
    {
    }

    /// <summary>Sets the viewport size.</summary>
    internal static void cjw(HGM_Camera* camera, int width, int height)
    {
        camera->Width = width;
        camera->Height = height;
    }

    /// <summary>Zooms out about the centre.</summary>
    internal static void cjd(HGM_Camera* camera)
    {
        camera->Zoom /= ZoomStep;
    }

    /// <summary>Zooms out about the point under the mouse.</summary>
    internal static void cjd(HGM_Camera* camera, int x, int y)
    {
        ZoomAbout(camera, x, y, 1.0 / ZoomStep);
    }

    /// <summary>Zooms in about the centre.</summary>
    internal static void cje(HGM_Camera* camera)
    {
        camera->Zoom *= ZoomStep;
    }

    /// <summary>Zooms in about the point under the mouse.</summary>
    internal static void cje(HGM_Camera* camera, int x, int y)
    {
        ZoomAbout(camera, x, y, ZoomStep);
    }

    private static void ZoomAbout(HGM_Camera* camera, int x, int y, double factor)
    {
        double sx, sy;
        ScreenToScene(camera, x, y, out sx, out sy);
        camera->Zoom *= factor;
        camera->CenterX = sx - (x - camera->Width / 2.0) / camera->Zoom;
        camera->CenterY = sy + (y - camera->Height / 2.0) / camera->Zoom;
    }

    /// <summary>The scene point under a point of the viewport (y grows downwards on screen).</summary>
    internal static void ScreenToScene(HGM_Camera* camera, int x, int y, out double sx, out double sy)
    {
        sx = camera->CenterX + (x - camera->Width / 2.0) / camera->Zoom;
        sy = camera->CenterY - (y - camera->Height / 2.0) / camera->Zoom;
    }

    /// <summary>Fits the scene: the stand-in scene has no extent, so the camera goes back to its start.</summary>
    internal static void ZoomAll(HGM_Camera* camera, HGM_Scene* scene)
    {
        camera->Zoom = 1.0;
        camera->CenterX = 0.0;
        camera->CenterY = 0.0;
    }

    internal static bool HGM_Scene_Undo(HGM_Scene* scene)
    {
        return false;
    }

    internal static bool HGM_Scene_Redo(HGM_Scene* scene)
    {
        return false;
    }

    internal static void glViewport(int x, int y, int width, int height)
    {
    }

    internal static int wglMakeCurrent(HDC__* dc, HGLRC__* context)
    {
        return 0;
    }

    internal static int wglDeleteContext(HGLRC__* context)
    {
        return 0;
    }

    internal static int SwapBuffers(HDC__* dc)
    {
        return 0;
    }

    internal static HWND__* WindowFromDC(HDC__* dc)
    {
        return null;
    }

    internal static int SetWindowPos(HWND__* window, HWND__* after, int x, int y, int width, int height, uint flags)
    {
        return 0;
    }
}

/// <summary>The native side of a scene plugin: it keeps the camera and the active flag.</summary>
internal static unsafe class plugin_
{
    internal static void SetCamera(HGM_ScenePlugin* plugin, HGM_Camera* camera)
    {
        NativeHeap.Set(plugin, "camera", (IntPtr)camera);
    }

    internal static void SetActive(HGM_ScenePlugin* plugin, bool active)
    {
        NativeHeap.Set(plugin, "active", active);
    }

    internal static void OnScaleChanged(HGM_ScenePlugin* plugin)
    {
    }
}
