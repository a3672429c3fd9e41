/*
 * One row of a price table: its integer name and its cell values, which start empty.
 */
using System.Collections.Generic;

namespace HDialogsDataModels
{
    public class HN_PriceTableRowModel : IHN_PriceTableRowModel
    {
        public HN_PriceTableRowModel(int rowName)
        {
            RowName = rowName;
            Cells = new List<double>();
        }

        public int RowName { get; }
        public List<double> Cells { get; }
    }
}
