// Native-kernel stand-in (stubs/NativeKernel/014_ScenePlugins, not the project's code): the native layouts
// that 014's C++ glue (src/Module1*.cs) names. Opaque: a size where the code states one (an allocation or
// element stride, or the size in the name), fields and members only where the code touches them.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 84)]
internal struct AluSegment { }
internal struct ClkHandle { }
internal struct CnfBlock { }
internal struct CnyBlock { }
internal struct CnzBlock { }
internal struct CoaBlock { }
internal struct CobBlock { }
internal struct CqbHandle { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CrsBlock { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CrtBlock { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CruBlock { }
internal struct CrvBlock { }
internal struct CrwBlock { }
internal struct CrxBlock { }
internal struct CryBlock { }
internal struct CrzBlock { }
internal struct CsaBlock { }
internal struct CsbBlock { }
internal struct CscBlock { }
internal struct CsdBlock { }
internal struct CubHandle { }
internal struct CulHandle { }
internal struct CupBlock { }
internal struct CusBlock { }
internal struct CuuBlock { }
internal struct CuzBlock { }
internal struct CvaBlock { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CwmBlock { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CwnBlock { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CwoBlock { }
internal struct CwpBlock { }
internal struct CwqBlock { }
internal struct CwrBlock { }
internal struct CwsBlock { }
internal struct CwtBlock { }
internal struct CwuBlock { }
internal struct CwvBlock { }
internal struct CwwBlock { }
internal struct CwxBlock { }
internal struct CxkHandle { }
internal struct CxlHandle { }
internal struct CxsBlock { }
internal struct CxtBlock { }
internal struct CxxBlock { }
internal struct DrawingPropertiesHandle { }
internal struct HGM_Base { }
internal struct HGM_BoundingBox { }
internal struct HGM_Circle { }
internal struct HGM_Dimension { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HGM_Group { }
internal struct HGM_Hatch { }
internal struct HGM_Line { }
internal struct HGM_LineDimension { }
internal struct HGM_ReferencePoint { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HGM_ScenePlugin { }
internal struct H_DrawingTypeInformation { }
internal struct H_HotPoint { }
internal struct H_LinkedGroup { }
internal struct H_PartsList_SelectedPart { }
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct H_Point3D { }
internal struct HelpDimension { }
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct HelpDimensionPair { }
[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct HelpDimensionPairs { }
internal struct HotPoint { }
internal struct IHGM_Canvas { }
internal struct IHotPoint { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NativeBlock24Part117 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NativeBlock24Part97 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeBlock8Part16 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeBlock8Part58 { }
internal struct NativeRecord106 { }
internal struct NativeRecord107 { }
internal struct NativeRecord108 { }
internal struct NativeRecord109 { }
internal struct NativeRecord126 { }
internal struct NativeRecord127 { }
internal struct NativeRecord128 { }
internal struct OpaqueHandle { }
internal struct OrthoHelper { }
internal struct ScenePluginHandle { }
internal struct SelectedItem { }
internal struct SelectedVirtualGroup { }
internal struct StdEmjIterator { }
internal struct StdEmkIterator { }
internal struct StdEmlIterator { }
internal struct StdEmmIterator { }
internal struct StdEmnIterator { }
internal struct StdEmoIterator { }
internal struct StdEmpIterator { }
internal struct StdEmqIterator { }
internal struct StdEmrIterator { }
internal struct StdEmsIterator { }
internal struct StdEmuIterator { }
internal struct StdEmwIterator { }
internal struct StdEmyIterator { }
internal struct StdEnaIterator { }
internal struct StdEncIterator { }
internal struct StdEneIterator { }
internal struct StdEngIterator { }
internal struct StdEniIterator { }
internal struct StdEnkIterator { }
internal struct StdEnmIterator { }
internal struct StdEnoIterator { }
internal struct StdEnqIterator { }
internal struct StdEnsIterator { }
internal struct StdEnuIterator { }
internal struct StdEnwIterator { }
internal struct StdEnyIterator { }
internal struct StdEoaIterator { }
internal struct StdEocIterator { }
internal struct StdEoeIterator { }
internal struct StdEogIterator { }
internal struct StdEoiIterator { }
internal struct StdEokIterator { }
internal struct StdEomIterator { }
internal struct StdEooIterator { }
internal struct StdEoqIterator { }
internal struct StdEosIterator { }
internal struct StdEouIterator { }
internal struct StdEowIterator { }
internal struct StdEoyIterator { }
internal struct StdEpaIterator { }
internal struct StdEpcIterator { }
internal struct StdEpeIterator { }
internal struct StdEpgIterator { }
internal struct StdEpiIterator { }
internal struct StdEpkIterator { }
internal struct StdEpmIterator { }
internal struct StdEpoIterator { }
internal struct StdEpqIterator { }
internal struct StdEpsIterator { }
internal struct StdEpuIterator { }
internal struct StdEpwIterator { }
internal struct StdEpyIterator { }
internal struct StdEqaIterator { }
internal struct StdEqcIterator { }
internal struct StdEqeIterator { }
internal struct StdEqgIterator { }
internal struct StdEqiIterator { }
internal struct StdEqkIterator { }
internal struct StdEqmIterator { }
internal struct StdEqoIterator { }
internal struct StdEqqIterator { }
internal struct StdEqsIterator { }
internal struct StdEquIterator { }
internal struct StdEqwIterator { }
internal struct StdEqyIterator { }
internal struct StdEraIterator { }
internal struct StdErcIterator { }
internal struct StdEreIterator { }
internal struct StdErgIterator { }
internal struct StdEriIterator { }
internal struct StdErkIterator { }
internal struct StdErmIterator { }
internal struct StdEroIterator { }
internal struct StdErqIterator { }
internal struct StdErsIterator { }
internal struct StdEruIterator { }
internal struct StdErwIterator { }
internal struct StdEryIterator { }
internal struct StdEsaIterator { }
internal struct StdEscIterator { }
internal struct StdEseIterator { }
internal struct StdEsgIterator { }
internal struct StdEsiIterator { }
internal struct StdEskIterator { }
internal struct StdEsmIterator { }
internal struct StdEsoIterator { }
internal struct StdEsqIterator { }
internal struct StdEssIterator { }
internal struct StdEsuIterator { }
internal struct StdEswIterator { }
internal struct StdEsyIterator { }
internal struct StdEtaIterator { }
internal struct StdEtcIterator { }
internal struct StdEteIterator { }
internal struct StdEtgIterator { }
internal struct StdEtiIterator { }
internal struct StdEtkIterator { }
internal struct StdEtmIterator { }
internal struct StdEtoIterator { }
internal struct StdEtqIterator { }
internal struct StdEtsIterator { }
internal struct StdEtuIterator { }
internal struct StdEtwIterator { }
internal struct StdEtyIterator { }
internal struct StdEuaIterator { }
internal struct StdEucIterator { }
internal struct StdEueIterator { }
internal struct StdEugIterator { }
internal struct StdEuiIterator { }
internal struct StdEukIterator { }
internal struct StdEumIterator { }
internal struct StdEuoIterator { }
internal struct StdEuqIterator { }
internal struct StdEusIterator { }
internal struct StdEuuIterator { }
internal struct StdEuwIterator { }
internal struct StdEuyIterator { }
internal struct StdEvaIterator { }
internal struct StdEvcIterator { }
internal struct Vector3Pack { }
/// <summary>
/// This stub declares no fields and no Size, so the runtime gives it a size of one byte, unlike the
/// Windows GUID, which is 16 bytes: a 32-bit Data1, two 16-bit fields Data2 and Data3, and an
/// 8-byte array Data4.
/// </summary>
internal struct _GUID { }
internal struct dxy { }
internal struct eir { }
internal struct eis { }
internal struct eit { }
internal struct eiu { }
internal struct eiv { }
internal struct eiw { }
internal struct eix { }
internal struct eiy { }
internal struct eiz { }
internal struct eja { }
internal struct ejb { }
internal struct ejc { }
internal struct ejd { }
internal struct eje { }
internal struct ejf { }
internal struct ejg { }
internal struct ejh { }
internal struct eji { }
internal struct ejj { }
internal struct ejk { }
internal struct ejl { }
internal struct ejm { }
internal struct ejn { }
internal struct ejo { }
internal struct ejp { }
internal struct ejq { }
internal struct ejr { }
internal struct ejs { }
internal struct ejt { }
internal struct eju { }
internal struct ejv { }
internal struct ejw { }
internal struct ejx { }
internal struct ejy { }
internal struct ejz { }
internal struct eka { }
internal struct ekb { }
internal struct ekc { }
internal struct ekd { }
internal struct eke { }
internal struct ekf { }
internal struct ekg { }
internal struct ekh { }
internal struct eki { }
internal struct ekj { }
internal struct ekk { }
internal struct ekl { }
internal struct ekm { }
internal struct ekn { }
internal struct eko { }
internal struct ekp { }
internal struct ekq { }
internal struct ekr { }
internal struct eks { }
internal struct ekt { }
internal struct eku { }
internal struct ekv { }
internal struct ekw { }
internal struct ekx { }
internal struct eky { }
internal struct ekz { }
internal struct ela { }
internal struct elb { }
internal struct elc { }
internal struct eld { }
internal struct ele { }
internal struct elf { }
internal struct elg { }
internal struct elh { }
internal struct eli { }
internal struct elj { }
internal struct elk { }
internal struct ell { }
internal struct elm { }
internal struct eln { }
internal struct elo { }
internal struct elp { }
internal struct elq { }
internal struct elr { }
internal struct els { }
internal struct elt { }
internal struct elu { }
internal struct elv { }
internal struct elw { }
internal struct elx { }
internal struct ely { }
internal struct elz { }
internal struct ema { }
internal struct emb { }
internal struct type_info { }
namespace Layouts
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct PackedVectorSet { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct RawBlock16 { }
    internal struct bxs { }
}
namespace Native
{
    internal struct AllocatorBhj { }
    internal struct AllocatorBhl { }
    internal struct AllocatorDbh { }
    internal struct AllocatorPc { }
    internal struct BasicPointerBase { }
    internal struct BasicPointerSource { }
    internal struct BasicPointerVectorSource { }
    internal struct Comparer { }
    internal struct ContainerBzf { }
    internal struct ContainerDdp { }
    internal struct ContainerDeu { }
    internal struct ContainerDex { }
    internal struct ExecutionContext { }
    internal struct IteratorSource { }
    internal struct NativeAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part01 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part03 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part04 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part08 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part102 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part103 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part106 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part108 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part109 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part111 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part118 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part122 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part123 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part124 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part125 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part131 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part133 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock24Part96 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part15 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part19 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part22 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part25 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part28 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part30 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part36 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part40 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part42 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part43 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part47 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part49 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part50 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part54 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part57 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part61 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part62 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part67 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part80 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part82 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part83 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part86 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part88 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part89 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeBlock8Part93 { }
    internal struct NativeHandle { }
    internal struct NilTag { }
    internal struct NodeGk { }
    internal struct NullableBase { }
    internal struct PolylineAllocatorSource { }
    internal struct RangeBza { }
    internal struct RangeCgc { }
    internal struct RangeDef { }
    internal struct ResultEpn { }
    internal struct ResultEpp { }
    internal struct ResultEpr { }
    internal struct ResultEpt { }
    internal struct ResultEpv { }
    internal struct ResultEpx { }
    internal struct ResultEpz { }
    internal struct ResultEqb { }
    internal struct ResultEqd { }
    internal struct ResultEqf { }
    internal struct ResultEqh { }
    internal struct ResultEqj { }
    internal struct ResultEql { }
    internal struct ResultEqn { }
    internal struct ResultEqp { }
    internal struct ResultEqr { }
    internal struct ResultEqt { }
    internal struct ResultEqv { }
    internal struct ResultEqx { }
    internal struct ResultEqz { }
    internal struct ResultErb { }
    internal struct ResultErd { }
    internal struct ResultErf { }
    internal struct ResultErh { }
    internal struct ResultErj { }
    internal struct ResultErl { }
    internal struct ResultErn { }
    internal struct ResultErp { }
    internal struct ResultErr { }
    internal struct ResultErt { }
    internal struct ResultErv { }
    internal struct ResultErx { }
    internal struct ResultErz { }
    internal struct ResultEsb { }
    internal struct ResultEsd { }
    internal struct ResultEsf { }
    internal struct ResultEsh { }
    internal struct ResultEsj { }
    internal struct ResultEsl { }
    internal struct ResultEsn { }
    internal struct ResultEsp { }
    internal struct ResultEsr { }
    internal struct ResultEst { }
    internal struct ResultEsv { }
    internal struct ResultEsx { }
    internal struct ResultEsz { }
    internal struct ResultEtb { }
    internal struct ResultEtd { }
    internal struct ResultEtf { }
    internal struct ResultEth { }
    internal struct ResultEtj { }
    internal struct ResultEtl { }
    internal struct ResultEtn { }
    internal struct ResultEtp { }
    internal struct ResultEtr { }
    internal struct ResultEtt { }
    internal struct ResultEtv { }
    internal struct ResultEtx { }
    internal struct ResultEtz { }
    internal struct ResultEub { }
    internal struct ResultEud { }
    internal struct ResultEuf { }
    internal struct ResultEuh { }
    internal struct ResultEuj { }
    internal struct ResultEul { }
    internal struct ResultEun { }
    internal struct ResultEup { }
    internal struct ResultEur { }
    internal struct ResultEut { }
    internal struct ResultEuv { }
    internal struct ResultEux { }
    internal struct ResultEuz { }
    internal struct ResultEvb { }
    internal struct ResultEvd { }
    internal struct SelectedItemSource { }
    internal struct StdEmiIterator { }
    internal struct _Container_base0 { }
    internal struct _Really_trivial_ptr_iterator_tag { }
    internal struct _Ref_count_base { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct axs { }
    internal struct ays { }
    internal struct ayx { }
    internal struct azx { }
    internal struct azz { }
    internal struct bar { }
    internal struct bbf { }
    internal struct bru { }
    internal struct bzd { }
    internal struct bze { }
    internal struct bzh { }
    internal struct bzi { }
    internal struct bzk { }
    internal struct bzm { }
    internal struct bzn { }
    internal struct bzp { }
    internal struct bzr { }
    internal struct bzu { }
    internal struct cfv { }
    internal struct cfw { }
    internal struct cfx { }
    internal struct cga { }
    internal struct cgb { }
    internal struct cge { }
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct cgh { }
    internal struct cgi { }
    internal struct cgo { }
    internal struct cgq { }
    internal struct cgr { }
    internal struct cgt { }
    internal struct cgu { }
    internal struct cgw { }
    internal struct che { }
    internal struct chg { }
    internal struct chn { }
    internal struct chr { }
    internal struct cht { }
    internal struct chv { }
    internal struct chw { }
    internal struct chx { }
    internal struct cid { }
    internal struct cie { }
    internal struct cif { }
    internal struct cih { }
    internal struct cii { }
    internal struct cjz { }
    internal struct cka { }
    internal struct ckb { }
    internal struct ckc { }
    internal struct ckd { }
    internal struct cke { }
    internal struct ckf { }
    internal struct ckg { }
    internal struct ckh { }
    internal struct cki { }
    internal struct ckj { }
    internal struct ckk { }
    internal struct cna { }
    internal struct cnb { }
    internal struct cnc { }
    internal struct cnd { }
    internal struct cne { }
    internal struct cnf { }
    internal struct cng { }
    internal struct cnh { }
    internal struct drb { }
    internal struct drc { }
    internal struct drd { }
    internal struct dre { }
    internal struct drl { }
    internal struct drm { }
    internal struct drn { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct dyd { }
    internal struct dye { }
    internal struct dyg { }
    internal struct ecp { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egk { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct egl { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egm { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct egn { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ego { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egp { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct egq { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egr { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct egs { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egt { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egu { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct egv { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egw { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct egx { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egy { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct egz { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct eha { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehb { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehc { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehd { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehe { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehf { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehg { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehh { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehi { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehj { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehk { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehl { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehm { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehn { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct eho { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehp { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehq { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehr { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehs { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct eht { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct ehu { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehv { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct ehw { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehx { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ehy { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ehz { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct eia { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct eib { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct eic { }
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct eid { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct eie { }
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct eif { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct eig { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct eih { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct eii { }
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct eij { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct eik { }
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct eil { }
    internal struct emc { }
    internal struct emd { }
    internal struct eme { }
    internal struct emf { }
    internal struct emg { }
    internal struct emh { }
    internal struct emj { }
    internal struct emk { }
    internal struct eml { }
    internal struct emm { }
    internal struct emn { }
    internal struct emo { }
    internal struct emp { }
    internal struct emq { }
    internal struct emr { }
    internal struct erc { }
    internal struct ere { }
    internal struct erg { }
    internal struct eri { }
    internal struct erk { }
    internal struct erm { }
    internal struct ero { }
    internal struct erq { }
    internal struct ers { }
    internal struct eru { }
    internal struct erw { }
    internal struct ery { }
    internal struct esa { }
    internal struct esc { }
    internal struct ese { }
    internal struct esg { }
    internal struct esi { }
    internal struct esk { }
    internal struct esm { }
    internal struct eso { }
    internal struct esq { }
    internal struct ess { }
    internal struct esu { }
    internal struct esw { }
    internal struct esy { }
    internal struct eta { }
    internal struct etc { }
    internal struct ete { }
    internal struct etg { }
    internal struct eti { }
    internal struct etk { }
    internal struct etm { }
    internal struct eto { }
    internal struct etq { }
    internal struct ets { }
    internal struct etu { }
    internal struct etw { }
    internal struct ety { }
    internal struct eua { }
    internal struct euc { }
    internal struct eue { }
    internal struct eug { }
    internal struct eui { }
    internal struct euk { }
    internal struct eum { }
    internal struct euo { }
    internal struct euq { }
    internal struct eus { }
    internal struct euu { }
    internal struct euw { }
    internal struct euy { }
    internal struct eva { }
    internal struct evc { }
    internal struct fst { }
    internal struct ftd { }
    internal struct ftf { }
    internal struct fti { }
    internal struct ftk { }
    internal struct ftl { }
    internal struct ga { }
    internal struct gbo { }
    internal struct gbp { }
    internal struct gbq { }
    internal struct gbr { }
    internal struct gbs { }
    internal struct gbt { }
    internal struct gbu { }
    internal struct gbv { }
    internal struct gbw { }
    internal struct gbx { }
    internal struct gdt { }
    internal struct ghu { }
    internal struct ghx { }
    internal struct ghy { }
    internal struct gia { }
    internal struct gic { }
    internal struct gie { }
    internal struct gif { }
    internal struct gig { }
    internal struct gii { }
    internal struct gij { }
    internal struct gj { }
    internal struct glv { }
    internal struct glx { }
    internal struct ho { }
    internal struct hz { }
    internal struct ia { }
    internal struct iq { }
    internal struct iv { }
    internal struct xh { }
    internal struct xl { }
}
namespace NativeLayouts.Group01
{
    internal struct AnimationPointerH { }
    internal struct AnimationPointerN { }
    internal struct NativeRecord001 { }
    internal struct NativeRecord002 { }
    internal struct NativeRecord003 { }
    internal struct NativeRecord004 { }
    internal struct NativeRecord005 { }
    internal struct NativeRecord006 { }
    internal struct NativeRecord007 { }
    internal struct NativeRecord008 { }
    internal struct NativeRecord009 { }
    internal struct NativeRecord010 { }
    internal struct NativeRecord011 { }
    internal struct NativeRecord012 { }
    internal struct NativeRecord013 { }
    internal struct NativeRecord014 { }
    internal struct NativeRecord015 { }
    internal struct NativeRecord016 { }
    internal struct NativeRecord017 { }
    internal struct NativeRecord018 { }
    internal struct NativeRecord019 { }
    internal struct NativeRecord020 { }
    internal struct NativeRecord021 { }
}
namespace NativeLayouts.Group02
{
    internal struct NativeRecord022 { }
}
namespace NativeLayouts.Group03
{
    internal struct NativeRecord023 { }
}
namespace NativeLayouts.Group04
{
    internal struct NativeRecord024 { }
    internal struct NativeRecord025 { }
    internal struct NativeRecord026 { }
    internal struct NativeRecord027 { }
    internal struct NativeRecord028 { }
    internal struct NativeRecord029 { }
    internal struct NativeRecord030 { }
}
namespace NativeLayouts.Group05
{
    internal struct NativeRecord031 { }
    internal struct NativeRecord032 { }
    internal struct NativeRecord033 { }
    internal struct NativeRecord034 { }
    internal struct NativeRecord035 { }
    internal struct NativeRecord036 { }
    internal struct NativeRecord037 { }
    internal struct NativeRecord038 { }
    internal struct NativeRecord039 { }
    internal struct NativeRecord040 { }
}
namespace NativeLayouts.Group06
{
    internal struct NativeRecord041 { }
    internal struct NativeRecord042 { }
    internal struct NativeRecord043 { }
    internal struct NativeRecord044 { }
    internal struct NativeRecord045 { }
    internal struct NativeRecord046 { }
}
namespace NativeLayouts.Group07
{
    internal struct NativeRecord047 { }
    internal struct NativeRecord048 { }
    internal struct NativeRecord049 { }
    internal struct NativeRecord050 { }
    internal struct NativeRecord051 { }
    internal struct NativeRecord052 { }
    internal struct NativeRecord053 { }
}
namespace NativeLayouts.Group09
{
    internal struct NativeRecord055 { }
    internal struct NativeRecord056 { }
    internal struct NativeRecord057 { }
    internal struct NativeRecord058 { }
    internal struct NativeRecord059 { }
    internal struct NativeRecord060 { }
    internal struct NativeRecord061 { }
    internal struct NativeRecord062 { }
    internal struct NativeRecord063 { }
    internal struct NativeRecord064 { }
    internal struct NativeRecord065 { }
    internal struct NativeRecord066 { }
}
namespace NativeLayouts.Group10
{
    internal struct NativeRecord067 { }
    internal struct NativeRecord068 { }
    internal struct NativeRecord069 { }
    internal struct NativeRecord070 { }
    internal struct NativeRecord071 { }
    internal struct NativeRecord072 { }
    internal struct NativeRecord073 { }
    internal struct NativeRecord074 { }
}
namespace NativeLayouts.Group11
{
    internal struct NativeRecord075 { }
    internal struct NativeRecord076 { }
    internal struct NativeRecord077 { }
    internal struct NativeRecord078 { }
    internal struct NativeRecord079 { }
    internal struct NativeRecord080 { }
    internal struct NativeRecord081 { }
    internal struct NativeRecord082 { }
    internal struct NativeRecord083 { }
    internal struct NativeRecord084 { }
    internal struct NativeRecord085 { }
    internal struct NativeRecord086 { }
}
namespace NativeLayouts.Group12
{
    internal struct NativeRecord087 { }
    internal struct NativeRecord088 { }
    internal struct NativeRecord089 { }
    internal struct NativeRecord090 { }
    internal struct NativeRecord091 { }
    internal struct NativeRecord092 { }
    internal struct NativeRecord093 { }
    internal struct NativeRecord094 { }
}
namespace NativeLayouts.Group13
{
    internal struct NativeRecord095 { }
    internal struct NativeRecord096 { }
    internal struct NativeRecord097 { }
}
namespace NativeLayouts.Group14
{
    internal struct NativeRecord098 { }
    internal struct NativeRecord099 { }
    internal struct NativeRecord100 { }
}
namespace NativeLayouts.Group15
{
    internal struct NativeRecord101 { }
}
namespace NativeLayouts.Group16
{
    internal struct NativeRecord102 { }
}
namespace NativeLayouts.Group17
{
    internal struct NativeRecord103 { }
}
namespace NativeLayouts.Group18
{
    internal struct NativeRecord104 { }
}
namespace NativeLayouts.Group19
{
    internal struct NativeRecord105 { }
}
namespace NativeLayouts.Group26
{
    internal struct NativeRecord112 { }
}
namespace NativeLayouts.Group27
{
    internal struct NativeRecord113 { }
}
namespace NativeLayouts.Group29
{
    internal struct NativeRecord115 { }
    internal struct NativeRecord116 { }
}
namespace NativeLayouts.Group30
{
    internal struct NativeRecord117 { }
}
namespace NativeLayouts.Group33
{
    internal struct NativeRecord120 { }
}
namespace NativeLayouts.Group34
{
    internal struct NativeRecord121 { }
}
namespace NativeLayouts.Group35
{
    internal struct NativeRecord122 { }
    internal struct NativeRecord123 { }
    internal struct NativeRecord124 { }
}
namespace NativeLayouts.Group36
{
    internal struct NativeRecord125 { }
}
namespace cb.__l8
{
    internal struct clk { }
}
namespace k.Core4
{
    internal struct ProbeDvv { }
    internal struct ProbeDvw { }
    internal struct ProbeDvx { }
    internal struct ProbeDvy { }
    internal struct ProbeDvz { }
    internal struct ProbeDwa { }
    internal struct ProbeDwb { }
    internal struct ProbeDwc { }
    internal struct ProbeDwd { }
}
internal struct SnapPointVisualizer
{
    internal struct SnapPointsGroup { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct TranslatedReferencePoint { }
}

// Namespaces that the glue files import and take nothing from.
namespace HDialogControllers { }
namespace HDialogsControllers { }
namespace NativeLayouts.Group20 { }
namespace NativeLayouts.Group21 { }
namespace NativeLayouts.Group22 { }
namespace NativeLayouts.Group23 { }
namespace NativeLayouts.Group37 { }
namespace NativeLayouts.Group38 { }
namespace NativeLayouts.Group40 { }
namespace NativeLayouts.Group41 { }
namespace NativeLayouts.Group42 { }
namespace NativeLayouts.Group43 { }
