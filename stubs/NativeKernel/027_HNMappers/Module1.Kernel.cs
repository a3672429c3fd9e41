// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the native functions that the
// mappers and the C++/CLI glue call through Module1 (and H, its other name here), with the signatures of their
// call sites. They keep what the managed side set, hand out zeroed native memory and return empty values otherwise.
using System;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static void __Bool_op_assign(void* a0, H_Bool* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static H_ReferencePoint2* __ClampingDirection_Get_ReferencePoint2(H_ClampingDirection* a0)
    {
        return (H_ReferencePoint2*)Member(a0, "__ClampingDirection_Get_ReferencePoint2", (ulong)sizeof(H_ReferencePoint2));
    }

    internal static void __ClampingDirection_Set_CalculationMethod(H_ClampingDirection* a0, byte a1)
    {
        NativeHeap.Set(a0, "ClampingDirection.CalculationMethod", a1);
    }

    internal static int* __Currency_Get_DigitsAfterDecimalPoint(H_Currency* a0)
    {
        return (int*)Member(a0, "__Currency_Get_DigitsAfterDecimalPoint", (ulong)sizeof(int));
    }

    internal static void* __Currency_Get_SymbolAsPrefix(H_Currency* a0)
    {
        return (void*)Member(a0, "__Currency_Get_SymbolAsPrefix", 64);
    }

    internal static void __Drawing_InitData(H_Drawing* a0)
    {
    }

    internal static void __Drawing_op_assign(H_Drawing* a0, H_Drawing* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static void* __FormLanguageText_Get_LanguageItems(HP_FormLanguageText* a0)
    {
        return (void*)Member(a0, "__FormLanguageText_Get_LanguageItems", 64);
    }

    internal static void __GlassTableElementList_Set_RectLightsetsId(H_GlassTableElementList* a0, short a1)
    {
        NativeHeap.Set(a0, "GlassTableElementList.RectLightsetsId", a1);
    }

    internal static H_Price* __GlassTableElement_Get_Price(H_GlassTableElement* a0)
    {
        return (H_Price*)Member(a0, "__GlassTableElement_Get_Price", (ulong)sizeof(H_Price));
    }

    internal static double* __HM_EdgeType_Get_DefaultLength(HM_EdgeType* a0)
    {
        return (double*)Member(a0, "__HM_EdgeType_Get_DefaultLength", (ulong)sizeof(double));
    }

    internal static H_InfillToEdgeVariableList* __HM_EdgeType_Get_InfillEdgeVariableList(HM_EdgeType* a0)
    {
        return (H_InfillToEdgeVariableList*)Member(a0, "__HM_EdgeType_Get_InfillEdgeVariableList", (ulong)sizeof(H_InfillToEdgeVariableList));
    }

    internal static H_EdgeTypeCommandList* __HM_EdgeType_Get_ModelTypeCommandList(HM_EdgeType* a0)
    {
        return (H_EdgeTypeCommandList*)Member(a0, "__HM_EdgeType_Get_ModelTypeCommandList", (ulong)sizeof(H_EdgeTypeCommandList));
    }

    internal static short __HM_EdgeType_Get_Symetrical(HM_EdgeType* a0)
    {
        return Value<short>(a0, "HM_EdgeType.Symetrical");
    }

    internal static H_GapArticleList* __HM_Gap2Method_Get_EntryList(HM_Gap2Method* a0)
    {
        return (H_GapArticleList*)Member(a0, "__HM_Gap2Method_Get_EntryList", (ulong)sizeof(H_GapArticleList));
    }

    internal static H_GapArticleList* __HM_Gap2Method_Get_EntryList2(HM_Gap2Method* a0)
    {
        return (H_GapArticleList*)Member(a0, "__HM_Gap2Method_Get_EntryList2", (ulong)sizeof(H_GapArticleList));
    }

    internal static object* __HM_Gap2Method_Get_IntCode(HM_Gap2Method* a0)
    {
        return (object*)Member(a0, "__HM_Gap2Method_Get_IntCode", (ulong)sizeof(object));
    }

    internal static void* __HM_Gap2Method_Get_ShortName(HM_Gap2Method* a0)
    {
        return (void*)Member(a0, "__HM_Gap2Method_Get_ShortName", 64);
    }

    internal static void* __HM_Gap2Method_Get_strdest(HM_Gap2Method* a0)
    {
        return (void*)Member(a0, "__HM_Gap2Method_Get_strdest", 64);
    }

    internal static H_EdgeToNodeVariableList* __HM_NodeType_Get_EdgeToNodeVariableList(HM_NodeType* a0)
    {
        return (H_EdgeToNodeVariableList*)Member(a0, "__HM_NodeType_Get_EdgeToNodeVariableList", (ulong)sizeof(H_EdgeToNodeVariableList));
    }

    internal static H_NodeTypeCommandList* __HM_NodeType_Get_ModelTypeCommandList(HM_NodeType* a0)
    {
        return (H_NodeTypeCommandList*)Member(a0, "__HM_NodeType_Get_ModelTypeCommandList", (ulong)sizeof(H_NodeTypeCommandList));
    }

    internal static void* __HP_DynamicSelection_Settings(HP_DynamicSelection* a0)
    {
        return (void*)Member(a0, "__HP_DynamicSelection_Settings", 64);
    }

    internal static H_LanguageItemList* __LanguageItemList_Get_Pointer(void* a0)
    {
        return (H_LanguageItemList*)Member(a0, "__LanguageItemList_Get_Pointer", (ulong)sizeof(H_LanguageItemList));
    }

    internal static HM_LanguageText* __LanguageText_Get_Item(HP_LanguageText* a0)
    {
        return (HM_LanguageText*)Member(a0, "__LanguageText_Get_Item", (ulong)sizeof(HM_LanguageText));
    }

    internal static H_LanguageItemList* __LanguageText_Get_Items(HM_LanguageText* a0)
    {
        return (H_LanguageItemList*)Member(a0, "__LanguageText_Get_Items", (ulong)sizeof(H_LanguageItemList));
    }

    internal static byte __Layer_Get_Color(H_Layer* a0)
    {
        return Value<byte>(a0, "Layer.Color");
    }

    internal static void* __Layer_Get_Description(H_Layer* a0)
    {
        return (void*)Member(a0, "__Layer_Get_Description", 64);
    }

    internal static byte __Layer_Get_Export(H_Layer* a0)
    {
        return Value<byte>(a0, "Layer.Export");
    }

    internal static void* __Layer_Get_LayerName(H_Layer* a0)
    {
        return (void*)Member(a0, "__Layer_Get_LayerName", 64);
    }

    internal static short __Layer_Get_Number(H_Layer* a0)
    {
        return Value<short>(a0, "Layer.Number");
    }

    internal static void __Layer_Set_Color(H_Layer* a0, byte a1)
    {
        NativeHeap.Set(a0, "Layer.Color", a1);
    }

    internal static void __Layer_Set_Export(H_Layer* a0, int a1)
    {
        NativeHeap.Set(a0, "Layer.Export", a1);
    }

    internal static void __Layer_Set_Number(H_Layer* a0, short a1)
    {
        NativeHeap.Set(a0, "Layer.Number", a1);
    }

    internal static void __Layer_op_assign(HP_Layer* a0, H_Layer* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static void __String_Destroy(H_String* a0)
    {
        Module1.StringAssign(a0, null);
    }

    internal static void __String_op_assign(void* a0, H_String* a1)
    {
        Module1.StringAssign(a0, a1);
    }

    internal static double* __Surface_Get_CutSurface(H_Surface* a0)
    {
        return (double*)Member(a0, "__Surface_Get_CutSurface", (ulong)sizeof(double));
    }

    internal static double* __Surface_Get_Inside(H_Surface* a0)
    {
        return (double*)Member(a0, "__Surface_Get_Inside", (ulong)sizeof(double));
    }

    internal static double* __Surface_Get_Mechanical(H_Surface* a0)
    {
        return (double*)Member(a0, "__Surface_Get_Mechanical", (ulong)sizeof(double));
    }

    internal static double* __Surface_Get_Outside(H_Surface* a0)
    {
        return (double*)Member(a0, "__Surface_Get_Outside", (ulong)sizeof(double));
    }

    internal static double* __Surface_Get_Total(H_Surface* a0)
    {
        return (double*)Member(a0, "__Surface_Get_Total", (ulong)sizeof(double));
    }

    internal static int __boolOp__(void* a0)
    {
        return *(int*)a0;
    }

    internal static void* alloc_string(void* a0)
    {
        return Module1.StringChars(a0);
    }

    internal static int cws;

    internal static delegate*<void>* cxj;

    internal static ulong cxk;

    internal static delegate*<void>* cxn;

    internal static void dwl(H_String* a0, H_String* a1)
    {
        Module1.StringAssign(a0, a1);
    }

    internal static void dwm(H_String* a0)
    {
        Module1.StringAssign(a0, null);
    }

    internal static void dxa(void* a0, H_String* a1)
    {
        Module1.StringAssign(a0, a1);
    }

    internal static int* dxb(void* a0)
    {
        return (int*)a0;
    }

    internal static void dxm(H_Flags32* a0, H_Flags32* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static char* dxt(void* a0)
    {
        return Module1.StringChars(a0);
    }

    internal static void dxw(H_DbId* a0, H_DbId* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static void dzl(void* a0, ushort a1)
    {
        *(ushort*)a0 = a1;
    }

    internal static void eaa(void* a0, H_DbId* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static void ean(void* a0, H_CostType* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static void ech(void* a0, byte a1)
    {
        *(byte*)a0 = a1;
    }

    internal static int ect(void* a0)
    {
        return *(int*)a0;
    }

    internal static int edg(void* a0)
    {
        return *(ushort*)a0;
    }

    internal static void edk(void* a0, H_String* a1)
    {
        Module1.StringAssign(a0, a1);
    }

    internal static void edw(void* a0, H_Bool* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static int* edx(CALCULATION_INFO* a0)
    {
        return (int*)Member(a0, "edx", (ulong)sizeof(int));
    }

    internal static int* edy(CALCULATION_INFO* a0)
    {
        return (int*)Member(a0, "edy", (ulong)sizeof(int));
    }

    internal static void* edz(H_Cost* a0)
    {
        return (void*)Member(a0, "edz", 64);
    }

    internal static H_LanguageItemList* eea(H_Cost* a0)
    {
        return (H_LanguageItemList*)Member(a0, "eea", (ulong)sizeof(H_LanguageItemList));
    }

    internal static void* eef(H_Cost* a0)
    {
        return (void*)Member(a0, "eef", 64);
    }

    internal static double* eeg(H_Cost* a0)
    {
        return (double*)Member(a0, "eeg", (ulong)sizeof(double));
    }

    internal static double* eeh(H_Cost* a0)
    {
        return (double*)Member(a0, "eeh", (ulong)sizeof(double));
    }

    internal static double* eei(H_Cost* a0)
    {
        return (double*)Member(a0, "eei", (ulong)sizeof(double));
    }

    internal static void* eej(H_Cost* a0)
    {
        return (void*)Member(a0, "eej", 64);
    }

    internal static void* eek(H_Cost* a0)
    {
        return (void*)Member(a0, "eek", 64);
    }

    internal static void* eel(H_Cost* a0)
    {
        return (void*)Member(a0, "eel", 64);
    }

    internal static void* eem(H_Cost* a0)
    {
        return (void*)Member(a0, "eem", 64);
    }

    internal static void* een(H_Cost* a0)
    {
        return (void*)Member(a0, "een", 64);
    }

    internal static bool eeo(H_Cost* a0)
    {
        return Value<bool>(a0, "eeo");
    }

    internal static void* eez(H_CalculationTablePieceArticleDiscount* a0)
    {
        return (void*)Member(a0, "eez", 64);
    }

    internal static void* efa(H_CalculationTablePieceArticleDiscount* a0)
    {
        return (void*)Member(a0, "efa", 64);
    }

    internal static void* efb(H_CalculationTablePieceArticleDiscount* a0)
    {
        return (void*)Member(a0, "efb", 64);
    }

    internal static double* efc(H_CalculationTablePieceArticleDiscount* a0)
    {
        return (double*)Member(a0, "efc", (ulong)sizeof(double));
    }

    internal static H_Price* efd(H_CalculationTablePieceArticleDiscount* a0)
    {
        return (H_Price*)Member(a0, "efd", (ulong)sizeof(H_Price));
    }

    internal static int* efe(H_CalculationTablePieceArticleDiscount* a0)
    {
        return (int*)Member(a0, "efe", (ulong)sizeof(int));
    }

    internal static int* eff(H_CalculationTablePieceArticleDiscount* a0)
    {
        return (int*)Member(a0, "eff", (ulong)sizeof(int));
    }

    internal static void efi(void* a0, H_ArticleId* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static void* efj(CALCULATION_INFO* a0)
    {
        return (void*)Member(a0, "efj", 64);
    }

    internal static void* efk(CALCULATION_INFO* a0)
    {
        return (void*)Member(a0, "efk", 64);
    }

    internal static void* efl(CALCULATION_INFO* a0)
    {
        return (void*)Member(a0, "efl", 64);
    }

    internal static int* efm(CALCULATION_INFO* a0)
    {
        return (int*)Member(a0, "efm", (ulong)sizeof(int));
    }

    internal static int efn(void* a0)
    {
        return *(int*)a0;
    }

    internal static void* efo(H_CalculationCoefficient* a0)
    {
        return (void*)Member(a0, "efo", 64);
    }

    internal static void* efp(H_CalculationCoefficient* a0)
    {
        return (void*)Member(a0, "efp", 64);
    }

    internal static double* efq(H_CalculationCoefficient* a0)
    {
        return (double*)Member(a0, "efq", (ulong)sizeof(double));
    }

    internal static void* efr(H_CalculationCoefficient* a0)
    {
        return (void*)Member(a0, "efr", 64);
    }

    internal static void* efs(H_CalculationCoefficient* a0)
    {
        return (void*)Member(a0, "efs", 64);
    }

    internal static double* eft(H_CalculationCoefficient* a0)
    {
        return (double*)Member(a0, "eft", (ulong)sizeof(double));
    }

    internal static void* efu(H_CalculationCoefficient* a0)
    {
        return (void*)Member(a0, "efu", 64);
    }

    internal static char* efv(void* a0)
    {
        return Module1.StringChars(a0);
    }

    internal static void ejg(H_Point2D* a0, H_Point2D* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static H_Point3DDefinition* ejp(void* a0)
    {
        IntPtr held = NativeHeap.Get<IntPtr>(a0, "held");
        return held != IntPtr.Zero ? (H_Point3DDefinition*)held : (H_Point3DDefinition*)NativeHeap.Member(a0, "held", (ulong)sizeof(H_Point3DDefinition));
    }

    internal static H_Plane3DDefinition* ejq(void* a0)
    {
        IntPtr held = NativeHeap.Get<IntPtr>(a0, "held");
        return held != IntPtr.Zero ? (H_Plane3DDefinition*)held : (H_Plane3DDefinition*)NativeHeap.Member(a0, "held", (ulong)sizeof(H_Plane3DDefinition));
    }

    internal static H_Plane3DDefinition* end(H_Plane3DDefinition* a0)
    {
        return (H_Plane3DDefinition*)Module1.Clone(a0);
    }

    internal static void eng(void* a0, H_Point3DDefinition* a1)
    {
        NativeHeap.Set(a0, "held", (IntPtr)a1);
    }

    internal static void* enm(void* a0)
    {
        return (void*)Member(a0, "enm", 64);
    }

    internal static H_Choice8* enn(void* a0)
    {
        return (H_Choice8*)Member(a0, "enn", (ulong)sizeof(H_Choice8));
    }

    internal static void* eno(void* a0)
    {
        return (void*)Member(a0, "eno", 64);
    }

    internal static H_Point3DDefinition* eoj(H_Point3DDefinition* a0)
    {
        return (H_Point3DDefinition*)Module1.Clone(a0);
    }

    internal static ushort eot(void* a0)
    {
        return *(ushort*)a0;
    }

    internal static void eou(void* a0, ushort a1)
    {
        *(ushort*)a0 = a1;
    }

    internal static H_Line3DDefinition* eps(H_Line3DDefinition* a0)
    {
        return (H_Line3DDefinition*)Module1.Clone(a0);
    }

    internal static void epu(void* a0, H_Plane3DDefinition* a1)
    {
        NativeHeap.Set(a0, "held", (IntPtr)a1);
    }

    internal static int* eqz(void* a0)
    {
        return (int*)a0;
    }

    internal static int era(void* a0)
    {
        return *(int*)a0;
    }

    internal static void* esj(void* a0)
    {
        return (void*)Member(a0, "esj", 64);
    }

    internal static H_DblExpressionListSum* etq(void* a0)
    {
        return (H_DblExpressionListSum*)Member(a0, "etq", (ulong)sizeof(H_DblExpressionListSum));
    }

    internal static byte ety(void* a0)
    {
        return Value<byte>(a0, "ety");
    }

    internal static byte etz(void* a0)
    {
        return Value<byte>(a0, "etz");
    }

    internal static void eua(void* a0, H_EdgePartCode* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static void* euy(H_EdgeTypeSheetMetal* a0)
    {
        return (void*)Member(a0, "euy", 64);
    }

    internal static void* euz(H_EdgeTypeSheetMetal* a0)
    {
        return (void*)Member(a0, "euz", 64);
    }

    internal static H_DblExpression* eva(H_EdgeTypeSheetMetal* a0)
    {
        return (H_DblExpression*)Member(a0, "eva", (ulong)sizeof(H_DblExpression));
    }

    internal static void* evb(H_EdgeTypeSheetMetal* a0)
    {
        return (void*)Member(a0, "evb", 64);
    }

    internal static int* evc(H_EdgeTypeSheetMetal* a0)
    {
        return (int*)Member(a0, "evc", (ulong)sizeof(int));
    }

    internal static H_EdeTypeSheetMetalCornerList* evd(H_EdgeTypeSheetMetal* a0)
    {
        return (H_EdeTypeSheetMetalCornerList*)Member(a0, "evd", (ulong)sizeof(H_EdeTypeSheetMetalCornerList));
    }

    internal static H_CoTrList* eve(H_EdgeTypeSheetMetal* a0)
    {
        return (H_CoTrList*)Member(a0, "eve", (ulong)sizeof(H_CoTrList));
    }

    internal static H_CoTrList* evf(H_EdgeTypeSheetMetal* a0)
    {
        return (H_CoTrList*)Member(a0, "evf", (ulong)sizeof(H_CoTrList));
    }

    internal static H_Int32Expression* evh(H_EdgeTypePieceArticle* a0)
    {
        return (H_Int32Expression*)Member(a0, "evh", (ulong)sizeof(H_Int32Expression));
    }

    internal static H_ArticleExpression* evi(H_EdgeTypePieceArticle* a0)
    {
        return (H_ArticleExpression*)Member(a0, "evi", (ulong)sizeof(H_ArticleExpression));
    }

    internal static H_DblExpression* evj(H_EdgeTypePieceArticle* a0)
    {
        return (H_DblExpression*)Member(a0, "evj", (ulong)sizeof(H_DblExpression));
    }

    internal static void* evk(H_EdgeTypePieceArticle* a0)
    {
        return (void*)Member(a0, "evk", 64);
    }

    internal static void* evl(H_EdgeTypePieceArticle* a0)
    {
        return (void*)Member(a0, "evl", 64);
    }

    internal static void* evm(H_EdgeTypePieceArticle* a0)
    {
        return (void*)Member(a0, "evm", 64);
    }

    internal static void* evn(H_EdgeTypePieceArticle* a0)
    {
        return (void*)Member(a0, "evn", 64);
    }

    internal static int* evo(H_EdgeTypePieceArticle* a0)
    {
        return (int*)Member(a0, "evo", (ulong)sizeof(int));
    }

    internal static void* exe(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exe", 64);
    }

    internal static void* exf(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exf", 64);
    }

    internal static H_ArticleExpression* exg(H_EdgeTypeInsertPart* a0)
    {
        return (H_ArticleExpression*)Member(a0, "exg", (ulong)sizeof(H_ArticleExpression));
    }

    internal static H_DbTypeIdExpression* exh(H_EdgeTypeInsertPart* a0)
    {
        return (H_DbTypeIdExpression*)Member(a0, "exh", (ulong)sizeof(H_DbTypeIdExpression));
    }

    internal static void* exi(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exi", 64);
    }

    internal static void* exj(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exj", 64);
    }

    internal static void* exk(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exk", 64);
    }

    internal static void* exl(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exl", 64);
    }

    internal static void* exm(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exm", 64);
    }

    internal static void* exn(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exn", 64);
    }

    internal static void* exo(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exo", 64);
    }

    internal static void* exp(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exp", 64);
    }

    internal static double* exq(H_EdgeTypeInsertPart* a0)
    {
        return (double*)Member(a0, "exq", (ulong)sizeof(double));
    }

    internal static void* exr(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exr", 64);
    }

    internal static void* exs(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "exs", 64);
    }

    internal static void* ext(H_EdgeTypeInsertPart* a0)
    {
        return (void*)Member(a0, "ext", 64);
    }

    internal static byte* exu(H_EdgeTypeInsertPart* a0)
    {
        return (byte*)Member(a0, "exu", (ulong)sizeof(byte));
    }

    internal static int* exv(H_EdgeTypeInsertPart* a0)
    {
        return (int*)Member(a0, "exv", (ulong)sizeof(int));
    }

    internal static int* exw(H_EdgeTypeInsertPart* a0)
    {
        return (int*)Member(a0, "exw", (ulong)sizeof(int));
    }

    internal static H_CoTrList* exx(H_EdgeTypeInsertPart* a0)
    {
        return (H_CoTrList*)Member(a0, "exx", (ulong)sizeof(H_CoTrList));
    }

    internal static H_CoTrList* exy(H_EdgeTypeInsertPart* a0)
    {
        return (H_CoTrList*)Member(a0, "exy", (ulong)sizeof(H_CoTrList));
    }

    internal static H_FoldingExpressionList* exz(H_EdgeTypeInsertPart* a0)
    {
        return (H_FoldingExpressionList*)Member(a0, "exz", (ulong)sizeof(H_FoldingExpressionList));
    }

    internal static H_CrossSectionExpressionList* eya(H_EdgeTypeInsertPart* a0)
    {
        return (H_CrossSectionExpressionList*)Member(a0, "eya", (ulong)sizeof(H_CrossSectionExpressionList));
    }

    internal static H_EdgeTypeAlternativePartEnd* eyb(H_EdgeTypeInsertPart* a0)
    {
        return (H_EdgeTypeAlternativePartEnd*)Member(a0, "eyb", (ulong)sizeof(H_EdgeTypeAlternativePartEnd));
    }

    internal static H_Int32Expression* eyy(H_EdgeTypeCondition* a0)
    {
        return (H_Int32Expression*)Member(a0, "eyy", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* eyz(H_EdgeTypeCondition* a0)
    {
        return (void*)Member(a0, "eyz", 64);
    }

    internal static H_EdgeTypeCommandList* eza(H_EdgeTypeCondition* a0)
    {
        return (H_EdgeTypeCommandList*)Member(a0, "eza", (ulong)sizeof(H_EdgeTypeCommandList));
    }

    internal static byte* eze(void* a0)
    {
        return (byte*)Member(a0, "eze", (ulong)sizeof(byte));
    }

    internal static void* ezo(H_EdgeTypeGlass* a0)
    {
        return (void*)Member(a0, "ezo", 64);
    }

    internal static void* ezp(H_EdgeTypeGlass* a0)
    {
        return (void*)Member(a0, "ezp", 64);
    }

    internal static H_DblExpression* ezq(H_EdgeTypeGlass* a0)
    {
        return (H_DblExpression*)Member(a0, "ezq", (ulong)sizeof(H_DblExpression));
    }

    internal static H_DblExpression* ezr(H_EdgeTypeGlass* a0)
    {
        return (H_DblExpression*)Member(a0, "ezr", (ulong)sizeof(H_DblExpression));
    }

    internal static byte* ezs(void* a0)
    {
        return (byte*)Member(a0, "ezs", (ulong)sizeof(byte));
    }

    internal static byte* ezt(void* a0)
    {
        return (byte*)Member(a0, "ezt", (ulong)sizeof(byte));
    }

    internal static void* fad(H_EdgeTypeShiftPart* a0)
    {
        return (void*)Member(a0, "fad", 64);
    }

    internal static void* fae(H_EdgeTypeShiftPart* a0)
    {
        return (void*)Member(a0, "fae", 64);
    }

    internal static void* faf(H_EdgeTypeShiftPart* a0)
    {
        return (void*)Member(a0, "faf", 64);
    }

    internal static H_CoTrList* fag(H_EdgeTypeShiftPart* a0)
    {
        return (H_CoTrList*)Member(a0, "fag", (ulong)sizeof(H_CoTrList));
    }

    internal static H_CoTrList* fah(H_EdgeTypeShiftPart* a0)
    {
        return (H_CoTrList*)Member(a0, "fah", (ulong)sizeof(H_CoTrList));
    }

    internal static void* fbc(H_EdgeTypeError* a0)
    {
        return (void*)Member(a0, "fbc", 64);
    }

    internal static object fgh(H_GapDimension* a0)
    {
        return Value<object>(a0, "fgh");
    }

    internal static object fgi(H_GapDimension* a0)
    {
        return Value<object>(a0, "fgi");
    }

    internal static object fgj(H_GapDimension* a0)
    {
        return Value<object>(a0, "fgj");
    }

    internal static void fgz(H_GapDimension* a0, double a1, double a2, double a3)
    {
        NativeHeap.Set(a0, "fgz", a1);
    }

    internal static void fmh(void* a0, lrside_type a1)
    {
        NativeHeap.Set(a0, "fmh", a1);
    }

    internal static void* foh(H_NodeTypePlane3Expression* a0)
    {
        return a0;
    }

    internal static void* fsv(H_NodeTypeStraightLine3Expression* a0)
    {
        return a0;
    }

    internal static void* fwc(H_NodeTypePoint3Expression* a0)
    {
        return a0;
    }

    internal static H_NodeTypePlane3Expression** fwl(H_NodeTypeDefinitionPlane* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fwl", 64);
    }

    internal static void fwm(void* a0, byte a1, byte a2)
    {
        NativeHeap.Set(a0, "fwm", a1);
    }

    internal static H_NodeTypeTreatmentExpression* fxp(void* a0)
    {
        return (H_NodeTypeTreatmentExpression*)Member(a0, "fxp", (ulong)sizeof(H_NodeTypeTreatmentExpression));
    }

    internal static H_NodeTypeStraightLine3Expression** fxx(H_NodeTypeEndDimension21mExpression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fxx", 64);
    }

    internal static H_NodeTypeStraightLine3Expression** fxy(H_NodeTypeEndDimension22mExpression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fxy", 64);
    }

    internal static H_NodeTypeStraightLine3Expression** fxz(H_NodeTypeEndDimension22mExpression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fxz", 64);
    }

    internal static void* fya(H_NodeTypeEndDimension22mExpression* a0)
    {
        return (void*)Member(a0, "fya", 64);
    }

    internal static void* fyb(H_NodeTypeEndDimensionStdExpression* a0)
    {
        return (void*)Member(a0, "fyb", 64);
    }

    internal static void* fyc(H_NodeTypeEndDimensionStdExpression* a0)
    {
        return (void*)Member(a0, "fyc", 64);
    }

    internal static void* fyd(H_NodeTypeEndDimensionStdExpression* a0)
    {
        return (void*)Member(a0, "fyd", 64);
    }

    internal static H_DblExpression* fyf(void* a0)
    {
        return (H_DblExpression*)Member(a0, "fyf", (ulong)sizeof(H_DblExpression));
    }

    internal static H_DblExpression* fyg(void* a0)
    {
        return (H_DblExpression*)Member(a0, "fyg", (ulong)sizeof(H_DblExpression));
    }

    internal static H_DblExpression* fyh(void* a0)
    {
        return (H_DblExpression*)Member(a0, "fyh", (ulong)sizeof(H_DblExpression));
    }

    internal static H_Int32Expression* fyi(H_NodeTypePlane30Expression* a0)
    {
        return (H_Int32Expression*)Member(a0, "fyi", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* fyj(H_NodeTypePlane30Expression* a0)
    {
        return (void*)Member(a0, "fyj", 64);
    }

    internal static H_Int32Expression* fyk(H_NodeTypePlane31Expression* a0)
    {
        return (H_Int32Expression*)Member(a0, "fyk", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* fyl(H_NodeTypePlane31Expression* a0)
    {
        return (void*)Member(a0, "fyl", 64);
    }

    internal static void* fym(H_NodeTypePlane31Expression* a0)
    {
        return (void*)Member(a0, "fym", 64);
    }

    internal static H_DblExpression* fyn(H_NodeTypePlane31Expression* a0)
    {
        return (H_DblExpression*)Member(a0, "fyn", (ulong)sizeof(H_DblExpression));
    }

    internal static void* fyo(H_NodeTypePlane31Expression* a0)
    {
        return (void*)Member(a0, "fyo", 64);
    }

    internal static H_NodeTypePlane3Expression** fyp(H_NodeTypePlane32Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fyp", 64);
    }

    internal static H_NodeTypePlane3Expression** fyq(H_NodeTypePlane32Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fyq", 64);
    }

    internal static H_NodeTypePlane3Expression* fyr(H_NodeTypePlane32Expression* a0)
    {
        return (H_NodeTypePlane3Expression*)Member(a0, "fyr", (ulong)sizeof(H_NodeTypePlane3Expression));
    }

    internal static H_NodeTypePlane3Expression* fys(H_NodeTypePlane32Expression* a0)
    {
        return (H_NodeTypePlane3Expression*)Member(a0, "fys", (ulong)sizeof(H_NodeTypePlane3Expression));
    }

    internal static H_DblExpression* fyt(H_NodeTypePlane32Expression* a0)
    {
        return (H_DblExpression*)Member(a0, "fyt", (ulong)sizeof(H_DblExpression));
    }

    internal static H_NodeTypePlane3Expression* fyu(H_NodeTypePlane32Expression* a0)
    {
        return (H_NodeTypePlane3Expression*)Member(a0, "fyu", (ulong)sizeof(H_NodeTypePlane3Expression));
    }

    internal static H_NodeTypeStraightLine3Expression** fyv(H_NodeTypePlane33Expression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fyv", 64);
    }

    internal static H_NodeTypeStraightLine3Expression** fyw(H_NodeTypePlane33Expression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fyw", 64);
    }

    internal static void* fyx(H_NodeTypePlane34Expression* a0)
    {
        return (void*)Member(a0, "fyx", 64);
    }

    internal static H_DblExpression* fyy(H_NodeTypePlane34Expression* a0)
    {
        return (H_DblExpression*)Member(a0, "fyy", (ulong)sizeof(H_DblExpression));
    }

    internal static H_NodeTypeStraightLine3Expression** fyz(H_NodeTypePlane35Expression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fyz", 64);
    }

    internal static H_NodeTypePoint3Expression** fza(H_NodeTypePlane35Expression* a0)
    {
        return (H_NodeTypePoint3Expression**)Member(a0, "fza", 64);
    }

    internal static H_NodeTypePlane3Expression** fzb(H_NodeTypePoint31Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzb", 64);
    }

    internal static H_NodeTypeStraightLine3Expression** fzc(H_NodeTypePoint31Expression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fzc", 64);
    }

    internal static H_NodeTypeStraightLine3Expression** fzd(H_NodeTypePoint32Expression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fzd", 64);
    }

    internal static H_NodeTypeStraightLine3Expression** fze(H_NodeTypePoint32Expression* a0)
    {
        return (H_NodeTypeStraightLine3Expression**)Member(a0, "fze", 64);
    }

    internal static H_NodeTypePoint3Expression** fzf(H_NodeTypePoint33Expression* a0)
    {
        return (H_NodeTypePoint3Expression**)Member(a0, "fzf", 64);
    }

    internal static H_Int32Expression* fzg(H_NoddTypeStraightLine31Expression* a0)
    {
        return (H_Int32Expression*)Member(a0, "fzg", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* fzh(H_NoddTypeStraightLine31Expression* a0)
    {
        return (void*)Member(a0, "fzh", 64);
    }

    internal static void* fzi(H_NoddTypeStraightLine31Expression* a0)
    {
        return (void*)Member(a0, "fzi", 64);
    }

    internal static H_NodeTypePlane3Expression** fzj(H_NoddTypeStraightLine32Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzj", 64);
    }

    internal static H_NodeTypePlane3Expression** fzk(H_NoddTypeStraightLine32Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzk", 64);
    }

    internal static H_NodeTypePlane3Expression** fzl(H_NodeTypeTreatment1Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzl", 64);
    }

    internal static H_NodeTypePlane3Expression** fzm(H_NodeTypeTreatment1Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzm", 64);
    }

    internal static H_NodeTypePlane3Expression** fzn(H_NodeTypeTreatment1Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzn", 64);
    }

    internal static H_NodeTypePlane3Expression** fzo(H_NodeTypeTreatment1Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzo", 64);
    }

    internal static H_NodeTypePlane3Expression** fzu(H_NodeTypeTreatmentSplitExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "fzu", 64);
    }

    internal static int fzv(H_NodeTypeTreatmentImportExpression* a0)
    {
        return Value<int>(a0, "fzv");
    }

    internal static void fzw(H_NodeTypeTreatmentImportExpression* a0, int a1)
    {
        NativeHeap.Set(a0, "fzw", a1);
    }

    internal static H_ArticleExpression* fzx(H_NodeTypeLengthArticle* a0)
    {
        return (H_ArticleExpression*)Member(a0, "fzx", (ulong)sizeof(H_ArticleExpression));
    }

    internal static H_DbTypeIdExpression* fzy(H_NodeTypeLengthArticle* a0)
    {
        return (H_DbTypeIdExpression*)Member(a0, "fzy", (ulong)sizeof(H_DbTypeIdExpression));
    }

    internal static H_DblExpression* fzz(H_NodeTypeLengthArticle* a0)
    {
        return (H_DblExpression*)Member(a0, "fzz", (ulong)sizeof(H_DblExpression));
    }

    internal static void* gaa(H_NodeTypeLengthArticle* a0)
    {
        return (void*)Member(a0, "gaa", 64);
    }

    internal static H_DblExpression* gab(H_NodeTypeLengthArticle* a0)
    {
        return (H_DblExpression*)Member(a0, "gab", (ulong)sizeof(H_DblExpression));
    }

    internal static H_ArticleEndExpression* gac(H_NodeTypeLengthArticle* a0)
    {
        return (H_ArticleEndExpression*)Member(a0, "gac", (ulong)sizeof(H_ArticleEndExpression));
    }

    internal static H_ArticleEndExpression* gad(H_NodeTypeLengthArticle* a0)
    {
        return (H_ArticleEndExpression*)Member(a0, "gad", (ulong)sizeof(H_ArticleEndExpression));
    }

    internal static void* gae(H_NodeTypeLengthArticle* a0)
    {
        return (void*)Member(a0, "gae", 64);
    }

    internal static void gao(void* a0, void* a1)
    {
        Copy(a0, a1);
    }

    internal static void* gaq(H_NodeTypeDefinitionChoice8* a0)
    {
        return (void*)Member(a0, "gaq", 64);
    }

    internal static H_VariableChoice8Expression* gar(H_NodeTypeDefinitionChoice8* a0)
    {
        return (H_VariableChoice8Expression*)Member(a0, "gar", (ulong)sizeof(H_VariableChoice8Expression));
    }

    internal static void gas(H_NodeTypeEndDimension21mExpression* a0, void* a1)
    {
        *(void**)fxx(a0) = a1;
    }

    internal static void* gaz(H_NodeTypeDefinitionPoint* a0)
    {
        return (void*)Member(a0, "gaz", 64);
    }

    internal static H_NodeTypePoint3Expression** gbb(H_NodeTypeDefinitionPoint* a0)
    {
        return (H_NodeTypePoint3Expression**)Member(a0, "gbb", 64);
    }

    internal static void* gbd(H_NodeTypePlane37Expression* a0)
    {
        return (void*)Member(a0, "gbd", 64);
    }

    internal static H_DblExpression* gbe(H_NodeTypePlane37Expression* a0)
    {
        return (H_DblExpression*)Member(a0, "gbe", (ulong)sizeof(H_DblExpression));
    }

    internal static void* gbx(H_NodeTypePoint35Expression* a0)
    {
        return (void*)Member(a0, "gbx", 64);
    }

    internal static void* gby(H_PartEndExpression* a0)
    {
        return a0;
    }

    internal static void* gbz(H_NodeTypeDefinitionRealNumbersList* a0)
    {
        return (void*)Member(a0, "gbz", 64);
    }

    internal static void* gca(H_NodeTypeDefinitionRealNumbersList* a0)
    {
        return (void*)Member(a0, "gca", 64);
    }

    internal static void* gcb(H_NodeTypeDefinitionRealNumbersList* a0)
    {
        return (void*)Member(a0, "gcb", 64);
    }

    internal static void gcc(H_NodeTypePoint33Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gcc", (IntPtr)a1);
    }

    internal static H_Int32Expression* gcd(H_NodeTypePoint33Expression* a0)
    {
        return (H_Int32Expression*)Member(a0, "gcd", (ulong)sizeof(H_Int32Expression));
    }

    internal static H_DblExpression* gce(H_NodeTypePoint33Expression* a0)
    {
        return (H_DblExpression*)Member(a0, "gce", (ulong)sizeof(H_DblExpression));
    }

    internal static void gcf(H_NoddTypeStraightLine32Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gcf", (IntPtr)a1);
    }

    internal static void gcg(H_NoddTypeStraightLine32Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gcg", (IntPtr)a1);
    }

    internal static H_Int32Expression* gci(H_NodeTypeFunction* a0)
    {
        return (H_Int32Expression*)Member(a0, "gci", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* gcj(H_NodeTypeFunction* a0)
    {
        return (void*)Member(a0, "gcj", 64);
    }

    internal static void* gck(H_NodeTypeFunction* a0)
    {
        return (void*)Member(a0, "gck", 64);
    }

    internal static H_NodeTypeCommandList* gcl(H_NodeTypeFunction* a0)
    {
        return (H_NodeTypeCommandList*)Member(a0, "gcl", (ulong)sizeof(H_NodeTypeCommandList));
    }

    internal static void gcm(H_NodeTypeTreatment1Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gcm", (IntPtr)a1);
    }

    internal static void gcn(H_NodeTypeTreatment1Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gcn", (IntPtr)a1);
    }

    internal static void gco(H_NodeTypeTreatment1Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gco", (IntPtr)a1);
    }

    internal static void gcp(H_NodeTypeTreatment1Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gcp", (IntPtr)a1);
    }

    internal static H_DbTypeIdExpression* gda(H_NodeTypeMacroCommand* a0)
    {
        return (H_DbTypeIdExpression*)Member(a0, "gda", (ulong)sizeof(H_DbTypeIdExpression));
    }

    internal static void* gdb(H_NodeTypeMacroCommand* a0)
    {
        return (void*)Member(a0, "gdb", 64);
    }

    internal static void* gdd(H_NodeTypeError* a0)
    {
        return (void*)Member(a0, "gdd", 64);
    }

    internal static void* gde(H_NodeTypeCase* a0)
    {
        return (void*)Member(a0, "gde", 64);
    }

    internal static H_NodeCaseList* gdf(H_NodeTypeCase* a0)
    {
        return (H_NodeCaseList*)Member(a0, "gdf", (ulong)sizeof(H_NodeCaseList));
    }

    internal static H_Int32Expression* gdg(H_NodeTypeAppendTreatment* a0)
    {
        return (H_Int32Expression*)Member(a0, "gdg", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* gdh(H_NodeTypeAppendTreatment* a0)
    {
        return (void*)Member(a0, "gdh", 64);
    }

    internal static void* gdi(H_NodeTypeAppendTreatment* a0)
    {
        return (void*)Member(a0, "gdi", 64);
    }

    internal static void* gdj(H_NodeTypeAppendTreatment* a0)
    {
        return (void*)Member(a0, "gdj", 64);
    }

    internal static void* gdk(H_NodeTypeAppendTreatment* a0)
    {
        return (void*)Member(a0, "gdk", 64);
    }

    internal static void gdl(H_NodeTypeEndDimension22mExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gdl", (IntPtr)a1);
    }

    internal static void gdm(H_NodeTypeEndDimension22mExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gdm", (IntPtr)a1);
    }

    internal static H_ArticleExpression* gds(H_NodeTypePieceArticle* a0)
    {
        return (H_ArticleExpression*)Member(a0, "gds", (ulong)sizeof(H_ArticleExpression));
    }

    internal static H_DblExpression* gdt(H_NodeTypePieceArticle* a0)
    {
        return (H_DblExpression*)Member(a0, "gdt", (ulong)sizeof(H_DblExpression));
    }

    internal static void* gdu(H_NodeTypePieceArticle* a0)
    {
        return (void*)Member(a0, "gdu", 64);
    }

    internal static void* gdv(H_NodeTypePieceArticle* a0)
    {
        return (void*)Member(a0, "gdv", 64);
    }

    internal static H_DbTypeIdExpression* gdw(H_NodeTypePieceArticle* a0)
    {
        return (H_DbTypeIdExpression*)Member(a0, "gdw", (ulong)sizeof(H_DbTypeIdExpression));
    }

    internal static void gek(H_NodeTypePlane33Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gek", (IntPtr)a1);
    }

    internal static void gel(H_NodeTypePlane33Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gel", (IntPtr)a1);
    }

    internal static void gen(H_NodeTypePlane32Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gen", (IntPtr)a1);
    }

    internal static void geo(H_NodeTypePlane32Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "geo", (IntPtr)a1);
    }

    internal static void* gep(H_NodeTypeDefinitionArticle* a0)
    {
        return (void*)Member(a0, "gep", 64);
    }

    internal static H_VariableArticleExpression* geq(H_NodeTypeDefinitionArticle* a0)
    {
        return (H_VariableArticleExpression*)Member(a0, "geq", (ulong)sizeof(H_VariableArticleExpression));
    }

    internal static H_VariableDbTypIdExpression* ger(H_NodeTypeDefinitionDatabaseTypeId* a0)
    {
        return (H_VariableDbTypIdExpression*)Member(a0, "ger", (ulong)sizeof(H_VariableDbTypIdExpression));
    }

    internal static void* ges(H_NodeTypeDefinitionDatabaseTypeId* a0)
    {
        return (void*)Member(a0, "ges", 64);
    }

    internal static void geu(H_NodeTypePlane35Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "geu", (IntPtr)a1);
    }

    internal static void gev(H_NodeTypePlane35Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gev", (IntPtr)a1);
    }

    internal static void* gew(H_NodeTypeTreatmentExpression* a0)
    {
        return (void*)Member(a0, "gew", 64);
    }

    internal static void* gex(H_NodeTypeDefinitionPlane* a0)
    {
        return (void*)Member(a0, "gex", 64);
    }

    internal static void gfa(H_NodeTypeTreatmentSplitExpression* a0, void* a1)
    {
        *(void**)fzu(a0) = a1;
    }

    internal static void* gfg(H_NodeTypeDefinitionArticleVariable2* a0)
    {
        return (void*)Member(a0, "gfg", 64);
    }

    internal static void* gfh(H_NodeTypeDefinitionArticleVariable2* a0)
    {
        return (void*)Member(a0, "gfh", 64);
    }

    internal static H_ArticleExpression* gfi(H_NodeTypeDefinitionArticleVariable2* a0)
    {
        return (H_ArticleExpression*)Member(a0, "gfi", (ulong)sizeof(H_ArticleExpression));
    }

    internal static byte* gfj(H_NodeTypeDefinitionArticleVariable2* a0)
    {
        return (byte*)Member(a0, "gfj", (ulong)sizeof(byte));
    }

    internal static H_Value* gfk(H_NodeTypeDefinitionArticleVariable2* a0)
    {
        return (H_Value*)Member(a0, "gfk", (ulong)sizeof(H_Value));
    }

    internal static void gfs(H_NodeTypePoint31Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gfs", (IntPtr)a1);
    }

    internal static void gft(H_NodeTypePoint31Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gft", (IntPtr)a1);
    }

    internal static void ggg(H_NodeTypePoint32Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "ggg", (IntPtr)a1);
    }

    internal static void ggh(H_NodeTypePoint32Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "ggh", (IntPtr)a1);
    }

    internal static H_NodeTypePlane3Expression** ggo(H_NotchLevelExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ggo", 64);
    }

    internal static H_NodeTypePlane3Expression** ggp(H_NotchLevelExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ggp", 64);
    }

    internal static void ggq(H_NotchLevelExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "ggq", (IntPtr)a1);
    }

    internal static void ggr(H_NotchLevelExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "ggr", (IntPtr)a1);
    }

    internal static H_NodeTypePlane3Expression** ghn(H_PartEnd1Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghn", 64);
    }

    internal static H_NodeTypePlane3Expression** gho(H_PartEnd2Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gho", 64);
    }

    internal static H_NodeTypePlane3Expression** ghp(H_PartEnd2Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghp", 64);
    }

    internal static H_NodeTypePlane3Expression** ghq(H_PartEnd2Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghq", 64);
    }

    internal static H_NodeTypeEndDimensionExpression** ghr(H_PartEnd2Expression* a0)
    {
        return (H_NodeTypeEndDimensionExpression**)Member(a0, "ghr", 64);
    }

    internal static H_DblExpression* ghs(H_PartEnd2Expression* a0)
    {
        return (H_DblExpression*)Member(a0, "ghs", (ulong)sizeof(H_DblExpression));
    }

    internal static H_NodeTypePlane3Expression** ght(H_PartEnd3Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ght", 64);
    }

    internal static H_NodeTypePlane3Expression** ghu(H_PartEnd3Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghu", 64);
    }

    internal static H_NodeTypePlane3Expression** ghv(H_PartEnd3Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghv", 64);
    }

    internal static H_NodeTypePlane3Expression** ghw(H_PartEnd3Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghw", 64);
    }

    internal static H_NodeTypeEndDimensionExpression** ghx(H_PartEnd3Expression* a0)
    {
        return (H_NodeTypeEndDimensionExpression**)Member(a0, "ghx", 64);
    }

    internal static H_NodeTypePlane3Expression** ghy(H_PartEnd3aExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghy", 64);
    }

    internal static H_NodeTypePlane3Expression** ghz(H_PartEnd3aExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "ghz", 64);
    }

    internal static H_NodeTypePlane3Expression** gia(H_PartEnd3aExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gia", 64);
    }

    internal static H_NodeTypePlane3Expression** gib(H_PartEnd3aExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gib", 64);
    }

    internal static H_NodeTypePlane3Expression** gic(H_PartEnd3aExpression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gic", 64);
    }

    internal static H_NodeTypeEndDimensionExpression** gid(H_PartEnd3aExpression* a0)
    {
        return (H_NodeTypeEndDimensionExpression**)Member(a0, "gid", 64);
    }

    internal static H_NodeTypePlane3Expression** gie(H_PartEnd4Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gie", 64);
    }

    internal static H_NodeTypePlane3Expression** gif(H_PartEnd4Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gif", 64);
    }

    internal static H_NodeTypePlane3Expression** gig(H_PartEnd4Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gig", 64);
    }

    internal static H_NodeTypePlane3Expression** gih(H_PartEnd4Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gih", 64);
    }

    internal static H_NodeTypePlane3Expression** gii(H_PartEnd4Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gii", 64);
    }

    internal static H_NodeTypePlane3Expression** gij(H_PartEnd4Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gij", 64);
    }

    internal static H_NodeTypeEndDimensionExpression** gik(H_PartEnd4Expression* a0)
    {
        return (H_NodeTypeEndDimensionExpression**)Member(a0, "gik", 64);
    }

    internal static H_NotchLevelExpressionList* gil(H_PartEnd5Expression* a0)
    {
        return (H_NotchLevelExpressionList*)Member(a0, "gil", (ulong)sizeof(H_NotchLevelExpressionList));
    }

    internal static H_NodeTypePlane3Expression** gim(H_PartEnd5Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gim", 64);
    }

    internal static H_NodeTypeEndDimensionExpression** gin(H_PartEnd5Expression* a0)
    {
        return (H_NodeTypeEndDimensionExpression**)Member(a0, "gin", 64);
    }

    internal static H_Choice8Expression* gio(H_PartEnd6Expression* a0)
    {
        return (H_Choice8Expression*)Member(a0, "gio", (ulong)sizeof(H_Choice8Expression));
    }

    internal static H_DbTypeIdExpression* gip(H_PartEnd6Expression* a0)
    {
        return (H_DbTypeIdExpression*)Member(a0, "gip", (ulong)sizeof(H_DbTypeIdExpression));
    }

    internal static H_Int32Expression* giq(H_PartEnd6Expression* a0)
    {
        return (H_Int32Expression*)Member(a0, "giq", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* gir(H_PartEnd6Expression* a0)
    {
        return (void*)Member(a0, "gir", 64);
    }

    internal static void* gis(H_PartEnd6Expression* a0)
    {
        return (void*)Member(a0, "gis", 64);
    }

    internal static H_NodeTypePlane3Expression** git(H_PartEnd6Expression* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "git", 64);
    }

    internal static H_PartEndExpression** giu(H_PartEnd6Expression* a0)
    {
        return (H_PartEndExpression**)Member(a0, "giu", 64);
    }

    internal static void giv(H_PartEnd1Expression* a0, void* a1)
    {
        *(void**)ghn(a0) = a1;
    }

    internal static void giw(H_PartEnd2Expression* a0, void* a1)
    {
        Copy(a0, a1);
    }

    internal static void gix(H_PartEnd2Expression* a0, void* a1)
    {
        Copy(a0, a1);
    }

    internal static void giy(H_PartEnd2Expression* a0, void* a1)
    {
        Copy(a0, a1);
    }

    internal static void giz(H_PartEnd2Expression* a0, void* a1)
    {
        Copy(a0, a1);
    }

    internal static void gja(H_PartEnd3aExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gja", (IntPtr)a1);
    }

    internal static void gjb(H_PartEnd3aExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjb", (IntPtr)a1);
    }

    internal static void gjc(H_PartEnd3aExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjc", (IntPtr)a1);
    }

    internal static void gjd(H_PartEnd3aExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjd", (IntPtr)a1);
    }

    internal static void gje(H_PartEnd3aExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gje", (IntPtr)a1);
    }

    internal static void gjf(H_PartEnd3aExpression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjf", (IntPtr)a1);
    }

    internal static void gjg(H_PartEnd5Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjg", (IntPtr)a1);
    }

    internal static void gjh(H_PartEnd5Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjh", (IntPtr)a1);
    }

    internal static void* gjk(H_NodeTypeEndDimensionExpression* a0)
    {
        return a0;
    }

    internal static void gjl(H_PartEnd3Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjl", (IntPtr)a1);
    }

    internal static void gjm(H_PartEnd3Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjm", (IntPtr)a1);
    }

    internal static void gjn(H_PartEnd3Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjn", (IntPtr)a1);
    }

    internal static void gjo(H_PartEnd3Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjo", (IntPtr)a1);
    }

    internal static void gjp(H_PartEnd3Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjp", (IntPtr)a1);
    }

    internal static void gjq(H_PartEnd6Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjq", (IntPtr)a1);
    }

    internal static void gjr(H_PartEnd6Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjr", (IntPtr)a1);
    }

    internal static void gjs(H_PartEnd4Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjs", (IntPtr)a1);
    }

    internal static void gjt(H_PartEnd4Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjt", (IntPtr)a1);
    }

    internal static void gju(H_PartEnd4Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gju", (IntPtr)a1);
    }

    internal static void gjv(H_PartEnd4Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjv", (IntPtr)a1);
    }

    internal static void gjw(H_PartEnd4Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjw", (IntPtr)a1);
    }

    internal static void gjx(H_PartEnd4Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjx", (IntPtr)a1);
    }

    internal static void gjy(H_PartEnd4Expression* a0, void* a1)
    {
        NativeHeap.Set(a0, "gjy", (IntPtr)a1);
    }

    internal static void* glr(H_Plane3DDefinitionPoint2Direction* a0)
    {
        return (void*)Member(a0, "glr", 64);
    }

    internal static void* gls(H_Plane3DDefinitionPoint2Direction* a0)
    {
        return (void*)Member(a0, "gls", 64);
    }

    internal static void* glt(H_Plane3DDefinitionPoint2Direction* a0)
    {
        return (void*)Member(a0, "glt", 64);
    }

    internal static void* glu(H_Plane3DDefinitionPointNormal* a0)
    {
        return (void*)Member(a0, "glu", 64);
    }

    internal static void* glv(H_Plane3DDefinitionPointNormal* a0)
    {
        return (void*)Member(a0, "glv", 64);
    }

    internal static H_Line3DDefinition** glw(H_Plane3DDefinitionLinePoint* a0)
    {
        return (H_Line3DDefinition**)Member(a0, "glw", 64);
    }

    internal static void* glx(H_Plane3DDefinitionLinePoint* a0)
    {
        return (void*)Member(a0, "glx", 64);
    }

    internal static void* gly(H_Plane3DDefinitionDistance* a0)
    {
        return (void*)Member(a0, "gly", 64);
    }

    internal static H_DblExpression* glz(H_Plane3DDefinitionDistance* a0)
    {
        return (H_DblExpression*)Member(a0, "glz", (ulong)sizeof(H_DblExpression));
    }

    internal static H_ModifyIdExpression* gma(H_Plane3DDefinitionEdge* a0)
    {
        return (H_ModifyIdExpression*)Member(a0, "gma", (ulong)sizeof(H_ModifyIdExpression));
    }

    internal static void* gmb(H_Plane3DDefinitionEdge* a0)
    {
        return (void*)Member(a0, "gmb", 64);
    }

    internal static H_NodeTypePlane3Expression** gmc(H_Plane3DDefinitionNode* a0)
    {
        return (H_NodeTypePlane3Expression**)Member(a0, "gmc", 64);
    }

    internal static H_NodeIdExpression* gmd(H_Plane3DDefinitionNode* a0)
    {
        return (H_NodeIdExpression*)Member(a0, "gmd", (ulong)sizeof(H_NodeIdExpression));
    }

    internal static H_Plane3DExpression* gmg(H_Plane3DDefinitionExpression* a0)
    {
        return (H_Plane3DExpression*)Member(a0, "gmg", (ulong)sizeof(H_Plane3DExpression));
    }

    internal static void gmj(H_Plane3DDefinitionLinePoint* a0, H_Line3DDefinition* a1)
    {
        *(void**)glw(a0) = a1;
    }

    internal static void gmr(H_Plane3DDefinitionNode* a0, void* a1)
    {
        NativeHeap.Set(a0, "gmr", (IntPtr)a1);
    }

    internal static int gtz(H_ProfileGroupProperties* a0)
    {
        return Value<int>(a0, "gtz");
    }

    internal static void gua(H_ProfileGroupProperties* a0, int a1)
    {
        NativeHeap.Set(a0, "gua", a1);
    }

    internal static int gub(H_ProfileGroupProperties* a0)
    {
        return Value<int>(a0, "gub");
    }

    internal static void guc(H_ProfileGroupProperties* a0, int a1)
    {
        NativeHeap.Set(a0, "guc", a1);
    }

    internal static H_ProfileGroupStock* gud(H_ProfileGroupProperties* a0)
    {
        return (H_ProfileGroupStock*)Member(a0, "gud", (ulong)sizeof(H_ProfileGroupStock));
    }

    internal static void* guz(H_ProfileGroupProperties* a0)
    {
        return (void*)Member(a0, "guz", 64);
    }

    internal static void* gva(H_ProfileGroupProperties* a0)
    {
        return (void*)Member(a0, "gva", 64);
    }

    internal static void* hap(H_ProfileGroupStock* a0)
    {
        return (void*)Member(a0, "hap", 64);
    }

    internal static void* haq(H_ProfileGroupStock* a0)
    {
        return (void*)Member(a0, "haq", 64);
    }

    internal static void* har(H_ProfileGroupStock* a0)
    {
        return (void*)Member(a0, "har", 64);
    }

    internal static void* has(H_ProfileGroupStock* a0)
    {
        return (void*)Member(a0, "has", 64);
    }

    internal static int hcr(H_GapArticleExpression* a0)
    {
        return Value<int>(a0, "hcr");
    }

    internal static void hcs(H_GapArticleExpression* a0, int a1)
    {
        NativeHeap.Set(a0, "hcs", a1);
    }

    internal static int hct(H_GapVsExpression* a0)
    {
        return Value<int>(a0, "hct");
    }

    internal static void hcu(H_GapVsExpression* a0, int a1)
    {
        NativeHeap.Set(a0, "hcu", a1);
    }

    internal static H_GapArticleExpression* hcv(H_GapVsExpression* a0)
    {
        return (H_GapArticleExpression*)Member(a0, "hcv", (ulong)sizeof(H_GapArticleExpression));
    }

    internal static H_GapArticleExpression* hcw(H_GapVsExpression* a0)
    {
        return (H_GapArticleExpression*)Member(a0, "hcw", (ulong)sizeof(H_GapArticleExpression));
    }

    internal static H_Int32Expression* hcy(H_Gap2Expression* a0)
    {
        return (H_Int32Expression*)Member(a0, "hcy", (ulong)sizeof(H_Int32Expression));
    }

    internal static H_DblExpression* hcz(H_Gap2Expression* a0)
    {
        return (H_DblExpression*)Member(a0, "hcz", (ulong)sizeof(H_DblExpression));
    }

    internal static H_GapVsExpressionList* hda(H_Gap2Expression* a0)
    {
        return (H_GapVsExpressionList*)Member(a0, "hda", (ulong)sizeof(H_GapVsExpressionList));
    }

    internal static H_Gap2Expression* hdb(void* a0)
    {
        return (H_Gap2Expression*)Member(a0, "hdb", (ulong)sizeof(H_Gap2Expression));
    }

    internal static H_Gap2Expression* hdc(void* a0)
    {
        return (H_Gap2Expression*)Member(a0, "hdc", (ulong)sizeof(H_Gap2Expression));
    }

    internal static H_DblExpression* hdd(void* a0)
    {
        return (H_DblExpression*)Member(a0, "hdd", (ulong)sizeof(H_DblExpression));
    }

    internal static void* hde(H_VariableEdgeGapExpression* a0)
    {
        return (void*)Member(a0, "hde", 64);
    }

    internal static void* hdf(H_VariableEdgeGapExpression* a0)
    {
        return (void*)Member(a0, "hdf", 64);
    }

    internal static H_ArticleExpression* hdg(H_GapArticleExpression* a0)
    {
        return (H_ArticleExpression*)Member(a0, "hdg", (ulong)sizeof(H_ArticleExpression));
    }

    internal static H_DblExpression* hdh(H_GapArticleExpression* a0)
    {
        return (H_DblExpression*)Member(a0, "hdh", (ulong)sizeof(H_DblExpression));
    }

    internal static void lanrorix(H_NodeTypePlane32Expression* a0, void* a1)
    {
        Copy(a0, a1);
    }
}
