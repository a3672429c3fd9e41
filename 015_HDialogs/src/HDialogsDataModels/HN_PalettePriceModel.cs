/*
 * Price table for palettes: a DataSet with one table holding a palette id column and one price
 * column per package unit, together with the palette list and the currency chosen for the prices.
 */
using System.Collections.Generic;
using System.Data;

namespace HDialogsDataModels
{
    public class HN_PalettePriceModel : IHN_PalettePriceModel
    {
        private readonly Dictionary<string, string> _palettes;

        /// <param name="palettes">palette number and its text, as the palette column lists them</param>
        /// <param name="packageUnits">the price columns, one per package unit</param>
        public HN_PalettePriceModel(Dictionary<string, string> palettes, IEnumerable<string> packageUnits)
        {
            // The dictionary is kept as given, so GetPaletteList returns the caller's own
            // instance.
            _palettes = palettes;
            PriceTableData = new DataSet();
            DataTable table = PriceTableData.Tables.Add("priceTable");
            table.Columns.Add("paletteID");
            foreach (string unit in packageUnits)
                table.Columns.Add(unit).DefaultValue = "0.000000";
        }

        public DataSet PriceTableData { get; }

        /// <summary>
        /// Null until UpdateCurrency is called.
        /// </summary>
        public IHN_Currency Currency { get; private set; }

        public Dictionary<string, string> GetPaletteList()
        {
            return _palettes;
        }

        public void UpdateCurrency(IHN_Currency currency)
        {
            Currency = currency;
        }
    }
}
