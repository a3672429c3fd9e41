// Native-kernel stand-in (not the project's code): the native structs that the 004 code points to,
// opaque as the code uses them, at the size the code states where it states one. The GCHandle
// slots (aba, abi..abn, adk, zk, zs) hold one handle as a 64-bit integer.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct aba { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct abi { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct abj { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct abk { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct abl { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct abm { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct abn { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct adk { }

[NativeCppClass]
public struct AFX_EXCEPTION_LINK { }

[NativeCppClass]
public struct CFileDialog { }

[NativeCppClass]
public struct H_ContentHandler { }

[NativeCppClass]
public struct H_Date { }

[StructLayout(LayoutKind.Sequential, Size = 1472)]
[NativeCppClass]
public struct H_EPD_Export { }

[NativeCppClass]
public struct H_FileDlg { }

[NativeCppClass]
public struct H_Help { }

[NativeCppClass]
public struct H_JobResultHandler { }

[NativeCppClass]
public struct H_PartsList_SelectedIncludedPart { }

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
public struct H_PartsList_SelectedVisualPart { }

[NativeCppClass]
public struct H_PartsListInformation { }

[NativeCppClass]
public struct H_TypeReference { }

[NativeCppClass]
public struct H_WinFormRtfViewer { }

[NativeCppClass]
public struct HN_DGPartsList { }

[NativeCppClass]
public struct HP_Choice { }

[NativeCppClass]
public struct HP_FormLanguageText { }

[NativeCppClass]
public struct HP_OrderNumberConfig { }

[NativeCppClass]
public struct SceneGraph2Generator { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct zk { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct zs { }

[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
public struct H_DbTypeId { }

[NativeCppClass]
public struct H_VariableExpression { }

[NativeCppClass]
public struct H_Expression { }

[NativeCppClass]
public struct H_VariableBoolDefinition { }

[NativeCppClass]
public struct H_VariableInt32Expression { }

[NativeCppClass]
public struct H_VariableDoubleExpression { }

[NativeCppClass]
public struct H_VariableDoubleArrayExpression { }

[NativeCppClass]
public struct H_VariableArticleExpression { }

[NativeCppClass]
public struct H_VariableFixedGlazingExpression { }

[NativeCppClass]
public struct H_VariableDbTypIdExpression { }

[NativeCppClass]
public struct H_VariableVeListDefinition { }

[NativeCppClass]
public struct HG_List { }

[NativeCppClass]
public struct H_SelectionPartsOfWindowView { }

[NativeCppClass]
public struct H_ViewWnd { }

namespace boost
{
    [NativeCppClass]
    public struct gq { }

    [NativeCppClass]
    public struct gs { }
}

namespace boost._bi
{
    [NativeCppClass]
    public struct zm { }

    [NativeCppClass]
    public struct zn { }
}

namespace std
{
    [NativeCppClass]
    public struct _Any_tag { }

    [NativeCppClass]
    public struct _General_ptr_iterator_tag { }

    [NativeCppClass]
    public struct aaj { }

    [NativeCppClass]
    public struct aam { }

    [NativeCppClass]
    public struct aan { }

    [NativeCppClass]
    public struct aaz { }

    [NativeCppClass]
    public struct abh { }

    [NativeCppClass]
    public struct abo { }

    [NativeCppClass]
    public struct abq { }

    [NativeCppClass]
    public struct abs { }

    [NativeCppClass]
    public struct abz { }

    [NativeCppClass]
    public struct aca { }

    [NativeCppClass]
    public struct acc { }

    [NativeCppClass]
    public struct aci { }

    [NativeCppClass]
    public struct acn { }

    [NativeCppClass]
    public struct aco { }

    [NativeCppClass]
    public struct ada { }

    [NativeCppClass]
    public struct ade { }

    [NativeCppClass]
    public struct adf { }

    [NativeCppClass]
    public struct adh { }

    [NativeCppClass]
    public struct adi { }

    [NativeCppClass]
    public struct adj { }

    [NativeCppClass]
    public struct adm { }

    [NativeCppClass]
    public struct adn { }

    [NativeCppClass]
    public struct ado { }

    [NativeCppClass]
    public struct adp { }

    [NativeCppClass]
    public struct adq { }

    [NativeCppClass]
    public struct adx { }

    [NativeCppClass]
    public struct ady { }

    [NativeCppClass]
    public struct adz { }

    [NativeCppClass]
    public struct aeb { }

    [NativeCppClass]
    public struct aec { }

    [NativeCppClass]
    public struct aei { }

    [NativeCppClass]
    public struct ael { }

    [NativeCppClass]
    public struct aep { }

    [NativeCppClass]
    public struct aeq { }

    [NativeCppClass]
    public struct aes { }

    [NativeCppClass]
    public struct aet { }

    [NativeCppClass]
    public struct aeu { }

    [NativeCppClass]
    public struct aew { }

    [NativeCppClass]
    public struct aey { }

    [NativeCppClass]
    public struct afb { }

    [NativeCppClass]
    public struct afe { }

    [NativeCppClass]
    public struct afn { }

    [NativeCppClass]
    public struct afq { }

    [NativeCppClass]
    public struct afr { }

    [NativeCppClass]
    public struct afu { }

    [NativeCppClass]
    public struct afw { }

    [NativeCppClass]
    public struct afx { }

    [NativeCppClass]
    public struct afz { }

    [NativeCppClass]
    public struct ap { }

    [NativeCppClass]
    public struct bb { }

    [NativeCppClass]
    public struct bj { }

    [NativeCppClass]
    public struct bk { }

    [NativeCppClass]
    public struct bm { }

    [NativeCppClass]
    public struct bn { }

    [NativeCppClass]
    public struct bq { }

    [NativeCppClass]
    public struct cd { }

    [NativeCppClass]
    public struct ef { }

    [NativeCppClass]
    public struct ey { }

    [NativeCppClass]
    public struct hp { }

    [NativeCppClass]
    public struct HpObjectPtrList { }

    [NativeCppClass]
    public struct hq { }

    [NativeCppClass]
    public struct jd { }

    [NativeCppClass]
    public struct lv { }

    [NativeCppClass]
    public struct ox { }

    [NativeCppClass]
    public struct pb { }

    [NativeCppClass]
    public struct pe { }

    [NativeCppClass]
    public struct pf { }

    [NativeCppClass]
    public struct pg { }

    [NativeCppClass]
    public struct ph { }

    [NativeCppClass]
    public struct pq { }

    [NativeCppClass]
    public struct ps { }

    [NativeCppClass]
    public struct pt { }

    [NativeCppClass]
    public struct pv { }

    [NativeCppClass]
    public struct qn { }

    [NativeCppClass]
    public struct qp { }

    [NativeCppClass]
    public struct qq { }

    [NativeCppClass]
    public struct rc { }

    [NativeCppClass]
    public struct uu { }

    [NativeCppClass]
    public struct uw { }

    [NativeCppClass]
    public struct ux { }

    [NativeCppClass]
    public struct uy { }

    [NativeCppClass]
    public struct vm { }

    [NativeCppClass]
    public struct vn { }

    [NativeCppClass]
    public struct vu { }

    [NativeCppClass]
    public struct vx { }

    [NativeCppClass]
    public struct wa { }

    [NativeCppClass]
    public struct wc { }

    [NativeCppClass]
    public struct we { }

    [NativeCppClass]
    public struct wg { }

    [NativeCppClass]
    public struct wn { }

    [NativeCppClass]
    public struct wo { }

    [NativeCppClass]
    public struct wq { }

    [NativeCppClass]
    public struct wr { }

    [NativeCppClass]
    public struct ws { }

    [NativeCppClass]
    public struct wv { }

    [NativeCppClass]
    public struct wx { }

    [NativeCppClass]
    public struct xa { }

    [NativeCppClass]
    public struct xb { }

    [NativeCppClass]
    public struct xc { }

    [NativeCppClass]
    public struct xe { }

    [NativeCppClass]
    public struct xf { }

    [NativeCppClass]
    public struct xh { }

    [NativeCppClass]
    public struct xi { }

    [NativeCppClass]
    public struct xj { }

    [NativeCppClass]
    public struct xl { }

    [NativeCppClass]
    public struct xm { }

    [NativeCppClass]
    public struct xo { }

    [NativeCppClass]
    public struct xp { }

    [NativeCppClass]
    public struct xr { }

    [NativeCppClass]
    public struct xt { }

    [NativeCppClass]
    public struct xv { }

    [NativeCppClass]
    public struct xw { }

    [NativeCppClass]
    public struct yb { }

    [NativeCppClass]
    public struct yc { }

    [NativeCppClass]
    public struct yd { }

    [NativeCppClass]
    public struct yq { }

    [NativeCppClass]
    public struct ys { }

    [NativeCppClass]
    public struct yt { }

    [NativeCppClass]
    public struct yv { }

    [NativeCppClass]
    public struct yw { }

    [NativeCppClass]
    public struct yy { }

    [NativeCppClass]
    public struct za { }

    [NativeCppClass]
    public struct zh { }

    [NativeCppClass]
    public struct zv { }

    [NativeCppClass]
    public struct zx { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    public struct zz { }
}

[NativeCppClass]
public struct H_WinFormInputDataCode { }

[NativeCppClass]
public struct H_BalustradeSegment { }

[NativeCppClass]
public struct H_Framework { }

[NativeCppClass]
public struct H_JobItemList { }

[NativeCppClass]
public struct H_DxfConfig { }

[NativeCppClass]
public struct H_PrinterInformation { }

[NativeCppClass]
public struct H_CadModulePrinter { }

[NativeCppClass]
public struct H_CostList { }

[NativeCppClass]
public struct H_ExcelHeaderList { }

[NativeCppClass]
public struct CDlgWait { }

[NativeCppClass]
public struct H_CsysOn3D { }

/// <summary>The parts list's configuration of the output grids; the code copies and releases it as 72 bytes.</summary>
[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
public struct H_PartsListInDGConfiguration { }

[NativeCppClass]
public struct H_PartsListTypeConfiguration { }

/// <summary>The language a default set of settings is written in.</summary>
internal enum language_type
{
    deutsch
}

/// <summary>The statics settings of the program.</summary>
[NativeCppClass]
public struct H_StaticsGlobalConfig { }

/// <summary>The statics settings per country, with the country chosen.</summary>
[NativeCppClass]
public struct H_StaticsConfigList { }

/// <summary>One country of the statics settings.</summary>
[NativeCppClass]
public struct H_StaticsConfigItem { }

/// <summary>An order of the kernel, with its article lists.</summary>
[NativeCppClass]
public struct H_OrderNew { }

/// <summary>An article of an order; the kinds below share its start.</summary>
[NativeCppClass]
public struct H_OrderArticle { }

[NativeCppClass]
public struct H_OrderLengthArticle { }

[NativeCppClass]
public struct H_OrderPieceArticle { }

[NativeCppClass]
public struct H_OrderFixedGlazing { }

[NativeCppClass]
public struct H_OrderVulcanizedFrame { }

/// <summary>The specific articles of an order.</summary>
[NativeCppClass]
public struct H_SpecificArticle { }

/// <summary>The criteria an order is split by, and one set of them.</summary>
[NativeCppClass]
public unsafe struct H_SplitOrderCriteria
{
    /// <summary>The kind of data the criteria split (the index of its type).</summary>
    public int GetTypeIndex()
    {
        fixed (H_SplitOrderCriteria* self = &this)
        {
            return NativeHeap.Get<int>(self, "TypeIndex");
        }
    }
}

[NativeCppClass]
public struct H_SplitOrderCriteriaItemSet { }

/// <summary>What the result of an order article is.</summary>
public enum H_ResultType
{
    C_RESULTTYPE_NONE = 0,
    C_RESULTTYPE_SURFACEFINISH = 1,
}

/// <summary>The shape of a fixed glazing.</summary>
public enum GEOM_SHAPE_TYPE_T
{
    GEOM_SHAPE_TYPE_UNKNOWN = 0,
    GEOM_SHAPE_TYPE_RECTANGLE = 1,
    GEOM_SHAPE_TYPE_TRIANGLE = 2,
    GEOM_SHAPE_TYPE_TRAPEZE = 3,
    GEOM_SHAPE_TYPE_IRREGULAR = 4,
}

/// <summary>What the dialog of a data code shows.</summary>
public enum E_INPUT_DATA_CODE_UI_TYPE
{
    UITYPE_HIDE = 0,
    UITYPE_SHOW_FULL = 1,
    UITYPE_SHOW_SELECT_ID = 2,
    UITYPE_SHOW_CHANGE_ID = 3,
    UITYPE_DISABLED = 4,
}

/// <summary>A piece article (or its template) of the kernel, with the DXF files of its views.</summary>
[NativeCppClass]
public unsafe struct HP_PieceArticleRoot
{
    public H_VelranexPiecePathData* pmkVelranexPiecePathData;
}

/// <summary>The files of the six views of a piece article.</summary>
[NativeCppClass]
public struct H_VelranexPiecePathData { }

/// <summary>The views of a piece article: whether a view has its file.</summary>
internal static unsafe class VelranexPiecePathView
{
    internal static bool GetVelranexFileStateOfView(H_VelranexPiecePathData* pathData, int view) => pathData != null && NativeHeap.Get<string>(pathData, "View" + view) != null;
}

/// <summary>MFC windows and dialogs of the kernel, and their events.</summary>
[NativeCppClass]
public struct CWnd { }

[NativeCppClass]
public struct CDialog { }

[NativeCppClass]
public struct HWND__ { }

[NativeCppClass]
public struct H_TranslationDlg { }

[NativeCppClass]
public struct H_CloseEvent { }

[NativeCppClass]
public struct H_ClickItemEvent { }

/// <summary>A piece article template of the kernel; it starts as a piece article does.</summary>
[NativeCppClass]
public struct HP_PieceArticleTemplate { }

/// <summary>The specific article data a piece article is edited with from a job.</summary>
[NativeCppClass]
public struct H_SpecificArticlePiece { }

/// <summary>The kinds of treatment of a piece article (its machining information).</summary>
public enum BEARB_INFO_TYP
{
    T_MARK = 0,
    T_SLOT = 1,
    T_SAUSCHNITT = 2,
    T_AUSFRAESUNG = 3,
    T_AKTION = 4,
}

/// <summary>A treatment of a piece article, and a mechanical property of it.</summary>
[NativeCppClass]
public struct H_SubTreatment { }

[NativeCppClass]
public struct H_SubMechanicalProperty { }
