// Native-kernel stand-in (not the project's code): the parts list configuration of a job (the
// accumulated mode and the configuration of each output table) that the parts list dialog reads
// and writes; the kernel's editor of the configuration (a native dialog) is not here.
internal static unsafe partial class Module1
{
    /// <summary>The job's parts list configuration (72 bytes), the same block each time.</summary>
    internal static H_PartsListInDGConfiguration* H_Job_PartsListConfiguration(H_Job* job) => (H_PartsListInDGConfiguration*)NativeHeap.Member(job, "PartsListConfiguration", 72);

    internal static bool PartsListConfiguration_Accumulated(H_PartsListInDGConfiguration* configuration) => NativeHeap.Get<bool>(configuration, "Accumulated");

    internal static void PartsListConfiguration_SetAccumulated(H_PartsListInDGConfiguration* configuration, bool accumulated) => NativeHeap.Set(configuration, "Accumulated", accumulated);

    /// <summary>The configuration of the output table of the type (visible unless hidden).</summary>
    internal static H_PartsListTypeConfiguration* PartsListConfiguration_Type(H_PartsListInDGConfiguration* configuration, int type)
    {
        H_PartsListTypeConfiguration* typeConfiguration = NativeHeap.Member<H_PartsListTypeConfiguration>(configuration, "Type" + type);
        NativeHeap.Set(typeConfiguration, "Type", type);
        return typeConfiguration;
    }

    internal static bool PartsListTypeConfiguration_Visible(H_PartsListTypeConfiguration* typeConfiguration) => !NativeHeap.Get<bool>(typeConfiguration, "Hidden");

    internal static void PartsListTypeConfiguration_SetVisible(H_PartsListTypeConfiguration* typeConfiguration, bool visible) => NativeHeap.Set(typeConfiguration, "Hidden", !visible);

    /// <summary>Copies the configuration: its mode and the visibility of each table it holds.</summary>
    internal static void PartsListConfiguration_Copy(H_PartsListInDGConfiguration* target, H_PartsListInDGConfiguration* source)
    {
        PartsListConfiguration_SetAccumulated(target, PartsListConfiguration_Accumulated(source));
        foreach (Velranex.E_PartListTable type in new[] { Velranex.E_PartListTable._Parts, Velranex.E_PartListTable._Articles, Velranex.E_PartListTable._Profiles })
        {
            PartsListTypeConfiguration_SetVisible(PartsListConfiguration_Type(target, (int)type), PartsListTypeConfiguration_Visible(PartsListConfiguration_Type(source, (int)type)));
        }
    }

    /// <summary>The kernel's editor of the configuration (a native dialog, not rebuilt): nothing is changed.</summary>
    internal static bool PartsListConfiguration_Edit(H_PartsListInDGConfiguration* configuration) => false;
}
