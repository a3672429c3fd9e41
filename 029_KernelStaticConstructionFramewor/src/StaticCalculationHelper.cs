using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    /// <summary>
    /// Checks the construction's profiles against its loads and deflection limits with the
    /// kernel's statics calculation, which reads the construction's native statics and sections.
    /// </summary>
    public class StaticCalculationHelper
    {
        private readonly ModelWrapper.StaticConstruction _construction;

        public StaticCalculationHelper(ModelWrapper.StaticConstruction construction)
        {
            _construction = construction;
        }

        /// <summary>
        /// True when every profile holds; results gets the calculation's report (RTF).
        /// </summary>
        public unsafe bool VerificateProfiles(ref string results)
        {
            ShapeGeometryHelper.Internal3DFrameworkToNative(_construction);
            _construction.GetStaticResource().ToNative();
            return StaticCalcModule.StaticCalculation.VerificateProfiles((H_StaticConstruction*)_construction.GetNative(), ref results);
        }
    }
}
