/*
 * Exposes a profile combination's measures, read from native code on each access. Surface is
 * divided by one million, and UfValue falls back to the configured U-value method when the
 * combination itself has none.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 574, DefaultLabel = "Profile Combination")]
    public unsafe partial class ProfileCombination : Kernel.dotnet.NativeCombination
    {
        public unsafe ProfileCombination(H_UCombination* t) : base(t)
        {
        }

        private List<string> _articleIDs = null;

        [Kernel.dotnet.ContextProperty(TranslateID = 451, DefaultLabel = "Length")]
        public double Length
        {
            get
            {
                return Module1.tse(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 575, DefaultLabel = "Surface")]
        public double Surface
        {
            get
            {
                // Example: a native value of 2,500,000 is returned as 2.5.
                return Module1.tsc(pointer) / 1000000.0;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 65, DefaultLabel = "Width")]
        public double Width
        {
            get
            {
                return Module1.tsb(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 94, DefaultLabel = "Uf Value (W/m²K)")]
        public double UfValue
        {
            get
            {
                // When the combination's own method is UMETHOD_NONE, the method from
                // Module1.tfe(Module1.UValueConfig()) is used instead, and the stored method is
                // left unchanged.
                var method = Module1.tsa(pointer);
                if (method == E_UMethod.UMETHOD_NONE)
                    method = Module1.tfe(Module1.UValueConfig());
                return Module1.trz(pointer, method);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 162, DefaultLabel = "U Value Method")]
        public UValueMethod UValueMethod
        {
            get
            {
                // Returns the stored method as it is. It can therefore differ from the method
                // UfValue actually computed with.
                return (UValueMethod)Module1.tsa(pointer);
            }
        }
    }
}
