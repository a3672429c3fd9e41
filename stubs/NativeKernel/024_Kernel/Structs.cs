// Native-kernel stand-in (not the project's code): the native structs that the 024 wrappers
// point to, opaque as the wrappers use them, at the size the code states where it states one.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
public struct HG_GraphicList { }

[NativeCppClass]
public struct HM_ConstructionMacro { }

[NativeCppClass]
public struct HM_SurfaceFinish { }

[NativeCppClass]
public struct HP_LengthArticle { }

[NativeCppClass]
public struct HP_VelranexConfiguration { }

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
public struct H_ArticleAdditionalTimes { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
public struct H_ArticleEnd { }

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
public struct H_BeamLoadCase { }

[StructLayout(LayoutKind.Sequential, Size = 520)]
[NativeCppClass]
public struct H_CalculationCoefficient { }

[StructLayout(LayoutKind.Sequential, Size = 304)]
[NativeCppClass]
public struct H_CalculationItem { }

[StructLayout(LayoutKind.Sequential, Size = 2536)]
[NativeCppClass]
public struct H_CalculationSelection { }

[NativeCppClass]
public struct H_CompositeConstructionModel { }

[NativeCppClass]
public struct H_ConstructionArticlePart { }

[NativeCppClass]
public struct H_ConstructionCalculation { }

[NativeCppClass]
public struct H_ConstructionCommand { }

[NativeCppClass]
public struct H_ConstructionCondition { }

[NativeCppClass]
public struct H_ConstructionDefinitionConstructionArticle { }

[NativeCppClass]
public struct H_ConstructionDefinitionDoubleTypeId { }

[NativeCppClass]
public struct H_ConstructionDefinitionExtraPane { }

[NativeCppClass]
public struct H_ConstructionExtraLengthArticle { }

[NativeCppClass]
public struct H_ConstructionExtraPieceArticle { }

[NativeCppClass]
public struct H_ConstructionMacro { }

[NativeCppClass]
public struct H_ConstructionSpecialPieceArticle { }

[StructLayout(LayoutKind.Sequential, Size = 328)]
[NativeCppClass]
public struct H_Currency { }

[NativeCppClass]
public struct H_DrawingInformation { }

[StructLayout(LayoutKind.Sequential, Size = 904)]
[NativeCppClass]
public struct H_EPD_Collection { }

[StructLayout(LayoutKind.Sequential, Size = 1138)]
[NativeCppClass]
public struct H_Edge { }

[StructLayout(LayoutKind.Sequential, Size = 904)]
[NativeCppClass]
public struct H_EndInformation { }

[NativeCppClass]
public struct H_FramePart { }

[NativeCppClass]
public struct H_InfillPart { }

[NativeCppClass]
public struct H_LCATransport { }

[NativeCppClass]
public struct H_LengthArticle { }

[NativeCppClass]
public struct H_LengthArticle1 { }

[StructLayout(LayoutKind.Sequential, Size = 368)]
[NativeCppClass]
public struct H_LengthArticleZone { }

[NativeCppClass]
public struct H_LengthPartComponents { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
public struct H_LimitChannelDisplacement { }

[StructLayout(LayoutKind.Sequential, Size = 808)]
[NativeCppClass]
public struct H_Machine { }

[NativeCppClass]
public struct H_MachineLengthArticleInformation { }

[NativeCppClass]
public struct H_MachineRankingElement { }

[NativeCppClass]
public struct H_MaterialItem { }

[NativeCppClass]
public struct H_MaterialList { }

[StructLayout(LayoutKind.Sequential, Size = 1752)]
[NativeCppClass]
public struct H_Need { }

[StructLayout(LayoutKind.Sequential, Size = 221)]
[NativeCppClass]
public struct H_Node { }

[NativeCppClass]
public struct H_OnePaneModel { }

[NativeCppClass]
public struct H_OptimizationData { }

[NativeCppClass]
public struct H_OrderArticle { }

[NativeCppClass]
public struct H_OrderConstructionArticle { }

[NativeCppClass]
public struct H_OrderFixedGlazing { }

[NativeCppClass]
public struct H_OrderLengthArticle { }

[NativeCppClass]
public struct H_OrderOriginEntity { }

[NativeCppClass]
public struct H_OrderPieceArticle { }

[NativeCppClass]
public struct H_OrderVulcanizedFrame { }

[NativeCppClass]
public struct H_PanePart { }

[NativeCppClass]
public struct H_Part { }

[NativeCppClass]
public struct H_PartList { }

[StructLayout(LayoutKind.Sequential, Size = 448)]
[NativeCppClass]
public struct H_PhaseItem { }

[StructLayout(LayoutKind.Sequential, Size = 640)]
[NativeCppClass]
public struct H_PieceArticle { }

[NativeCppClass]
public struct H_PiecePart { }

[NativeCppClass]
public struct H_RatioForStress { }

[NativeCppClass]
public struct H_ResultContour { }

[StructLayout(LayoutKind.Sequential, Size = 312)]
[NativeCppClass]
public struct H_Rod { }

[StructLayout(LayoutKind.Sequential, Size = 384)]
[NativeCppClass]
public struct H_RodPart { }

[NativeCppClass]
public struct H_ShapeModel { }

[NativeCppClass]
public struct H_StaticBeam { }

[NativeCppClass]
public struct H_StaticConfig { }

[NativeCppClass]
public struct H_StaticItem { }

[NativeCppClass]
public struct H_StaticLineLoad { }

[NativeCppClass]
public struct H_StaticLoad { }

[StructLayout(LayoutKind.Sequential, Size = 136)]
[NativeCppClass]
public struct H_StaticPane { }

[NativeCppClass]
public struct H_StaticPanel { }

[NativeCppClass]
public struct H_StaticPointLoad { }

[NativeCppClass]
public struct H_StaticSupport { }

[NativeCppClass]
public struct H_StaticsObject { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
public struct H_SupportsFixationRow { }

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
public struct H_SupportsFixations { }

[NativeCppClass]
public struct H_SurfacePrice { }

[NativeCppClass]
public struct H_TreatmentInformation { }

[NativeCppClass]
public struct H_UCombination { }

[NativeCppClass]
public struct H_ValueExpression { }

[StructLayout(LayoutKind.Sequential, Size = 96)]
[NativeCppClass]
public struct H_Variable { }

[StructLayout(LayoutKind.Sequential, Size = 704)]
[NativeCppClass]
public struct H_VelranexVersion { }

[NativeCppClass]
public struct NativeDbId { }

namespace std
{
    public struct _Nil { }

    public struct bp { }

    [NativeCppClass]
    public struct NativeBuffer { }

    [StructLayout(LayoutKind.Sequential, Size = 72)]
    [NativeCppClass]
    public struct NativeLayout07_72B { }

    [StructLayout(LayoutKind.Sequential, Size = 80)]
    [NativeCppClass]
    public struct NativeLayout08_80B { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct NativeLayout109_8B { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct NativeLayout10_8B { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct NativeLayout126_8B { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct NativeLayout23_8B { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct NativeLayout24_8B { }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct NativeLayout26_16B { }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct NativeLayout39_16B { }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct NativeLayout40_16B { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    public struct NativeLayout58_24B { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    public struct NativeLayout73_24B { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    public struct NativeLayout74_24B { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    public struct NativeLayout79_24B { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct NativeLayout97_8B { }

    [NativeCppClass]
    public struct _Container_base0 { }

    [NativeCppClass]
    public struct bmf { }

    [NativeCppClass]
    public struct cr { }

    [NativeCppClass]
    public struct ctt { }

    [NativeCppClass]
    public struct ctu
    {
        public struct _Copy_tag { }
    }

    [NativeCppClass]
    public struct ctv { }

    [NativeCppClass]
    public struct ctw { }

    [NativeCppClass]
    public struct cty { }

    [NativeCppClass]
    public struct ctz { }

    [NativeCppClass]
    public struct cua { }

    [NativeCppClass]
    public struct cub { }

    [NativeCppClass]
    public struct cuf { }

    [NativeCppClass]
    public struct cug { }

    [NativeCppClass]
    public struct cuk { }

    [NativeCppClass]
    public struct cul { }

    [NativeCppClass]
    public struct cum { }

    [NativeCppClass]
    public struct cuo { }

    [NativeCppClass]
    public struct cup { }

    [NativeCppClass]
    public struct cuq { }

    [NativeCppClass]
    public struct dla { }

    [NativeCppClass]
    public struct dlc { }

    [NativeCppClass]
    public struct dle { }

    [NativeCppClass]
    public struct dli { }

    [NativeCppClass]
    public struct dlj { }

    [NativeCppClass]
    public struct dlk { }

    [NativeCppClass]
    public struct dno { }

    [NativeCppClass]
    public struct dnq { }

    [NativeCppClass]
    public struct dnr { }

    [NativeCppClass]
    public struct dyw { }

    [NativeCppClass]
    public struct dyx { }

    [NativeCppClass]
    public struct dyy { }

    [NativeCppClass]
    public struct dyz { }

    [NativeCppClass]
    public struct dza { }

    [NativeCppClass]
    public struct dzb { }

    [NativeCppClass]
    public struct dzc { }

    [NativeCppClass]
    public struct dze { }

    [NativeCppClass]
    public struct dzh { }

    [NativeCppClass]
    public struct dzj { }

    [NativeCppClass]
    public struct dzm { }

    [NativeCppClass]
    public struct dzn { }

    [NativeCppClass]
    public struct dzp { }

    [NativeCppClass]
    public struct dzr { }

    [NativeCppClass]
    public struct dzs { }

    [NativeCppClass]
    public struct dzt { }

    [NativeCppClass]
    public struct dzu { }

    [NativeCppClass]
    public struct dzv { }

    [NativeCppClass]
    public struct dzw { }

    [NativeCppClass]
    public struct dzx { }

    [NativeCppClass]
    public struct dzy { }

    [NativeCppClass]
    public struct dzz { }

    [NativeCppClass]
    public struct eaa { }

    [NativeCppClass]
    public struct eab { }

    [NativeCppClass]
    public struct eac { }
}

[NativeCppClass]
public struct H_WindAndSnowResultsDirection { }

[NativeCppClass]
public struct H_WindAndSnowResultsZone { }

[NativeCppClass]
public struct H_SectionMinMaxValues { }

[NativeCppClass]
public struct H_InfillEdgeInfo { }

[NativeCppClass]
public struct H_TwoPanesModel { }

[NativeCppClass]
public struct H_FacadeModel { }

[NativeCppClass]
public struct H_SloppedFacadeModel { }

[NativeCppClass]
public struct H_VerandaModel { }

[NativeCppClass]
public struct H_BeamLoad { }

[NativeCppClass]
public struct H_GlassConfiguration { }

namespace WindLoad
{
    [NativeCppClass]
    public struct H_WindLoadResultSerializer { }

    [NativeCppClass]
    public struct H_WindLoadZoneResult { }

    [NativeCppClass]
    public struct H_Curve { }

    public enum E_Type_Record
    {
    }

    public enum E_CPE_TYPE
    {
        E_CPE_PURE_WALL
    }

    public enum E_ELEVATION_NAME
    {
        GLOBAL_ELEVATION
    }
}

[NativeCppClass]
public struct IH_SavedPictureList { }

[NativeCppClass]
public struct PtDate { }

namespace Gdiplus
{
    [NativeCppClass]
    public struct GraphicsPath { }

    [NativeCppClass]
    public struct GpPath { }
}

namespace ATL
{
    [NativeCppClass]
    public struct CStringData { }

    [NativeCppClass]
    public struct cim { }
}

namespace msclr.interop.details
{
    [NativeCppClass]
    public struct ckp { }
}

namespace d
{
    /// <summary>The type whose module is this assembly (the C++ module anchor).</summary>
    internal class ThisModule
    {
    }
}

internal enum ConstructionCommandType
{
    ConstructionCalculation,
    ConstructionDefinitionCodeWord,
    ConstructionDefinitionConstructionArticle,
    ConstructionDefinitionFieldType,
    ConstructionDefinitionGlassPane,
    ConstructionDefinitionLengthArticle,
    ConstructionDefinitionPieceArticle,
    ConstructionIfThen,
    ConstructionMacro
}

internal enum E_StaticTypes
{
    STATIC_LOAD_LINE,
    STATIC_LOAD_POINT
}

internal enum E_UMethod
{
    UMETHOD_NONE
}

internal enum NodeIndex
{
    Left,
    Right
}

internal enum data_type
{
    DATA_NONE,
    DATA_BOOL,
    DATA_BYTE,
    DATA_SHORT,
    DATA_INT,
    DATA_LONG,
    DATA_DOUBLE,
    DATA_STR,
    DATA_STR_TRANSLATE,
    DATA_TEXT,
    DATA_LIST,
    DATA_IMAGE,
    DATA_DXF,
    DATA_GLASS,
    DATA_HLINE,
    DATA_LAYER,
    DATA_PPANEL,
    DATA_PPROFILE
}

internal enum piece_type
{
    PART_LENGTH,
    PART_PIECE,
    PART_FRAME,
    PART_PANELAPPLI,
    PART_ESSENCE,
    PART_ARTICLE,
    PART_VARIABLE,
    PART_CONSTRUCTION_ARTICLE
}
