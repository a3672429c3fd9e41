/*
 * Exposes a static panel's wind loads, safety factor and weight. Each is read straight from native
 * code on every access, with no scaling or caching. The _panes list starts null, and these getters
 * never fill it.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 710, DefaultLabel = "Static Panel")]
    public unsafe partial class StaticPanel : Kernel.dotnet.NativeStaticPanel
    {
        public unsafe StaticPanel(H_StaticPanel* t) : base(t)
        {
        }

        private List<StaticPane> _panes = null;

        [Kernel.dotnet.ContextProperty(TranslateID = 712, DefaultLabel = "Wind Load (ext.)")]
        public double WindLoadExternal
        {
            get
            {
                // The external and internal wind loads come from different readers, twc and twb.
                // Each reader must stay under its matching label.
                return Module1.twc(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 713, DefaultLabel = "Wind Load (int.)")]
        public double WindLoadInternal
        {
            get
            {
                return Module1.twb(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 678, DefaultLabel = "Safety Factor")]
        public double SafetyFactor
        {
            get
            {
                return Module1.tvy(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 702, DefaultLabel = "Weight")]
        public double Weight
        {
            get
            {
                // Shares TranslateID 702 and the label Weight with StaticPane.Weight, so both show
                // under the same translated text.
                return Module1.tvz(pointer);
            }
        }
    }
}
