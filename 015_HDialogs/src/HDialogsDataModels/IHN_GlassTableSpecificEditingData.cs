namespace HDialogsDataModels
{
    /// <summary>
    /// The tooltips shown in the specific editing mode, where only prices, surcharges, calculation
    /// variables, irregular shape and supplier may be overridden.
    /// </summary>
    public interface IHN_GlassTableSpecificEditingData
    {
        string MessageFor_GLASS_OVERRIDE_PRICE_TYPE { get; }
        string MessageFor_GLASS_OVERRIDE_GLASS_FORME { get; }
        string MessageFor_GLASS_OVERRIDE_CURRENCY { get; }
        string MessageFor_GLASS_OVERRIDE_PRICE_M2 { get; }
        string MessageFor_GLASS_OVERRIDE_COMPR_PRICE { get; }
        string MessageFor_GLASS_OVERRIDE_SUPP_ADDRESSE { get; }
        string MessageFor_GLASS_OVERRIDE_VAR_COST { get; }
        string MessageFor_GLASS_OVERRIDE_VAR_SURFACE { get; }
        string MessageFor_GLASS_OVERRIDE_VAR_PERIFERY { get; }
        string MessageFor_GLASS_OVERRIDE_VAR_WEIGHT { get; }
        string MessageFor_GLASS_OVERRIDE_VAR_SURCHARGE { get; }
        string MessageFor_GLASS_OVERRIDE_VAR_SURCHARGE_SURFACE { get; }
        string MessageFor_GLASS_OVERRIDE_VAR_SURCHARGE_RATIO { get; }
        string MessageFor_GLASS_OVERRIDE_SURCHARGE_SURFACE { get; }
        string MessageFor_GLASS_OVERRIDE_SURCHARGE_RATIO { get; }
    }
}
