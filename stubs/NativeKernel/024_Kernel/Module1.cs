// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through Module1, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
    /// <summary>
    /// The C++ runtime's __ExceptionPtrCopy builds at the first address a copy of the exception_ptr
    /// held at the second, so both refer to the same exception. This stub has an empty body, so the
    /// destination keeps whatever bytes it already held.
    /// </summary>
    internal static void __ExceptionPtrCopy(void* a0, void* a1)
    {
    }

    internal static void __ExceptionPtrDestroy(void* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static H_Address* Address_GetByID(NativeDbId* a0)
    {
        return null;
    }

    internal static char* CostHour_AlphaDescription(int a0, Kernel.dotnet.eLanguageCode a1)
    {
        return null;
    }

    internal static char* CostHour_Description(int a0, Kernel.dotnet.eLanguageCode a1)
    {
        return null;
    }

    internal static void Drawing_Release(H_Drawing* a0)
    {
    }

    internal static void Drawing_ReleaseComponents(H_Drawing* a0)
    {
    }

    internal static void Drawing_Render(H_Drawing* a0, HG_GraphicList* a1, int a2, int a3, int* a4)
    {
    }

    internal static int EPD_RecyclingIndicatorCount(H_EPD_Collection* a0)
    {
        return default;
    }

    internal static char* EPD_RecyclingIndicatorName(H_EPD_Collection* a0, int a1)
    {
        return null;
    }

    internal static double EPD_RecyclingIndicatorValue(H_EPD_Collection* a0, int a1)
    {
        return default;
    }

    internal static H_OptimizationData* GetJobOptiData()
    {
        return NativeHeap.Single<H_OptimizationData>("GetJobOptiData");
    }

    internal static void GraphicList_Release(HG_GraphicList* a0)
    {
    }

    internal static int Job_CostCount(H_Job* a0, int a1)
    {
        return default;
    }

    internal static char* Job_CostName(H_Job* a0, int a1, int a2)
    {
        return null;
    }

    internal static int Job_CostSupplierCount(H_Job* a0)
    {
        return default;
    }

    internal static double Job_CostValue(H_Job* a0, int a1, int a2)
    {
        return default;
    }

    internal static char* LengthPart_CalculationVariable(H_LengthPart* a0)
    {
        return null;
    }

    internal static double LengthPart_Discount(H_LengthPart* a0)
    {
        return default;
    }

    internal static double LengthPart_GrossPrice(H_LengthPart* a0)
    {
        return default;
    }

    internal static double LengthPart_Margin(H_LengthPart* a0)
    {
        return default;
    }

    internal static char* LengthPart_Position(H_LengthPart* a0, int a1)
    {
        return null;
    }

    internal static int LengthPart_PositionCount(H_LengthPart* a0)
    {
        return default;
    }

    internal static double LengthPart_Surface(H_LengthPart* a0, bool a1)
    {
        return default;
    }

    internal static double LengthPart_SurfaceDiscount(H_LengthPart* a0, bool a1)
    {
        return default;
    }

    internal static double LengthPart_SurfaceGrossPrice(H_LengthPart* a0, bool a1)
    {
        return default;
    }

    internal static double LengthPart_SurfaceMargin(H_LengthPart* a0, bool a1)
    {
        return default;
    }

    internal static H_ArticleAdditionalTimes* LengthPart_Time(H_LengthPart* a0, int a1)
    {
        return NativeHeap.Member<H_ArticleAdditionalTimes>(a0, "LengthPart_Time/" + a1);
    }

    internal static int LengthPart_TimeCount(H_LengthPart* a0)
    {
        return default;
    }

    internal static H_LengthArticleZone* LengthPart_Zone(H_LengthPart* a0, int a1)
    {
        return NativeHeap.Member<H_LengthArticleZone>(a0, "LengthPart_Zone/" + a1);
    }

    internal static int LengthPart_ZoneCount(H_LengthPart* a0)
    {
        return default;
    }

    internal static std.NativeLayout07_72B* mwx(ulong a0, ulong a1, bool a2)
    {
        return null;
    }

    internal static void mwy(void* a0, ulong a1, ulong a2)
    {
    }

    internal static void nai(int a0)
    {
    }

    internal static void ndn()
    {
    }

    internal static void omo()
    {
    }

    internal static void omp()
    {
    }

    internal static void onh(void* a0, ulong a1, void* a2, ulong a3)
    {
    }

    internal static bool OrderLengthArticle_IsInsideSurfaceFirst(H_OrderLengthArticle* a0)
    {
        return default;
    }

    internal static void osn(std.ctw* a0, std.ctw* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(std.ctw));
    }

    internal static void otc(std.NativeLayout23_8B* a0)
    {
    }

    internal static void oto(std.NativeLayout24_8B* a0)
    {
    }

    internal static long owf(std.cug* a0)
    {
        return default;
    }

    internal static std.NativeLayout07_72B* owv(std.cug* a0, std.ctw* a1)
    {
        return NativeHeap.Member<std.NativeLayout07_72B>(a0, "owv/" + (long)a1);
    }

    internal static void pgh(std.dlc* a0, std.dla* a1)
    {
    }

    internal static void pgi(std.NativeLayout10_8B* a0)
    {
    }

    internal static void pot(std.cr* a0, ulong a1, int a2)
    {
    }

    internal static void ptn(std.dyw* a0)
    {
    }

    internal static void ptt(std.NativeBuffer* a0)
    {
    }

    internal static void pui(std.dyz* a0)
    {
    }

    internal static void pvl(std.dyx* a0)
    {
    }

    internal static void pvm(std.dyy* a0)
    {
    }

    internal static std.dzm* pxf(std.dzc* a0, long a1, long a2)
    {
        return NativeHeap.Member<std.dzm>(a0, "pxf/" + a1 + "/" + a2);
    }

    internal static std.dzt* pxo(std.dzh* a0, long a1, long a2)
    {
        return NativeHeap.Member<std.dzt>(a0, "pxo/" + a1 + "/" + a2);
    }

    internal static void SavedPictureList_Release(IH_SavedPictureList* a0)
    {
    }

    internal static void SavedPictureList_Render(IH_SavedPictureList* a0, H_Drawing* a1, int a2, int a3, int* a4)
    {
    }

    internal static H_SupportsFixations* ShapeModel_SupportsFixations(H_ShapeModel* a0)
    {
        return NativeHeap.Member<H_SupportsFixations>(a0, "ShapeModel_SupportsFixations");
    }

    internal static bool sii()
    {
        return default;
    }

    internal static void sij()
    {
    }

    internal static void sik()
    {
    }

    internal static void sil()
    {
    }

    internal static void sim()
    {
    }

    internal static double sit(H_ArticleAdditionalTimes* a0)
    {
        return default;
    }

    internal static double siu(H_ArticleAdditionalTimes* a0)
    {
        return default;
    }

    internal static int* siw(H_ArticleAdditionalTimes* a0)
    {
        return NativeHeap.Member<int>(a0, "siw");
    }

    internal static void* six(H_ArticleAdditionalTimes* a0)
    {
        return NativeHeap.Member(a0, "six", 64);
    }

    internal static char* siy(void* a0)
    {
        return null;
    }

    internal static void sjb(sbyte* a0)
    {
    }

    internal static double sjc(H_Address* a0)
    {
        return default;
    }

    internal static void* sje(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sje", 64);
    }

    internal static void* sjf(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjf", 64);
    }

    internal static void* sjg(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjg", 64);
    }

    internal static void* sjh(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjh", 64);
    }

    internal static void* sji(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sji", 64);
    }

    internal static void* sjj(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjj", 64);
    }

    internal static void* sjk(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjk", 64);
    }

    internal static void* sjl(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjl", 64);
    }

    internal static void* sjm(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjm", 64);
    }

    internal static void* sjn(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjn", 64);
    }

    internal static void* sjo(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjo", 64);
    }

    internal static void* sjp(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjp", 64);
    }

    internal static void* sjq(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjq", 64);
    }

    internal static Kernel.dotnet.wrapper.AddressType* sjr(H_Address* a0)
    {
        return NativeHeap.Member<Kernel.dotnet.wrapper.AddressType>(a0, "sjr");
    }

    internal static void* sjs(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjs", 64);
    }

    internal static void* sjt(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjt", 64);
    }

    internal static void* sju(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sju", 64);
    }

    internal static void* sjv(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjv", 64);
    }

    internal static void* sjw(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjw", 64);
    }

    internal static void* sjx(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjx", 64);
    }

    internal static void* sjy(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjy", 64);
    }

    internal static void* sjz(H_Address* a0)
    {
        return NativeHeap.Member(a0, "sjz", 64);
    }

    internal static void* ska(H_Address* a0)
    {
        return NativeHeap.Member(a0, "ska", 64);
    }

    internal static void* skb(H_Address* a0)
    {
        return NativeHeap.Member(a0, "skb", 64);
    }

    internal static void* skc(H_Address* a0)
    {
        return NativeHeap.Member(a0, "skc", 64);
    }

    internal static void* skd(H_Address* a0)
    {
        return NativeHeap.Member(a0, "skd", 64);
    }

    internal static void* ske(H_Address* a0)
    {
        return NativeHeap.Member(a0, "ske", 64);
    }

    internal static void* skf(H_Address* a0)
    {
        return NativeHeap.Member(a0, "skf", 64);
    }

    internal static void* skg(H_Address* a0)
    {
        return NativeHeap.Member(a0, "skg", 64);
    }

    internal static void* skh(H_Address* a0)
    {
        return NativeHeap.Member(a0, "skh", 64);
    }

    internal static void* ski(H_Address* a0)
    {
        return NativeHeap.Member(a0, "ski", 64);
    }

    internal static void sko(H_Address* a0)
    {
    }

    internal static void* skp(H_Address* a0)
    {
        return NativeHeap.Member(a0, "skp", 64);
    }

    internal static char* sku(void* a0)
    {
        return null;
    }

    internal static void skv(H_String* a0, H_String* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_String));
    }

    internal static void skw(H_String* a0)
    {
    }

    internal static double skz(H_ArticleEnd* a0, int a1)
    {
        return default;
    }

    internal static double sla(H_ArticleEnd* a0, int a1)
    {
        return default;
    }

    internal static void slb(H_BeamLoadCase* a0)
    {
    }

    internal static int sld(H_BeamLoadCase* a0)
    {
        return default;
    }

    internal static void slf(H_Currency* a0)
    {
    }

    internal static void slg(H_CalculationCoefficient* a0)
    {
    }

    internal static int sll(H_CalculationCoefficient* a0)
    {
        return default;
    }

    internal static void* slm(H_CalculationCoefficient* a0)
    {
        return NativeHeap.Member(a0, "slm", 64);
    }

    internal static double sln(void* a0)
    {
        return default;
    }

    internal static double slo(H_CalculationCoefficient* a0)
    {
        return default;
    }

    internal static double slp(H_CalculationCoefficient* a0)
    {
        return default;
    }

    internal static void* slq(H_CalculationCoefficient* a0)
    {
        return NativeHeap.Member(a0, "slq", 64);
    }

    internal static char* slu(void* a0)
    {
        return null;
    }

    internal static ConstructionCommandType slv(H_ConstructionCommand* a0)
    {
        return default;
    }

    internal static void slw(H_NodeEdgeCode* a0, H_NodeEdgeCode* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_NodeEdgeCode));
    }

    internal static void slx(H_CalculationItem* a0)
    {
    }

    internal static void smb(H_Point2D* a0, H_Point2D* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Point2D));
    }

    internal static void* sme(H_ValueExpression* a0)
    {
        return NativeHeap.Member(a0, "sme", 64);
    }

    internal static H_ValueExpression* smg(H_ConstructionCondition* a0)
    {
        return NativeHeap.Member<H_ValueExpression>(a0, "smg");
    }

    internal static void* smi(void* a0)
    {
        return NativeHeap.Member(a0, "smi", 64);
    }

    internal static void* smj(void* a0)
    {
        return NativeHeap.Member(a0, "smj", 64);
    }

    internal static void* smk(H_ConstructionDefinitionDoubleTypeId* a0)
    {
        return NativeHeap.Member(a0, "smk", 64);
    }

    internal static Kernel.dotnet.ePermanentData sml(void* a0)
    {
        return default;
    }

    internal static void* smm(void* a0)
    {
        return NativeHeap.Member(a0, "smm", 64);
    }

    internal static void* smn(H_ConstructionDefinitionConstructionArticle* a0)
    {
        return NativeHeap.Member(a0, "smn", 64);
    }

    internal static int smo(void* a0)
    {
        return default;
    }

    internal static double smv(H_ConstructionDefinitionExtraPane* a0)
    {
        return default;
    }

    internal static void* smx(H_ConstructionDefinitionExtraPane* a0)
    {
        return NativeHeap.Member(a0, "smx", 64);
    }

    internal static void* smy(H_ConstructionDefinitionExtraPane* a0)
    {
        return NativeHeap.Member(a0, "smy", 64);
    }

    internal static void* smz(H_ConstructionDefinitionExtraPane* a0)
    {
        return NativeHeap.Member(a0, "smz", 64);
    }

    internal static int sna(H_ConstructionDefinitionExtraPane* a0)
    {
        return default;
    }

    internal static int snb(H_ConstructionDefinitionExtraPane* a0)
    {
        return default;
    }

    internal static double snd(void* a0)
    {
        return default;
    }

    internal static void* sni(H_ConstructionExtraLengthArticle* a0)
    {
        return NativeHeap.Member(a0, "sni", 64);
    }

    internal static double snj(H_ConstructionExtraLengthArticle* a0)
    {
        return default;
    }

    internal static double snk(H_ConstructionExtraLengthArticle* a0)
    {
        return default;
    }

    internal static int snl(H_ConstructionExtraLengthArticle* a0)
    {
        return default;
    }

    internal static int snm(H_ConstructionExtraLengthArticle* a0)
    {
        return default;
    }

    internal static void snr(H_ArticleId* a0, H_ArticleId* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_ArticleId));
    }

    internal static int snx(H_ConstructionExtraPieceArticle* a0)
    {
        return default;
    }

    internal static int sny(H_ConstructionExtraPieceArticle* a0)
    {
        return default;
    }

    internal static double sob(H_ConstructionSpecialPieceArticle* a0)
    {
        return default;
    }

    internal static int sod(H_ConstructionSpecialPieceArticle* a0)
    {
        return default;
    }

    internal static int soe(H_ConstructionSpecialPieceArticle* a0)
    {
        return default;
    }

    internal static void sog(H_SupportsFixations* a0)
    {
    }

    internal static void soh(H_Bool* a0, H_Bool* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Bool));
    }

    internal static void soj(H_Int32Expression* a0)
    {
    }

    internal static void sok(H_EdgePartCode* a0, H_EdgePartCode* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_EdgePartCode));
    }

    internal static void sol(H_InfillEdgeCode* a0, H_InfillEdgeCode* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_InfillEdgeCode));
    }

    internal static void spe(H_NodeMethodCode* a0, H_NodeMethodCode* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_NodeMethodCode));
    }

    internal static void spg(H_Point3DDefinitionCarthesian* a0, H_Point3DDefinitionCarthesian* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Point3DDefinitionCarthesian));
    }

    internal static void sph(H_Point3DDefinitionCarthesian* a0)
    {
    }

    internal static void spj(H_StaticPane* a0)
    {
    }

    internal static void spl(H_Edge* a0)
    {
    }

    internal static void spm(H_Node* a0)
    {
    }

    internal static void sqy(H_Variable* a0)
    {
    }

    internal static void sra(H_Int32Expression* a0, H_Int32Expression* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Int32Expression));
    }

    internal static double srj(void* a0)
    {
        return default;
    }

    internal static int* ssc(H_Currency* a0)
    {
        return NativeHeap.Member<int>(a0, "ssc");
    }

    internal static void* ssd(H_Currency* a0)
    {
        return NativeHeap.Member(a0, "ssd", 64);
    }

    internal static int sse(void* a0)
    {
        return default;
    }

    internal static void* ssh(H_DrawingInformation* a0)
    {
        return NativeHeap.Member(a0, "ssh", 64);
    }

    internal static double ssm(H_Edge* a0)
    {
        return default;
    }

    internal static double ssn(H_Edge* a0)
    {
        return default;
    }

    internal static void sso(H_EndInformation* a0)
    {
    }

    internal static double ssp(H_EndInformation* a0)
    {
        return default;
    }

    internal static double ssq(H_EndInformation* a0)
    {
        return default;
    }

    internal static double ssr(H_EndInformation* a0)
    {
        return default;
    }

    internal static double sss(H_EndInformation* a0)
    {
        return default;
    }

    internal static double sst(H_EndInformation* a0)
    {
        return default;
    }

    internal static double ssu(H_BeamLoad* a0)
    {
        return default;
    }

    internal static double ssv(H_BeamLoad* a0)
    {
        return default;
    }

    internal static double ssw(H_BeamLoad* a0)
    {
        return default;
    }

    internal static double ssx(H_BeamLoad* a0)
    {
        return default;
    }

    internal static bool ssy(H_BeamLoad* a0)
    {
        return default;
    }

    internal static bool ssz(H_BeamLoad* a0)
    {
        return default;
    }

    internal static double* sta(H_BeamLoad* a0)
    {
        return NativeHeap.Member<double>(a0, "sta");
    }

    internal static double* stb(H_BeamLoad* a0)
    {
        return NativeHeap.Member<double>(a0, "stb");
    }

    internal static void stc(H_BeamLoad* a0)
    {
    }

    internal static int stf(H_BeamLoad* a0)
    {
        return default;
    }

    internal static double stk(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double stl(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double stm(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double stn(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double sto(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double stp(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double stq(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double str(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double sts(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static double stt(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool stu(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool stv(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool stw(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool stx(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool sty(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool stz(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool sua(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool sub(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static bool suc(H_GlassConfiguration* a0)
    {
        return default;
    }

    internal static HM_SurfaceFinish* SurfaceFinish_Get(NativeDbId* a0)
    {
        return null;
    }

    internal static char* SurfaceFinish_Id(HM_SurfaceFinish* a0)
    {
        return null;
    }

    internal static bool SurfaceFinish_IsDualColor(HM_SurfaceFinish* a0)
    {
        return default;
    }

    internal static long suu(ulong a0)
    {
        return default;
    }

    internal static H_Edge* svh(H_InfillEdgeInfo* a0)
    {
        return NativeHeap.Member<H_Edge>(a0, "svh");
    }

    internal static double svi(H_InfillEdgeInfo* a0)
    {
        return default;
    }

    internal static double svj(H_InfillEdgeInfo* a0)
    {
        return default;
    }

    internal static void swq(H_EPD_Collection* a0)
    {
    }

    internal static H_MaterialItem* sww(H_MaterialList* a0)
    {
        return NativeHeap.Member<H_MaterialItem>(a0, "sww");
    }

    internal static void syh(H_RodPart* a0)
    {
    }

    internal static void syi(H_Rod* a0)
    {
    }

    internal static void syj(H_LengthArticleSet* a0)
    {
    }

    internal static void szb(H_LengthArticleZone* a0)
    {
    }

    internal static H_SurfacePrice* szl(HM_SurfaceFinish* a0)
    {
        return NativeHeap.Member<H_SurfacePrice>(a0, "szl");
    }

    internal static H_SurfacePrice* szm(HM_SurfaceFinish* a0)
    {
        return NativeHeap.Member<H_SurfacePrice>(a0, "szm");
    }

    internal static void* tae(HP_UserConfiguration* a0)
    {
        return NativeHeap.Member(a0, "tae", 64);
    }

    internal static HP_UserConfiguration* taf()
    {
        return NativeHeap.Single<HP_UserConfiguration>("taf");
    }

    internal static int tbn(void* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.MaterialType tcw(H_MaterialItem* a0)
    {
        return default;
    }

    internal static double* tcx(H_MaterialItem* a0)
    {
        return NativeHeap.Member<double>(a0, "tcx");
    }

    internal static void* tde(void* a0)
    {
        return NativeHeap.Member(a0, "tde", 64);
    }

    internal static H_OptimizationData* tdf(void* a0)
    {
        return NativeHeap.Member<H_OptimizationData>(a0, "tdf");
    }

    internal static void tdg(H_Machine* a0)
    {
    }

    internal static void tdh(H_Need* a0)
    {
    }

    internal static void tdy(H_VelranexVersion* a0)
    {
    }

    internal static HP_VelranexConfiguration* tex()
    {
        return NativeHeap.Single<HP_VelranexConfiguration>("tex");
    }

    internal static E_UMethod tfe(void* a0)
    {
        return default;
    }

    internal static int* tfw(H_Drawing* a0)
    {
        return NativeHeap.Member<int>(a0, "tfw");
    }

    internal static double* tfx(H_Drawing* a0)
    {
        return NativeHeap.Member<double>(a0, "tfx");
    }

    internal static int* tfy(H_Drawing* a0)
    {
        return NativeHeap.Member<int>(a0, "tfy");
    }

    internal static void tgn(H_PhaseItem* a0)
    {
    }

    internal static void tgo(H_PieceArticle* a0)
    {
    }

    internal static void tgp(WindLoad.H_WindLoadResultSerializer* a0)
    {
    }

    internal static void ths(H_CalculationSelection* a0)
    {
    }

    internal static void* tmt(H_OrderArticle* a0, int a1)
    {
        return NativeHeap.Member(a0, "tmt/" + a1, 64);
    }

    internal static int tmu(H_OrderArticle* a0)
    {
        return default;
    }

    internal static double tmv(H_OrderConstructionArticle* a0)
    {
        return default;
    }

    internal static double tmw(H_OrderConstructionArticle* a0)
    {
        return default;
    }

    internal static void* tol(H_OrderVulcanizedFrame* a0)
    {
        return NativeHeap.Member(a0, "tol", 64);
    }

    internal static double tom(H_OrderVulcanizedFrame* a0)
    {
        return default;
    }

    internal static double ton(H_OrderVulcanizedFrame* a0)
    {
        return default;
    }

    internal static void* too(H_OrderVulcanizedFrame* a0)
    {
        return NativeHeap.Member(a0, "too", 64);
    }

    internal static piece_type tqa(H_Part* a0)
    {
        return default;
    }

    internal static int tqb(H_Part* a0)
    {
        return default;
    }

    internal static int tqc(H_Part* a0)
    {
        return default;
    }

    internal static int tqd(H_Part* a0)
    {
        return default;
    }

    internal static double? tql(H_PartList* a0)
    {
        return default;
    }

    internal static double? tqm(H_PartList* a0)
    {
        return default;
    }

    internal static double? tqn(H_PartList* a0)
    {
        return default;
    }

    internal static double trz(H_UCombination* a0, E_UMethod a1)
    {
        return default;
    }

    internal static E_UMethod tsa(H_UCombination* a0)
    {
        return default;
    }

    internal static double tsb(H_UCombination* a0)
    {
        return default;
    }

    internal static double tsc(H_UCombination* a0)
    {
        return default;
    }

    internal static double tse(H_UCombination* a0)
    {
        return default;
    }

    internal static double tsu(H_SectionMinMaxValues* a0)
    {
        return default;
    }

    internal static double tsv(H_SectionMinMaxValues* a0)
    {
        return default;
    }

    internal static double tsw(H_SectionMinMaxValues* a0)
    {
        return default;
    }

    internal static double tsx(H_SectionMinMaxValues* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.SectionMinMaxValuesType tsy(H_SectionMinMaxValues* a0)
    {
        return default;
    }

    internal static int tsz(H_ShapeModel* a0)
    {
        return default;
    }

    internal static void* ttc(H_CalculationItem* a0)
    {
        return NativeHeap.Member(a0, "ttc", 64);
    }

    internal static double tth(void* a0)
    {
        return default;
    }

    internal static double tti(void* a0)
    {
        return default;
    }

    internal static double ttj(void* a0)
    {
        return default;
    }

    internal static double ttk(void* a0)
    {
        return default;
    }

    internal static double ttl(void* a0)
    {
        return default;
    }

    internal static double ttm(void* a0)
    {
        return default;
    }

    internal static double ttn(void* a0)
    {
        return default;
    }

    internal static double tto(void* a0)
    {
        return default;
    }

    internal static double ttp(void* a0)
    {
        return default;
    }

    internal static double ttq(void* a0)
    {
        return default;
    }

    internal static double ttr(void* a0)
    {
        return default;
    }

    internal static double tts(void* a0)
    {
        return default;
    }

    internal static double ttt(void* a0)
    {
        return default;
    }

    internal static double ttu(void* a0)
    {
        return default;
    }

    internal static double ttv(void* a0)
    {
        return default;
    }

    internal static double ttw(void* a0)
    {
        return default;
    }

    internal static double ttx(void* a0)
    {
        return default;
    }

    internal static double tty(void* a0)
    {
        return default;
    }

    internal static double ttz(void* a0)
    {
        return default;
    }

    internal static double tua(void* a0)
    {
        return default;
    }

    internal static void* tub(H_StaticBeam* a0)
    {
        return NativeHeap.Member(a0, "tub", 64);
    }

    internal static E_StaticTypes tux(H_StaticItem* a0)
    {
        return default;
    }

    internal static double tvn(H_StaticPane* a0)
    {
        return default;
    }

    internal static double tvo(H_StaticPane* a0)
    {
        return default;
    }

    internal static double tvp(H_StaticPane* a0)
    {
        return default;
    }

    internal static double tvq(H_StaticPane* a0)
    {
        return default;
    }

    internal static double tvr(H_StaticPane* a0)
    {
        return default;
    }

    internal static int tvu(H_StaticPane* a0)
    {
        return default;
    }

    internal static double tvy(H_StaticPanel* a0)
    {
        return default;
    }

    internal static double tvz(H_StaticPanel* a0)
    {
        return default;
    }

    internal static double twb(H_StaticPanel* a0)
    {
        return default;
    }

    internal static double twc(H_StaticPanel* a0)
    {
        return default;
    }

    internal static void* txe(H_StaticItem* a0)
    {
        return NativeHeap.Member(a0, "txe", 64);
    }

    internal static double txf(H_StaticSupport* a0)
    {
        return default;
    }

    internal static double txg(H_StaticSupport* a0)
    {
        return default;
    }

    internal static double txh(H_StaticSupport* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.StaticSupportType txi(H_StaticSupport* a0)
    {
        return default;
    }

    internal static double tyi(H_SurfacePrice* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.SurfaceType tyk(HM_SurfaceFinish* a0)
    {
        return default;
    }

    internal static void* tyl(HM_SurfaceFinish* a0)
    {
        return NativeHeap.Member(a0, "tyl", 64);
    }

    internal static void* tym(HM_SurfaceFinish* a0)
    {
        return NativeHeap.Member(a0, "tym", 64);
    }

    internal static HM_SurfaceFinish* tyo(HM_SurfaceFinish* a0)
    {
        return a0;
    }

    internal static HM_SurfaceFinish* typ(HM_SurfaceFinish* a0)
    {
        return a0;
    }

    internal static void* tyq(HM_SurfaceFinish* a0)
    {
        return NativeHeap.Member(a0, "tyq", 64);
    }

    internal static void* tyr(HM_SurfaceFinish* a0)
    {
        return NativeHeap.Member(a0, "tyr", 64);
    }

    internal static char* tza(H_Variable* a0)
    {
        return null;
    }

    internal static data_type tzj(H_Variable* a0)
    {
        return default;
    }

    internal static int tzu(H_WindAndSnowResultsDirection* a0)
    {
        return default;
    }

    internal static bool tzx(H_WindAndSnowResultsZone* a0)
    {
        return default;
    }

    internal static double tzy(H_WindAndSnowResultsZone* a0)
    {
        return default;
    }

    internal static double tzz(H_WindAndSnowResultsZone* a0)
    {
        return default;
    }

    internal static sbyte uaa(H_WindAndSnowResultsZone* a0)
    {
        return default;
    }

    internal static void* UValueConfig()
    {
        return NativeHeap.Single("UValueConfig", 64);
    }
}
