/*
 * Exposes a native static configuration's boundary condition settings to the context system,
 * reading the native object on every access.
 */
using Kernel.dotnet.context;
using Kernel.dotnet.wrapper;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 922, DefaultLabel = "Static Configuration")]
    public partial class StaticConfiguration : StaticConfigNative
    {
        public unsafe StaticConfiguration(H_StaticConfig* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 926, DefaultLabel = "Is Boundary Condition absolute?")]
        public bool IsBoundaryConditionAbsolute
        {
            get
            {
                unsafe
                {
                    return HN_StaticConfig.IsBoundaryConditionAbsolute(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 928, DefaultLabel = "Boundary Condition position (mm)")]
        public double BoundaryConditionPosition
        {
            get
            {
                unsafe
                {
                    // The same property returns either the absolute or the relative position
                    // depending on this flag. Callers must check IsBoundaryConditionAbsolute to
                    // know which one they got.
                    if (HN_StaticConfig.IsBoundaryConditionAbsolute(pointer))
                    {
                        return HN_StaticConfig.GetBoundaryConditionAbsolutePosition(pointer);
                    }
                    return HN_StaticConfig.GetBoundaryConditionRelativePosition(pointer);
                }
            }
        }
    }
}
