// Native-kernel stand-in (not the project's code): the native functions that 014's scene
// plugins call. A native plugin is a zeroed block; a setting the managed side gives it is kept
// and answered back; the drawing, snapping and selecting themselves are done by the native CAD
// engine, which is not here, so the tools find nothing selected and change no drawing.
using System;

internal unsafe partial class Module1
{
    internal static T* NewPlugin<T>() where T : unmanaged
    {
        return NativeHeap.New<T>();
    }

    internal static void DeletePlugin(void* plugin)
    {
        NativeHeap.Free(plugin);
    }

    internal static void SnapLineAndPointPlugin_SetDeleteMode(SnapLineAndPointPluginNative* plugin, bool deleteMode) { NativeHeap.Set(plugin, "deleteMode", deleteMode); }

    internal static bool SnapLineAndPointPlugin_IsInDeleteMode(SnapLineAndPointPluginNative* plugin) { return NativeHeap.Get<bool>(plugin, "deleteMode"); }

    internal static void SnapLineAndPointPlugin_SetIsLine(SnapLineAndPointPluginNative* plugin, bool isLine) { NativeHeap.Set(plugin, "isLine", isLine); }

    internal static void SnapLineAndPointPlugin_SetVertical(SnapLineAndPointPluginNative* plugin, bool vertical) { NativeHeap.Set(plugin, "vertical", vertical); }

    internal static bool SnapLineAndPointPlugin_IsInVerticalMode(SnapLineAndPointPluginNative* plugin) { return NativeHeap.Get<bool>(plugin, "vertical"); }

    internal static void SelectionIn3DPlugin_UpdateSelectionFromScene(SelectionIn3DPluginNative* plugin) { }

    internal static void SelectionPlugin_DeleteSelected(SelectionPluginNative* plugin) { }

    internal static void MoveWithSnapPointsPlugin_RemoveSelectedSnapPoint(MoveWithSnapPointsPluginNative* plugin) { }

    /// <summary>Whether a snap point of the moved object is selected: none is, here.</summary>
    internal static bool MoveWithSnapPointsPlugin_CanRemoveSnapPoint(MoveWithSnapPointsPluginNative* plugin) { return false; }

    internal static void HatchPlugin_SetPattern(HatchPlugin* plugin, string pattern) { NativeHeap.Set(plugin, "pattern", pattern); }

    internal static void DrawingPropertiesEditPlugin_FocusChange(DrawingPropertiesEditPluginNative* plugin, int fieldId) { NativeHeap.Set(plugin, "focus", fieldId); }

    /// <summary>The point of the control that shows a scene point, through the viewer's camera.</summary>
    internal static System.Drawing.Point SceneToControl(IntPtr camera, HGM_Point3D* point)
    {
        if (camera == IntPtr.Zero || point == null)
            return System.Drawing.Point.Empty;
        HGM_Camera* c = (HGM_Camera*)camera;
        return new System.Drawing.Point((int)Math.Round((point->x - c->CenterX) * c->Zoom + c->Width / 2.0), (int)Math.Round(c->Height / 2.0 - (point->y - c->CenterY) * c->Zoom));
    }
}
