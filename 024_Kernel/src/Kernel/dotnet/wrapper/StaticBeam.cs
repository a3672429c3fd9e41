/*
 * Presents a beam's static results as twenty read-only values: minimum and maximum deflection,
 * moment, shear, stress and reaction, each along X and Y. Every getter calls Module1.tub on the
 * beam pointer and passes that result to its own Module1 reader. Nothing is cached, so each read
 * goes to native code. ReleaseComponents passes release on to the cached drawing only.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 619, DefaultLabel = "Static Beam")]
    public unsafe partial class StaticBeam : Kernel.dotnet.NativeStaticBeam
    {
        public unsafe StaticBeam(H_StaticBeam* t) : base(t)
        {
        }

        #region Private fields
        /// <summary>
        /// These cached references start null. Of them, ReleaseComponents looks only at _drawing.
        /// </summary>
        private string _code = null;
        private ImageDrawing _drawing = null;
        private List<StaticSupport> _supports = null;
        private List<StaticLoad> _loads = null;
        #endregion

        #region Output properties

        [Kernel.dotnet.ContextProperty(TranslateID = 623, DefaultLabel = "Deflection X (min)")]
        public double DeflectionXMin
        {
            get
            {
                // tub is evaluated again in every getter, so reading all twenty values makes
                // twenty tub calls. The readers run downward from tua to tth across the properties
                // in order.
                return Module1.tua(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 624, DefaultLabel = "Deflection X (max)")]
        public double DeflectionXMax
        {
            get
            {
                // Min and max of a pair come from different readers. The label shown comes from
                // the attribute alone, so the reader named here must match it.
                return Module1.ttz(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 625, DefaultLabel = "Deflection Y (min)")]
        public double DeflectionYMin
        {
            get
            {
                return Module1.tty(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 626, DefaultLabel = "Deflection Y (max)")]
        public double DeflectionYMax
        {
            get
            {
                return Module1.ttx(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 631, DefaultLabel = "Moment X (min)")]
        public double MomentXMin
        {
            get
            {
                // Moment values follow the same X min, X max, Y min, Y max order, with
                // TranslateIDs 631 to 634.
                return Module1.ttw(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 632, DefaultLabel = "Moment X (max)")]
        public double MomentXMax
        {
            get
            {
                return Module1.ttv(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 633, DefaultLabel = "Moment Y (min)")]
        public double MomentYMin
        {
            get
            {
                return Module1.ttu(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 634, DefaultLabel = "Moment Y (max)")]
        public double MomentYMax
        {
            get
            {
                return Module1.ttt(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 635, DefaultLabel = "Shear X (min)")]
        public double ShearXMin
        {
            get
            {
                // Shear values follow the same order, with TranslateIDs 635 to 638.
                return Module1.tts(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 636, DefaultLabel = "Shear X (max)")]
        public double ShearXMax
        {
            get
            {
                return Module1.ttr(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 637, DefaultLabel = "Shear Y (min)")]
        public double ShearYMin
        {
            get
            {
                return Module1.ttq(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 638, DefaultLabel = "Shear Y (max)")]
        public double ShearYMax
        {
            get
            {
                return Module1.ttp(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 639, DefaultLabel = "Stress X (min)")]
        public double StressXMin
        {
            get
            {
                // Stress values follow the same order, with TranslateIDs 639 to 642.
                return Module1.tto(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 640, DefaultLabel = "Stress X (max)")]
        public double StressXMax
        {
            get
            {
                return Module1.ttn(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 641, DefaultLabel = "Stress Y (min)")]
        public double StressYMin
        {
            get
            {
                return Module1.ttm(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 642, DefaultLabel = "Stress Y (max)")]
        public double StressYMax
        {
            get
            {
                return Module1.ttl(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 643, DefaultLabel = "Reaction X (min)")]
        public double ReactionXMin
        {
            get
            {
                // Reaction values follow the same order, with TranslateIDs 643 to 646.
                return Module1.ttk(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 644, DefaultLabel = "Reaction X (max)")]
        public double ReactionXMax
        {
            get
            {
                return Module1.ttj(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 645, DefaultLabel = "Reaction Y (min)")]
        public double ReactionYMin
        {
            get
            {
                return Module1.tti(Module1.tub(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 646, DefaultLabel = "Reaction Y (max)")]
        public double ReactionYMax
        {
            get
            {
                return Module1.tth(Module1.tub(pointer));
            }
        }
        #endregion

        #region Public methods

        public virtual void ReleaseComponents()
        {
            // Only the drawing is released here, and a null _drawing is skipped.
            if (this._drawing != null) this._drawing.ReleaseComponents();
        }

        #endregion
    }
}
