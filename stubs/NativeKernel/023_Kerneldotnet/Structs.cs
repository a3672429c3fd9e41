// Native-kernel stand-in (not the project's code): the native structs that the 023 wrappers
// point to, opaque as the wrappers use them, at the size the code states where it states one.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
public struct HGM_Layer { }

[NativeCppClass]
public struct HGM_SceneWeakPtr { }

[NativeCppClass]
public struct HGM_TrimsGroup { }

[NativeCppClass]
public struct HG_Block { }

[NativeCppClass]
public struct HM_EndEdgeType { }

[NativeCppClass]
public struct HM_EndInfillType { }

[NativeCppClass]
public struct HM_EndNodeType { }

[NativeCppClass]
public struct HM_LanguageText { }

[NativeCppClass]
public struct HP_Article { }

[NativeCppClass]
public struct HP_Basis { }

[NativeCppClass]
public struct HP_Change { }

[StructLayout(LayoutKind.Sequential, Size = 192)]
[NativeCppClass]
public struct HP_ERPExportConfig { }

[NativeCppClass]
public struct HP_EdgeType { }

[NativeCppClass]
public struct HP_Image { }

[NativeCppClass]
public struct HP_PieceArticle { }

[NativeCppClass]
public struct HP_PieceArticleRoot { }

[NativeCppClass]
public struct HP_UserConfiguration { }

[NativeCppClass]
public struct H_3DFramework { }

[StructLayout(LayoutKind.Sequential, Size = 1656)]
[NativeCppClass]
public struct H_Address { }

[NativeCppClass]
public struct H_Choice8 { }

[NativeCppClass]
public struct H_Construction { }

[StructLayout(LayoutKind.Sequential, Size = 600)]
[NativeCppClass]
public struct H_Cost { }

[NativeCppClass]
public struct H_CrossSectionDimensionConfig { }

[NativeCppClass]
public struct H_CrossSectionDimensionConfigList { }

[StructLayout(LayoutKind.Sequential, Size = 440)]
[NativeCppClass]
public struct H_DimensioningConfig { }

[NativeCppClass]
public struct H_DoubleVariableAngleExpression { }

[NativeCppClass]
public struct H_DoubleVariableDistanceExpression { }

[NativeCppClass]
public struct H_DoubleVariableExpression { }

[NativeCppClass]
public struct H_Drawing { }

[NativeCppClass]
public struct H_DxfInformation { }

[NativeCppClass]
public struct H_Error { }

[StructLayout(LayoutKind.Sequential, Size = 280)]
[NativeCppClass]
public struct H_ExcelCellStyle { }

[StructLayout(LayoutKind.Sequential, Size = 208)]
[NativeCppClass]
public struct H_ExcelHeader { }

[StructLayout(LayoutKind.Sequential, Size = 104)]
[NativeCppClass]
public struct H_ExcelHeaderEntry { }

[NativeCppClass]
public struct H_ExcelIO { }

[NativeCppClass]
public struct H_FrameworkTypeReference { }

[NativeCppClass]
public struct H_GenFramework { }

[NativeCppClass]
public struct H_GroupElement { }

[NativeCppClass]
public struct H_Image { }

/// <summary>
/// A job of the kernel: its number and its description (a native string: the pointer to its
/// characters first), which the job's object writes and the report wrappers read.
/// </summary>
[NativeCppClass]
public unsafe struct H_Job
{
    public int m_iNumber;
    public char* m_pDescription;
}

[NativeCppClass]
public struct H_JobItem { }

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
public struct H_K_BackgroundWorkerEvent { }

[NativeCppClass]
public struct H_Layer { }

[StructLayout(LayoutKind.Sequential, Size = 528)]
[NativeCppClass]
public struct H_LengthArticleSet { }

[NativeCppClass]
public struct H_LengthPart { }

[NativeCppClass]
public struct H_List { }

[NativeCppClass]
public struct H_MemoryItem { }

[NativeCppClass]
public struct H_ModelObject { }

[NativeCppClass]
public struct H_ModelObjectList { }

[NativeCppClass]
public struct H_OrderListPart { }

[NativeCppClass]
public struct H_OtherConfiguration { }

[NativeCppClass]
public struct H_Parray { }

[StructLayout(LayoutKind.Sequential, Size = 920)]
[NativeCppClass]
public struct H_ProfileGroupIdealOrderLength { }

[NativeCppClass]
public struct H_SceneCallback { }

[NativeCppClass]
public struct H_VariableExpressionList { }

[NativeCppClass]
public struct IH_MemoryReader { }

[NativeCppClass]
public struct IH_MemoryWriter { }

[NativeCppClass]
public struct IH_WinFormPickerParameters { }

[NativeCppClass]
public struct Licences { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct NativeHandleSlot { }

namespace NativeLayouts
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct NativeBlock16B { }
}

namespace Update
{
    [NativeCppClass]
    public struct HUpdateManager { }
}

/// <summary>Module whose commercial activation the licence set is asked about.</summary>
public enum moduleType
{
    eErpPps,
    eExtendedErp
}

internal enum language_type
{
    deutsch
}

internal enum E_DimensionType
{
}

namespace ModuleAnchor
{
    /// <summary>The type whose module is this assembly (the C++ module anchor).</summary>
    internal class ThisModule
    {
    }
}

[NativeCppClass]
public struct H_ActionExpression { }

[NativeCppClass]
public struct H_VariableAction { }

[NativeCppClass]
public struct HP_FormLanguageText { }

[NativeCppClass]
public struct HP_WYSIWYGData { }

[NativeCppClass]
public struct HP_Choice { }

[NativeCppClass]
public struct H_CostList { }

[NativeCppClass]
public struct H_ExcelHeaderList { }
