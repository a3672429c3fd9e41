using System;
using System.Collections.Generic;
using GdiDrawingControl;
using VisualDrawing;

namespace PrintControl
{
    /// <summary>
    /// The print preview's 2-D drawing: one database with a layer per Layer2D, drawn in the order
    /// of the enumeration (the drawing lowest, the test markers on top), and the settings of the
    /// delayed input boxes.
    /// </summary>
    internal class Framework
    {
        private readonly Dictionary<Layer2D, Guid> mLayers = new Dictionary<Layer2D, Guid>();

        public VisualDrawingDatabase Database2D { get; }

        /// <summary>
        /// True when an input box parses its text once typing has paused, without waiting for
        /// Return or for the focus to leave.
        /// </summary>
        public bool AutoUpdate { get; set; } = true;

        /// <summary>
        /// The pause, in seconds, after which an input box parses its text.
        /// </summary>
        public int AutoUpdateDelayValue { get; set; } = 1;

        public Framework()
        {
            Database2D = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            foreach (Layer2D layer in Enum.GetValues(typeof(Layer2D)))
            {
                mLayers[layer] = Database2D.CreateEmptyLayer();
            }
        }

        internal Guid Get2DLayer(Layer2D pLayer)
        {
            return mLayers[pLayer];
        }

        internal int Get2DLayerDrawingPriority(Layer2D pLayer)
        {
            return (int)pLayer;
        }

        /// <summary>
        /// The layers shown and printed: the drawing, the page grid and the page overlaps. The
        /// sizing and symbol layers only measure, and the test layers mark positions for debugging.
        /// </summary>
        internal IEnumerable<Guid> VisibleLayers()
        {
            return new[] { Get2DLayer(Layer2D.Drawing), Get2DLayer(Layer2D.Grid), Get2DLayer(Layer2D.OverlapPage) };
        }
    }
}
