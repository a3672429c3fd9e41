using System.Collections.Generic;

namespace Velranex
{
    /// <summary>The tables of the parts list output and which of them are shown.</summary>
    public interface IHN_PartList_TablesModel
    {
        List<IHN_PartList_Table> GetTables();

        IHN_PartList_Table GetTableByType(E_PartListTable type);

        void SetVisible(E_PartListTable type, bool visible);
    }
}
