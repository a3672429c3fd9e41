using System.Collections.Generic;
using System.ComponentModel;

namespace HDialogsDataModels
{
    /// <summary>
    /// Prices of a glass/panel: by surface or per piece, from a price per m² or from the price
    /// table; additional prices, surcharges, calculation variables, supplier and currency.
    /// Optional cost entries (the surcharge variables) may be null.
    /// </summary>
    public interface IHN_GlassTableModel_CommercialPart : INotifyPropertyChanged
    {
        IHN_Currency Currency { get; set; }
        IHN_CostType CostPrice { get; }
        IHN_CostType CostSurface { get; }
        IHN_CostType CostPerimeter { get; }
        IHN_CostType CostWeight { get; }
        IHN_CostType CostSurchargeIrregShapedGlass { get; }
        IHN_CostType CostSurchargeOnSurface { get; }
        IHN_CostType CostSurchargeHeightWidthRatio { get; }
        bool PriceTypeSurface { get; set; }
        bool PriceTypeCalculationPerSquare { get; set; }
        bool ComprehensivePriceChoosen { get; set; }
        double? MinPriceValue { get; set; }
        double MinSurfaceToBeInvoiced { get; set; }
        double PricePerSquare { get; set; }
        double AdditionalPricePerPiece { get; set; }
        double AdditionalPricePerSquare { get; set; }
        double AdditionalPricePerWeight { get; set; }
        double AdditionalPricePerMeter { get; set; }
        double Step { get; set; }
        string OrderNumber { get; set; }
        IHN_PriceTableModel PriceTable { get; }
        IHN_PalettePriceModel PalettePrice { get; }
        IHN_DbIdModel Supplier { get; }
        IHN_DbIdModel IrregularShape { get; }
        List<IHN_SurchargeLevel> SurchargesOnSurface { get; }
        List<IHN_SurchargeLevel> SurchargesOnHeightWidthRatio { get; }
    }
}
