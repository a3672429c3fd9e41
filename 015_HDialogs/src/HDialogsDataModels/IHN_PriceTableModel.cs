using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// Price by size: the columns are widths, the rows heights (cm).
    /// </summary>
    public interface IHN_PriceTableModel
    {
        List<int> Columns { get; }
        List<IHN_PriceTableRowModel> Rows { get; }
        void RoundValuesTo(byte digits);
    }
}
