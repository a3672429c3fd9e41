/*
 * Managed front for a native aluminium-sheet drawing plugin. The setters narrow their double
 * arguments to float and forward them with _nativePlugin to
 * DrawAluminiumSheetPluginNative.Module1. OnManagerSet adds a DrawingPropertiesEditPlugin built
 * around this plugin to the same manager.
 */
using HCadModulePlugins;
using HGraphregneDotNet;
using System;

namespace ScenePlugins
{
    public partial class DrawAluminiumSheetPlugin : ScenePlugin, IDisposable
    {
        private unsafe DrawAluminiumSheetPluginNative* _nativePlugin;

        private void Dispose2()
        {
            ReleaseNativePlugin();
        }

        public unsafe override IntPtr GetNativePlugin()
        {
            return (IntPtr)_nativePlugin;
        }

        public override bool UsesUndoRedo()
        {
            return true;
        }

        /// <summary>
        /// Each call constructs a new DrawingPropertiesEditPlugin with this plugin and adds it to
        /// _manager, so running it twice registers two.
        /// </summary>
        public override void OnManagerSet()
        {
            var plugin = new DrawingPropertiesEditPlugin(this);
            _manager.Add(plugin);
        }

        /// <summary>
        /// The double is narrowed to float, which keeps about seven significant digits; for example
        /// 1.23456789 arrives as roughly 1.2345679.
        /// </summary>
        public unsafe void SetThickness(double thickness)
        {
            DrawAluminiumSheetPluginNative.Module1.DrawAluminiumSheetPlugin_setThickness(_nativePlugin, (float)thickness);
        }

        /// <summary>
        /// Forwards to DrawAluminiumSheetPlugin_MaxAngle with the same float narrowing as
        /// SetThickness.
        /// </summary>
        public unsafe void SetMaxAngle(double angle)
        {
            DrawAluminiumSheetPluginNative.Module1.DrawAluminiumSheetPlugin_MaxAngle(_nativePlugin, (float)angle);
        }

        public unsafe void setRadius(double radius)
        {
            DrawAluminiumSheetPluginNative.Module1.DrawAluminiumSheetPlugin_setRadius(_nativePlugin, (float)radius);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose2();
            }
            else
            {
                ReleaseNativePlugin();
            }
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
