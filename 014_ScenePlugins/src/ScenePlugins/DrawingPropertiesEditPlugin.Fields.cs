using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScenePlugins
{
    public unsafe partial class DrawingPropertiesEditPlugin
    {
        /// <summary>
        /// The value fields of a drawing tool: they follow the tool's active state and show while
        /// both are active.
        /// </summary>
        public DrawingPropertiesEditPlugin(ScenePlugin parent) : base(parent.IsActive())
        {
            _parent = parent;
            _properties = new Dictionary<byte, DrawingPropertyField>();
            _nativePlugin = Module1.NewPlugin<DrawingPropertiesEditPluginNative>();
            _showWhenActive = true;
            parent.OnActiveStateChanged += OnActiveStateChanged;
            base.OnActiveStateChanged += (active, sender) => OnActiveChanged(active);
        }

        /// <summary>The fields take the typed keys while they are shown.</summary>
        public override bool UsesTextInput()
        {
            return _showNow;
        }

        /// <summary>
        /// Lays the fields out again around their scene points; without force only while they
        /// show.
        /// </summary>
        void UpdatePropertiesPositions(bool force)
        {
            if (_duringPositionsUpdate || (!_showNow && !force))
                return;
            _duringPositionsUpdate = true;
            try
            {
                var screenReserved = new List<Rectangle>();
                foreach (var property in _properties.Values)
                    UpdateProperty(property, ref screenReserved);
            }
            finally
            {
                _duringPositionsUpdate = false;
            }
        }

        /// <summary>The point of the viewer that shows the scene point.</summary>
        Point GetPositionOnControl(HGM_Point3D* pointOnScene)
        {
            return Module1.SceneToControl(_manager != null ? _manager.GetPointerCamera() : IntPtr.Zero, pointOnScene);
        }

        /// <summary>Tells the native tool which field has the focus (-1: none).</summary>
        void FocusChange(DrawingPropertyField field)
        {
            Module1.DrawingPropertiesEditPlugin_FocusChange(_nativePlugin, field == null ? -1 : field.ID);
        }

        void ReleaseNativePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }
    }
}
