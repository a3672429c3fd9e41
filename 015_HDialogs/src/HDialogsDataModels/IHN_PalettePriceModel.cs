using System.Collections.Generic;
using System.Data;

namespace HDialogsDataModels
{
    /// <summary>
    /// Prices per palette (package) and package unit: table "priceTable" holds the palette id in
    /// its first column and one price column per package unit.
    /// </summary>
    public interface IHN_PalettePriceModel
    {
        DataSet PriceTableData { get; }
        Dictionary<string, string> GetPaletteList();
        void UpdateCurrency(IHN_Currency currency);
    }
}
