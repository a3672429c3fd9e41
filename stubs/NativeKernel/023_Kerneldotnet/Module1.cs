// Native-kernel stand-in (not the project's code): the native functions that the 023 wrappers
// call through Module1, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
    internal static void BackgroundWorkerEvent_SetIsCanceled(H_K_BackgroundWorkerEvent* a0, IntPtr a1)
    {
    }

    internal static void BackgroundWorkerEvent_SetProgress(H_K_BackgroundWorkerEvent* a0, IntPtr a1)
    {
    }

    internal static void Construction_AddDimension(H_Construction* a0, double* a1, int a2, int a3)
    {
    }

    internal static bool DbId_Select(H_DbId* a0, Kernel.dotnet.ePermanentData a1, H_DbId* a2, H_DbId* a3)
    {
        return default;
    }

    internal static void dlm(IH_MemoryReader* a0, H_FrameworkTypeReference* a1)
    {
    }

    internal static void dln(IH_MemoryWriter* a0, H_FrameworkTypeReference* a1, long a2)
    {
    }

    internal static int EdgeType_TrimsCount(HP_EdgeType* a0, Kernel.dotnet.Trims.eTrimsType a1)
    {
        return default;
    }

    internal static char* EdgeType_TrimsDescription(HP_EdgeType* a0, Kernel.dotnet.Trims.eTrimsType a1, int a2)
    {
        return null;
    }

    internal static char* EdgeType_TrimsId(HP_EdgeType* a0, Kernel.dotnet.Trims.eTrimsType a1, int a2)
    {
        return null;
    }

    internal static void EPD_SetTransportDistance(H_Job* a0, char* a1, double a2)
    {
    }

    internal static int EPD_TransportCount()
    {
        return default;
    }

    internal static char* EPD_TransportName(int a0)
    {
        return null;
    }

    internal static void* ffw(HGM_TrimsGroup* a0, Kernel.dotnet.Trims.eTrimsType a1)
    {
        return NativeHeap.Member(a0, "ffw/" + a1, 64);
    }

    internal static void fkh(H_NodeEdgeCode* a0, H_NodeEdgeCode* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_NodeEdgeCode));
    }

    internal static bool fki(H_FrameworkTypeReference* a0)
    {
        return NativeHeap.Get<bool>(a0, "fki");
    }

    internal static void fkj(H_FrameworkTypeReference* a0, bool a1)
    {
        NativeHeap.Set(a0, "fki", a1);
    }

    internal static int fko(H_MemoryItem* a0)
    {
        return default;
    }

    internal static void flc(H_DbId* a0, H_DbId* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_DbId));
    }

    internal static void fld(H_String* a0, H_String* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_String));
    }

    internal static void fle(H_Point3D* a0, H_Point3D* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Point3D));
    }

    internal static void flf(H_Point2D* a0, H_Point2D* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Point2D));
    }

    internal static void flg(H_String* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void flj(void* a0)
    {
    }

    internal static H_ModelObjectList* flm(void* a0)
    {
        return NativeHeap.Member<H_ModelObjectList>(a0, "flm");
    }

    internal static void* fmm(HG_Block* a0)
    {
        return NativeHeap.Member(a0, "fmm", 64);
    }

    internal static void fmn(void* a0)
    {
    }

    internal static H_DxfInformation* DxfInformation_Open(string a0)
    {
        return NativeHeap.New<H_DxfInformation>();
    }

    internal static H_Drawing* fmo(H_DxfInformation* a0)
    {
        return NativeHeap.Member<H_Drawing>(a0, "fmo");
    }

    internal static HG_Block* fmp(H_DxfInformation* a0)
    {
        return NativeHeap.Member<HG_Block>(a0, "fmp");
    }

    internal static void fmt(NativeLayouts.NativeBlock16B* a0)
    {
    }

    internal static H_ModelObjectList* fnl(void* a0)
    {
        return NativeHeap.Member<H_ModelObjectList>(a0, "fnl");
    }

    internal static char* fnv(void* a0)
    {
        return null;
    }

    internal static void* fpa(H_Job* a0)
    {
        return NativeHeap.Member(a0, "fpa", 64);
    }

    internal static void* fpc(H_ExcelHeaderEntry* a0)
    {
        return NativeHeap.Member(a0, "fpc", 64);
    }

    internal static int fpd(H_ExcelHeaderEntry* a0)
    {
        return default;
    }

    internal static int fpe(H_ExcelHeaderEntry* a0)
    {
        return NativeHeap.Get<int>(a0, "type");
    }

    internal static int fpf(H_ExcelHeaderEntry* a0)
    {
        return default;
    }

    internal static void* fpg(H_ExcelHeader* a0)
    {
        return NativeHeap.Member(a0, "fpg", 64);
    }

    internal static void* fph(H_ExcelHeader* a0)
    {
        return NativeHeap.Member(a0, "fph", 64);
    }

    internal static void* fpi(H_ExcelHeader* a0)
    {
        return NativeHeap.Member(a0, "fpi", 64);
    }

    internal static void fpj(H_ExcelHeader* a0, bool a1)
    {
        NativeHeap.Set(a0, "fpk", a1);
    }

    internal static bool fpk(H_ExcelHeader* a0)
    {
        return NativeHeap.Get<bool>(a0, "fpk");
    }

    internal static void fpl(H_ExcelHeader* a0, bool a1)
    {
        NativeHeap.Set(a0, "fpm", a1);
    }

    internal static bool fpm(H_ExcelHeader* a0)
    {
        return NativeHeap.Get<bool>(a0, "fpm");
    }

    internal static void fpn(H_ExcelHeader* a0, bool a1)
    {
        NativeHeap.Set(a0, "fpo", a1);
    }

    internal static bool fpo(H_ExcelHeader* a0)
    {
        return NativeHeap.Get<bool>(a0, "fpo");
    }

    internal static void fpr(H_ExcelCellStyle* a0)
    {
    }

    internal static void fps(H_ExcelHeaderEntry* a0)
    {
    }

    internal static void fpt(H_Cost* a0)
    {
    }

    internal static void fpu(H_ExcelHeader* a0)
    {
    }

    internal static void fpw(H_JobItem* a0)
    {
    }

    internal static void fpx(H_JobItem* a0)
    {
    }

    internal static void fpy(H_Job* a0)
    {
    }

    internal static void fpz(H_Job* a0)
    {
    }

    internal static H_List* fqr(void* a0)
    {
        return NativeHeap.Member<H_List>(a0, "fqr");
    }

    internal static int fqs(H_ExcelHeader* a0)
    {
        return default;
    }

    internal static void* fqw(H_Cost* a0)
    {
        return NativeHeap.Member(a0, "fqw", 64);
    }

    internal static char* fqx(void* a0)
    {
        return null;
    }

    internal static void Framework_SetDimensionVariables(double a0, double a1)
    {
    }

    /// <summary>The description of the type the reference stands for, as the kernel holds it for the reference.</summary>
    internal static char* FrameworkTypeReference_Description(H_FrameworkTypeReference* a0)
    {
        return NativeHeap.Chars(a0, "Description", NativeHeap.Get<string>(a0, "Description"));
    }

    /// <summary>The code of the type the reference stands for, as the kernel holds it for the reference.</summary>
    internal static char* FrameworkTypeReference_IdCode(H_FrameworkTypeReference* a0)
    {
        return NativeHeap.Chars(a0, "IdCode", NativeHeap.Get<string>(a0, "IdCode"));
    }

    internal static bool FrameworkTypeReference_IsEditable(H_FrameworkTypeReference* a0)
    {
        return default;
    }

    internal static char* FrameworkTypeReference_Name(H_FrameworkTypeReference* a0)
    {
        return NativeHeap.Chars(a0, "Name", NativeHeap.Get<string>(a0, "Name"));
    }

    internal static void FrameworkTypeReference_SetName(H_FrameworkTypeReference* a0, string a1)
    {
        NativeHeap.Set(a0, "Name", a1);
    }

    internal static H_FrameworkTypeReference* FrameworkTypeReference_New()
    {
        return NativeHeap.Single<H_FrameworkTypeReference>("FrameworkTypeReference_New");
    }

    internal static int FrameworkTypeReference_SubType(H_FrameworkTypeReference* a0)
    {
        return default;
    }

    internal static H_ModelObjectList* fri(void* a0)
    {
        return NativeHeap.Member<H_ModelObjectList>(a0, "fri");
    }

    internal static int frq(H_GroupElement* a0)
    {
        return default;
    }

    internal static void frv(H_Bool* a0, H_Bool* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Bool));
    }

    internal static void fsd(H_DimensioningConfig* a0)
    {
    }

    internal static bool fse(void* a0)
    {
        return default;
    }

    internal static void* fsf()
    {
        return NativeHeap.Single("fsf", 64);
    }

    internal static void ftn(kernel.ObjectId* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void fug(H_InsideOutside* a0, H_InsideOutside* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_InsideOutside));
    }

    internal static void fwl(H_Error* a0)
    {
    }

    internal static void fwp(kernel.ObjectId* a0, kernel.ObjectId* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(kernel.ObjectId));
    }

    internal static void fwq(H_DblExpression* a0, H_DblExpression* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_DblExpression));
    }

    internal static void fws(H_InfillId* a0, H_InfillId* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_InfillId));
    }

    internal static void fwt(H_NodeId* a0, H_NodeId* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_NodeId));
    }

    internal static void fwu(H_EdgeId* a0, H_EdgeId* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_EdgeId));
    }

    internal static void fwx(H_DblExpression* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static char* fxo(void* a0)
    {
        return StdString_CStr(a0);
    }

    internal static void fxp(void* a0, int a1)
    {
        *(int*)a0 = a1;
    }

    internal static int fxq(void* a0)
    {
        return *(int*)a0;
    }

    internal static H_CrossSectionDimensionConfigList* fxy(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<H_CrossSectionDimensionConfigList>(a0, "fxy");
    }

    internal static H_CrossSectionDimensionConfigList* fxz(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<H_CrossSectionDimensionConfigList>(a0, "fxz");
    }

    internal static H_CrossSectionDimensionConfigList* fya(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<H_CrossSectionDimensionConfigList>(a0, "fya");
    }

    internal static void* fyd(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member(a0, "fyd", 64);
    }

    internal static void* fye(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member(a0, "fye", 64);
    }

    internal static void* fyf(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member(a0, "fyf", 64);
    }

    internal static void* fyg(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member(a0, "fyg", 64);
    }

    internal static double* fyh(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "fyh");
    }

    internal static double* fyi(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "fyi");
    }

    internal static double* fyj(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "fyj");
    }

    internal static double* fyk(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "fyk");
    }

    internal static double* fyl(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "fyl");
    }

    internal static double* fym(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "fym");
    }

    internal static double* fyn(H_DimensioningConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "fyn");
    }

    internal static double* fyt(void* a0)
    {
        return NativeHeap.Member<double>(a0, "fyt");
    }

    internal static double* fyu(void* a0)
    {
        return NativeHeap.Member<double>(a0, "fyu");
    }

    internal static bool fzb(H_3DFramework* a0)
    {
        return default;
    }

    internal static void* fzc(H_GenFramework* a0)
    {
        return NativeHeap.Member(a0, "fzc", 64);
    }

    internal static void* fzd(void* a0)
    {
        return NativeHeap.Member(a0, "fzd", 64);
    }

    internal static void fzf(H_3DFramework* a0, short a1)
    {
    }

    internal static double fzg(H_3DFramework* a0)
    {
        return NativeHeap.Get<double>(a0, "fzg");
    }

    internal static void fzh(H_3DFramework* a0, double a1)
    {
        NativeHeap.Set(a0, "fzg", a1);
    }

    internal static double fzi(H_3DFramework* a0)
    {
        return NativeHeap.Get<double>(a0, "fzi");
    }

    internal static void fzj(H_3DFramework* a0, double a1)
    {
        NativeHeap.Set(a0, "fzi", a1);
    }

    internal static void fzk(H_3DFramework* a0, bool a1)
    {
    }

    internal static void gai(void* a0)
    {
    }

    internal static void gak(void* a0, H_ExcelHeaderEntry* a1)
    {
        ExcelHeader_AddEntry(a0, a1);
    }

    internal static void gal(void* a0, H_ExcelHeaderEntry* a1)
    {
        ExcelHeader_AddEntry(a0, a1);
    }

    internal static H_ExcelHeaderEntry* gam(H_ExcelHeaderEntry* a0, H_ExcelHeader* a1, H_Cost* a2, int a3)
    {
        return a0;
    }

    internal static void gax(H_VelranexCompareOperator* a0, H_VelranexCompareOperator* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_VelranexCompareOperator));
    }

    internal static void* gfv(H_Layer* a0)
    {
        return NativeHeap.Member(a0, "gfv", 64);
    }

    internal static void* gfw(H_Layer* a0)
    {
        return NativeHeap.Member(a0, "gfw", 64);
    }

    internal static int gfx(H_Layer* a0)
    {
        return default;
    }

    internal static void* gfy()
    {
        return NativeHeap.Single("gfy", 64);
    }

    internal static uint gfz(void* a0, void* a1)
    {
        return default;
    }

    internal static void ggc(H_ProfileGroupIdealOrderLength* a0)
    {
    }

    internal static void ggd(H_ProfileGroupIdealOrderLength* a0, H_ProfileGroupIdealOrderLength* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_ProfileGroupIdealOrderLength));
    }

    internal static void ggk(H_ArticleId* a0, H_ArticleId* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_ArticleId));
    }

    internal static int ggl(H_LengthArticleSet* a0)
    {
        return default;
    }

    internal static void ggo(H_LengthArticleSet* a0, bool a1)
    {
    }

    internal static void ggq(H_LengthArticleSet* a0, int a1)
    {
    }

    internal static void ggs(H_LengthArticleSet* a0, int a1)
    {
    }

    internal static void ggt(H_LengthArticleSet* a0)
    {
    }

    internal static H_DbId* ggv(H_OrderListPart* a0)
    {
        return NativeHeap.Member<H_DbId>(a0, "ggv");
    }

    internal static short ggx(H_OrderListPart* a0)
    {
        return default;
    }

    internal static H_DimensioningConfig* ggy(H_OtherConfiguration* a0)
    {
        return NativeHeap.Member<H_DimensioningConfig>(a0, "ggy");
    }

    internal static int ghj(H_DbId* a0)
    {
        return default;
    }

    internal static int gkb(H_FrameworkTypeReference* a0, H_GenFramework* a1, H_Error* a2)
    {
        return default;
    }

    internal static double gkf(H_Address* a0)
    {
        return NativeHeap.Get<double>(a0, "gkf");
    }

    internal static void gkg(H_Address* a0, double a1)
    {
        NativeHeap.Set(a0, "gkf", a1);
    }

    internal static H_DbId* gkh(H_Address* a0)
    {
        return NativeHeap.Member<H_DbId>(a0, "gkh");
    }

    internal static void* gki(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gki", 64);
    }

    internal static void* gkj(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkj", 64);
    }

    internal static void* gkk(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkk", 64);
    }

    internal static void* gkl(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkl", 64);
    }

    internal static void* gkm(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkm", 64);
    }

    internal static void* gkn(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkn", 64);
    }

    internal static void* gko(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gko", 64);
    }

    internal static byte* gkp(H_Address* a0)
    {
        return NativeHeap.Member<byte>(a0, "gkp");
    }

    internal static byte* gkq(H_Address* a0)
    {
        return NativeHeap.Member<byte>(a0, "gkq");
    }

    internal static void* gkr(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkr", 64);
    }

    internal static void* gks(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gks", 64);
    }

    internal static void* gkt(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkt", 64);
    }

    internal static void* gku(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gku", 64);
    }

    internal static byte* gkv(H_Address* a0)
    {
        return NativeHeap.Member<byte>(a0, "gkv");
    }

    internal static void* gkw(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkw", 64);
    }

    internal static void* gkx(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gkx", 64);
    }

    internal static void* gky(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gky", 64);
    }

    internal static byte* gkz(H_Address* a0)
    {
        return NativeHeap.Member<byte>(a0, "gkz");
    }

    internal static void* gla(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gla", 64);
    }

    internal static void* glb(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glb", 64);
    }

    internal static void* glc(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glc", 64);
    }

    internal static void* gld(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gld", 64);
    }

    internal static void* gle(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gle", 64);
    }

    internal static void* glf(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glf", 64);
    }

    internal static void* glg(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glg", 64);
    }

    internal static void* glh(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glh", 64);
    }

    internal static void* gli(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gli", 64);
    }

    internal static void* glj(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glj", 64);
    }

    internal static void* glk(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glk", 64);
    }

    internal static void* gll(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gll", 64);
    }

    internal static void* glm(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glm", 64);
    }

    internal static void* gln(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gln", 64);
    }

    internal static void* glo(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glo", 64);
    }

    internal static void* glp(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glp", 64);
    }

    internal static void* glq(H_Address* a0)
    {
        return NativeHeap.Member(a0, "glq", 64);
    }

    internal static void glr(H_Address* a0, void* a1)
    {
    }

    internal static byte* gls(H_Address* a0)
    {
        return NativeHeap.Member<byte>(a0, "gls");
    }

    internal static bool glz(H_Address* a0)
    {
        return Address_Save(a0);
    }

    internal static void* gma(H_Address* a0)
    {
        return NativeHeap.Member(a0, "gma", 64);
    }

    internal static H_Address* gmb(H_Address* a0)
    {
        return a0;
    }

    internal static H_Address* gmb(H_Address* a0, H_Address* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Address));
        return a0;
    }

    internal static int gmd(long a0)
    {
        return NativeHeap.Get<int>((void*)a0, "type");
    }

    internal static int gme(H_DoubleVariableExpression* a0)
    {
        return default;
    }

    internal static long* gmf(H_DoubleVariableDistanceExpression* a0)
    {
        return NativeHeap.Member<long>(a0, "gmf");
    }

    internal static long* gmg(H_DoubleVariableDistanceExpression* a0)
    {
        return NativeHeap.Member<long>(a0, "gmg");
    }

    internal static long* gmh(H_DoubleVariableAngleExpression* a0)
    {
        return NativeHeap.Member<long>(a0, "gmh");
    }

    internal static long* gmi(H_DoubleVariableAngleExpression* a0)
    {
        return NativeHeap.Member<long>(a0, "gmi");
    }

    internal static long* gmj(H_DoubleVariableAngleExpression* a0)
    {
        return NativeHeap.Member<long>(a0, "gmj");
    }

    internal static void gmm(HP_ERPExportConfig* a0)
    {
    }

    internal static void gpr(H_Error* a0, H_Error* a1)
    {
        Error_Entries(a0).AddRange(Error_Entries(a1));
    }

    internal static bool Graphic_IsOnLayer(void* a0, H_Layer* a1)
    {
        return default;
    }

    internal static double* Graphic_Point(void* a0, int a1)
    {
        return (double*)NativeHeap.Member(a0, "Graphic_Point/" + a1, 3 * sizeof(double));
    }

    internal static int Graphic_PointCount(void* a0)
    {
        return default;
    }

    internal static int GraphicList_Count(void* a0)
    {
        return default;
    }

    internal static void* GraphicList_Get(void* a0, int a1)
    {
        return NativeHeap.Member(a0, "GraphicList_Get/" + a1, 64);
    }

    internal static void gub(H_K_BackgroundWorkerEvent* a0)
    {
    }

    internal static H_K_BackgroundWorkerEvent* guc(H_K_BackgroundWorkerEvent* a0)
    {
        return a0;
    }

    internal static void hao(H_Point3F* a0, H_Point3F* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Point3F));
    }

    internal static void hat(H_CsysOn3D* a0, H_CsysOn3D* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_CsysOn3D));
    }

    internal static void hfb(H_File* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void hfc(H_File* a0, H_File* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_File));
    }

    internal static bool hof(H_DbId* a0)
    {
        return default;
    }

    internal static int hog(H_DbId* a0, H_Error* a1)
    {
        return default;
    }

    internal static H_Job* Job_GetCurrent()
    {
        return NativeHeap.Single<H_Job>("Job_GetCurrent");
    }

    internal static char* StdString_CStr(void* a0)
    {
        return NativeHeap.Chars(a0, "cstr", NativeHeap.Get<string>(a0, "text") ?? string.Empty);
    }

    /// <summary>Assigns the text to a native string.</summary>
    internal static void StdString_Assign(void* a0, char* text)
    {
        NativeHeap.Set(a0, "text", new string(text));
    }

    internal static void TrimsScene_RegenerateOrUpdate(NativeLayouts.NativeBlock16B* a0, HGM_TrimsGroup* a1, H_K_BackgroundWorkerEvent* a2)
    {
    }
}
