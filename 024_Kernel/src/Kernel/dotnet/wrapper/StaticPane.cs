/*
 * Exposes a pane's static data, read from native code on each access with unit scaling applied.
 * The two resistance values are multiplied by 0.000001 and thickness by 1000. The three native
 * pointer fields start null, and these getters do not read them.
 */
namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 699, DefaultLabel = "Static Pane")]
    public unsafe partial class StaticPane : Kernel.dotnet.NativeStaticPane
    {
        public unsafe StaticPane(H_StaticPane* t) : base(t)
        {
        }

        #region Pointers
        unsafe private H_ResultContour* _result = null;
        unsafe private H_RatioForStress* _stressTop = null;
        unsafe private H_RatioForStress* _stressBottom = null;
        #endregion

        #region Properties

        [Kernel.dotnet.ContextProperty(TranslateID = 14, DefaultLabel = "Number")]
        public int Number
        {
            get
            {
                return Module1.tvu(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 700, DefaultLabel = "Resistance (top) (N/m²)")]
        public double ResistanceTop
        {
            get
            {
                // Example: a native value of 2,500,000 is reported as 2.5. ResistanceBottom
                // applies the same factor.
                return (Module1.tvp(pointer) * 0.000001);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 701, DefaultLabel = "Resistance (bottom) (N/m²)")]
        public double ResistanceBottom
        {
            get
            {
                return (Module1.tvq(pointer) * 0.000001);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 543, DefaultLabel = "Thickness (mm)")]
        public double Thickness
        {
            get
            {
                // Example: a native value of 0.006 becomes 6.
                return Module1.tvn(pointer) * 1000.0;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 702, DefaultLabel = "Weight")]
        public double Weight
        {
            get
            {
                // Weight and Poisson are passed through without scaling.
                return Module1.tvo(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 703, DefaultLabel = "Poisson")]
        public double Poisson
        {
            get
            {
                return Module1.tvr(pointer);
            }
        }

        #endregion
    }
}
