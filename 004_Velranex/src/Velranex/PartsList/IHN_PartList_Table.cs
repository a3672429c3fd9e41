using System.Collections;

namespace Velranex
{
    /// <summary>One table of the parts list output, with the kernel's configuration of its type.</summary>
    public unsafe interface IHN_PartList_Table
    {
        H_PartsListTypeConfiguration* GetNativeTypeConfiguration();

        E_PartListTable Type { get; }

        /// <summary>Whether the table is among those the output shows.</summary>
        bool Visible { get; }

        /// <summary>The rows of the output grid (HN_PartList_Part rows, one per selected included part).</summary>
        IList GetRows();
    }
}
