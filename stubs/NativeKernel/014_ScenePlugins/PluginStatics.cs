// Native-kernel stand-in (not the project's code): native functions that the plugin classes call
// by their bare names, as the C++/CLI compiler let them; they keep what they are given.
namespace ScenePlugins
{
    public unsafe partial class DrawingPropertiesEditPlugin
    {
        private static void _HGM_Point3D_Delete(HGM_Point3D* point)
        {
            NativeHeap.Free(point);
        }

        /// <summary>A value typed into a field goes to the native tool.</summary>
        private static void _DrawingPropertiesEditPluginNative_ValueChanged(DrawingPropertiesEditPluginNative* plugin, byte id, double value)
        {
            NativeHeap.Set(plugin, "value" + id, value);
        }
    }

    public unsafe partial class FilletPlugin
    {
        private static void _FilletPluginNative_SetRadius(FilletPluginNative* plugin, double radius)
        {
            NativeHeap.Set(plugin, "radius", radius);
        }
    }
}
