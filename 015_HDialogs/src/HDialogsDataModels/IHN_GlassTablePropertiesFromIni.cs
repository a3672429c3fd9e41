/*
 * Two flags the glass table reads: glazing surcharges and solar factor.
 */
namespace HDialogsDataModels
{
    public interface IHN_GlassTablePropertiesFromIni
    {
        bool GlazingSurchargesEnabled { get; }
        bool UValueConfig_SolarFactorEnabledIni { get; }
    }
}
