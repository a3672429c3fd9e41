// Native-kernel stand-in (not the project's code): the native functions that the global Module1
// of 004 (src/Module1.cs) and the parts list presenter call: the flags of the parts list
// information, the selection of the parts list's visual parts, the destructors and the copies of
// the standard containers that Module1's helpers forward to.
using System;

internal static unsafe partial class Module1
{
    #region Parts list

    /// <summary>The gaskets flag of the parts list information.</summary>
    internal static int* mvp(H_PartsListInformation* information) => NativeHeap.Member<int>(information, "TotalLengthGaskets");

    /// <summary>The thermal break flag of the parts list information.</summary>
    internal static int* mvq(H_PartsListInformation* information) => NativeHeap.Member<int>(information, "TotalLengthThermalBreak");

    /// <summary>The fire resistant flag of the parts list information.</summary>
    internal static int* mvr(H_PartsListInformation* information) => NativeHeap.Member<int>(information, "TotalLengthFireResistant");

    /// <summary>Reads a flag.</summary>
    internal static int kee(int* flag) => *flag;

    /// <summary>Writes a flag.</summary>
    internal static void mcx(int* flag, int value) => *flag = value;

    /// <summary>Makes the selected visual part of a graphic object in the block given.</summary>
    internal static H_PartsList_SelectedVisualPart* ohn(H_PartsList_SelectedVisualPart* memory, void* graphObject)
    {
        NativeHeap.Set(memory, "GraphObject", (IntPtr)graphObject);
        return memory;
    }

    internal static void ohm(H_PartsList_SelectedVisualPart* visualPart, bool selected) => NativeHeap.Set(visualPart, "Selected", selected);

    internal static bool ohk(H_PartsList_SelectedVisualPart* visualPart) => NativeHeap.Get<bool>(visualPart, "Selected");

    internal static void ogk(H_PartsList_SelectedVisualPart* visualPart) => NativeHeap.Destroy(visualPart);

    /// <summary>The visual part of the included part's selection that shows the same graphic object, or null.</summary>
    internal static H_PartsList_SelectedVisualPart* ohl(H_PartsList_SelectedIncludedPart* includedPart, H_PartsList_SelectedVisualPart* visualPart)
    {
        IntPtr graphObject = NativeHeap.Get<IntPtr>(visualPart, "GraphObject");
        foreach (IntPtr item in NativeHeap.Items(includedPart))
        {
            if (NativeHeap.Get<IntPtr>((void*)item, "GraphObject") == graphObject)
            {
                return (H_PartsList_SelectedVisualPart*)item;
            }
        }
        return null;
    }

    /// <summary>Destroys the configuration of the parts list's grids.</summary>
    internal static void lfm(H_PartsListInDGConfiguration* configuration) => NativeHeap.Destroy(configuration);

    /// <summary>Applies a table's type configuration to the configuration of the grids.</summary>
    internal static void lqe(H_PartsListInDGConfiguration* configuration, H_PartsListTypeConfiguration* typeConfiguration)
    {
        PartsListTypeConfiguration_SetVisible(PartsListConfiguration_Type(configuration, NativeHeap.Get<int>(typeConfiguration, "Type")), PartsListTypeConfiguration_Visible(typeConfiguration));
    }

    #endregion

    #region Destructors of the kernel's objects and containers

    internal static void jbh(std.aaj* a) => NativeHeap.Destroy(a);

    internal static void jbk(std.zx* a) => NativeHeap.Destroy(a);

    internal static void jeq(std.abo* a) => NativeHeap.Destroy(a);

    internal static void ipb(std.rc* a) => NativeHeap.Destroy(a);

    internal static void iov(std.qq* a) => NativeHeap.Destroy(a);

    internal static void jji(std.ada* a) => NativeHeap.Destroy(a);

    internal static void jjx(std.adf* a) => NativeHeap.Destroy(a);

    internal static void jjz(std.adi* a) => NativeHeap.Destroy(a);

    internal static void jka(std.wa* a) => NativeHeap.Destroy(a);

    internal static void jks(std.ado* a) => NativeHeap.Destroy(a);

    internal static void hpn(std.ey* a) => NativeHeap.Destroy(a);

    internal static void jmr(std.aaz* a) => NativeHeap.Destroy(a);

    internal static void jov(std.wv* a) => NativeHeap.Destroy(a);

    internal static void jpr(std.afx* a) => NativeHeap.Destroy(a);

    internal static void jre(std.bm* a) => NativeHeap.Destroy(a);

    internal static void nsh(CFileDialog* a) => NativeHeap.Destroy(a);

    internal static void oul(H_EPD_Export* a) => NativeHeap.Destroy(a);

    internal static void AfxTryCleanup()
    {
    }

    #endregion

    #region Copies and nodes of the standard containers

    /// <summary>Copies the range into uninitialised memory; returns the end of the copy.</summary>
    internal static std.ps* jid(std.ps* first, std.ps* last, std.ps* dest, std.pq* allocator, std._General_ptr_iterator_tag iteratorTag, std._Any_tag anyTag)
    {
        return (std.ps*)CopyRange(first, last, dest);
    }

    internal static std.pv* jie(std.pv* first, std.pv* last, std.pv* dest, std.pt* allocator, std._General_ptr_iterator_tag iteratorTag, std._Any_tag anyTag)
    {
        return (std.pv*)CopyRange(first, last, dest);
    }

    private static void* CopyRange(void* first, void* last, void* dest)
    {
        long size = (byte*)last - (byte*)first;
        Buffer.MemoryCopy(first, dest, size, size);
        return (byte*)dest + size;
    }

    /// <summary>A new node of the container, placed after the one given.</summary>
    internal static std.adp* jlc(std.adq* container, void* where, std.ap allocator)
    {
        return NativeHeap.New<std.adp>();
    }

    #endregion
}
