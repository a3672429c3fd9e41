// Native-kernel stand-in (not the project's code): the native halves of the scene plugins
// (2-D drawing, dimension, snap and selection tools). The tools themselves work in the native
// CAD engine, which is not here: each native plugin is a zeroed block that keeps the values the
// managed side sets and answers them back.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AngleDistancePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CreateCustomSnapPointPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CreateSnapPointsPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DiameterDistancePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal unsafe struct DistancePluginNative
{
    /// <summary>The dimension style, numbered as the dialogs' distance modes.</summary>
    internal enum DIMENSION_STYLE
    {
        /// <summary>Along the measured line: the dialogs' DM_NORMAL.</summary>
        Aligned = 2
    }

    internal static class Module1
    {
        internal static void DistancePlugin_DeleteDimensions(DistancePluginNative* plugin) { }

        internal static void DistancePlugin_SetDistanceMode(DistancePluginNative* plugin, DIMENSION_STYLE mode) { NativeHeap.Set(plugin, "mode", mode); }

        internal static DIMENSION_STYLE DistancePlugin_GetDistanceMode(DistancePluginNative* plugin) { return NativeHeap.Get<DIMENSION_STYLE>(plugin, "mode"); }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal unsafe struct DrawAluminiumSheetPluginNative
{
    internal static class Module1
    {
        internal static void DrawAluminiumSheetPlugin_setThickness(DrawAluminiumSheetPluginNative* plugin, float thickness) { NativeHeap.Set(plugin, "thickness", thickness); }

        internal static void DrawAluminiumSheetPlugin_MaxAngle(DrawAluminiumSheetPluginNative* plugin, float angle) { NativeHeap.Set(plugin, "maxAngle", angle); }

        internal static void DrawAluminiumSheetPlugin_setRadius(DrawAluminiumSheetPluginNative* plugin, float radius) { NativeHeap.Set(plugin, "radius", radius); }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DrawCirclePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DrawPolylinePluginNative
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct VertexAndHGM { }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct SelectionLayerPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DrawLinePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DrawRectanglePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DrawingPropertiesEditPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct EditObjectPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct EditSketchPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct FilletPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LineDistancePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ModificatorPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct MovePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct MoveWithSnapPointsPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct RadiusDistancePluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct SelectionIn3DPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct SelectionPluginNative
{
    // The group commands apply to the native selection, which is empty here.
    public bool GetCreateMenuItem() { return false; }
    public bool GetDissolveMenuItem() { return false; }
    public bool GetDisconnectMenuItem() { return false; }
    public void CreateGroup() { }
    public void DissolveGroup() { }
    public void DisconnectDrawing() { }
    public void DeselectAll() { }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct SnapLineAndPointPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct SnapPluginNative { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HatchPlugin { }
