using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// A row of the price table: its height and one price per width column.
    /// </summary>
    public interface IHN_PriceTableRowModel
    {
        int RowName { get; }
        List<double> Cells { get; }
    }
}
