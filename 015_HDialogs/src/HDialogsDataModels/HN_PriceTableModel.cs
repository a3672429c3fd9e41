/*
 * A price table of numeric column headers and rows of cell values, which can be rounded in place.
 */
using System;
using System.Collections.Generic;

namespace HDialogsDataModels
{
    public class HN_PriceTableModel : IHN_PriceTableModel
    {
        public List<int> Columns { get; } = new List<int>();
        public List<IHN_PriceTableRowModel> Rows { get; } = new List<IHN_PriceTableRowModel>();

        public void RoundValuesTo(byte digits)
        {
            foreach (var row in Rows)
            {
                for (int i = 0; i < row.Cells.Count; i++)
                    row.Cells[i] = Math.Round(row.Cells[i], digits, MidpointRounding.AwayFromZero);
            }
        }
    }
}
