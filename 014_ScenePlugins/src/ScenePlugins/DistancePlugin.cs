/*
 * Managed front for a native distance-dimension plugin. Each public call forwards _nativePlugin to
 * a matching DistancePluginNative.Module1 function, so every call needs the pointer to be live,
 * and disposal releases it via ReleaseNativePlugin.
 */
using HGraphregneDotNet;
using System;

namespace ScenePlugins
{
    public partial class DistancePlugin : ScenePlugin, IDisposable
    {
        private unsafe DistancePluginNative* _nativePlugin;

        private void Dispose2()
        {
            ReleaseNativePlugin();
        }

        public unsafe void DeleteDimensions()
        {
            DistancePluginNative.Module1.DistancePlugin_DeleteDimensions(_nativePlugin);
        }

        /// <summary>
        /// The int is cast straight to DIMENSION_STYLE, and GetDistanceMode casts the native result
        /// back to int, so callers work with the enum's underlying numbers.
        /// </summary>
        public unsafe void SetDistanceMode(int distanceMode)
        {
            DistancePluginNative.Module1.DistancePlugin_SetDistanceMode(_nativePlugin, (DistancePluginNative.DIMENSION_STYLE)distanceMode);
        }

        public unsafe int GetDistanceMode()
        {
            return (int)DistancePluginNative.Module1.DistancePlugin_GetDistanceMode(_nativePlugin);
        }

        public unsafe override IntPtr GetNativePlugin()
        {
            return (IntPtr)_nativePlugin;
        }

        /// <summary>
        /// Reports that this plugin uses undo/redo.
        /// </summary>
        public override bool UsesUndoRedo()
        {
            return true;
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
