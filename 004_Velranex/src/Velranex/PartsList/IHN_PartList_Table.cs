namespace Velranex
{
    /// <summary>One table of the parts list output, with the kernel's configuration of its type.</summary>
    public unsafe interface IHN_PartList_Table
    {
        H_PartsListTypeConfiguration* GetNativeTypeConfiguration();
    }
}
