// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the accessors of the
// permanent-data records that the mappers call through HMerge.PermanentExtension.
using System;
using HN_Mappers;

namespace HMerge
{
internal static unsafe class PermanentExtension
{
    internal static byte* CodeFromNodeCode1(void* a0)
    {
        return (byte*)Module1.Member(a0, "CodeFromNodeCode1", (ulong)sizeof(byte));
    }

    internal static byte* CodeFromNodeCode2(void* a0)
    {
        return (byte*)Module1.Member(a0, "CodeFromNodeCode2", (ulong)sizeof(byte));
    }

    internal static byte* CodeToNodeCode1(void* a0)
    {
        return (byte*)Module1.Member(a0, "CodeToNodeCode1", (ulong)sizeof(byte));
    }

    internal static byte* CodeToNodeCode2(void* a0)
    {
        return (byte*)Module1.Member(a0, "CodeToNodeCode2", (ulong)sizeof(byte));
    }

    internal static int FunctionName(H_EdgeTypeFunction* a0)
    {
        return Module1.Value<int>(a0, "FunctionName");
    }

    internal static int IsPersistent(void* a0)
    {
        return *(byte*)a0;
    }

    internal static void IsPersistent(void* a0, byte a1)
    {
        *(byte*)a0 = a1;
    }

    internal static void Text(void* a0, H_Dtext* a1)
    {
        Module1.Copy(a0, a1);
    }

    internal static int VariableName(H_InfillToEdgeVariable* a0)
    {
        return Module1.Value<int>(a0, "VariableName");
    }

    internal static int abstractedText(H_EdgeTypeLengthArticle* a0)
    {
        return Module1.Value<int>(a0, "abstractedText");
    }

    internal static void* applicability(H_EdgeTypeLengthArticle* a0)
    {
        return (void*)Module1.Member(a0, "applicability", 64);
    }

    internal static H_ArticleExpression* article(H_EdgeTypeLengthArticle* a0)
    {
        return (H_ArticleExpression*)Module1.Member(a0, "article", (ulong)sizeof(H_ArticleExpression));
    }

    internal static H_EdgeCaseList* cases(H_EdgeTypeCase* a0)
    {
        return (H_EdgeCaseList*)Module1.Member(a0, "cases", (ulong)sizeof(H_EdgeCaseList));
    }

    internal static H_InfillCaseList* cases(H_InfillTypeCase* a0)
    {
        return (H_InfillCaseList*)Module1.Member(a0, "cases", (ulong)sizeof(H_InfillCaseList));
    }

    internal static H_EdgeTypeCommandList* commands(H_EdgeCase* a0)
    {
        return (H_EdgeTypeCommandList*)Module1.Member(a0, "commands", (ulong)sizeof(H_EdgeTypeCommandList));
    }

    internal static H_InfillTypeCommandList* commands(H_InfillCase* a0)
    {
        return (H_InfillTypeCommandList*)Module1.Member(a0, "commands", (ulong)sizeof(H_InfillTypeCommandList));
    }

    internal static H_InfillTypeCommandList* commands(H_InfillTypeCondition* a0)
    {
        return (H_InfillTypeCommandList*)Module1.Member(a0, "commands", (ulong)sizeof(H_InfillTypeCommandList));
    }

    internal static H_EdgeTypeCommandList* commands_list(H_EdgeTypeFunction* a0)
    {
        return (H_EdgeTypeCommandList*)Module1.Member(a0, "commands_list", (ulong)sizeof(H_EdgeTypeCommandList));
    }

    internal static int comment(void* a0)
    {
        return Module1.Value<int>(a0, "comment");
    }

    internal static H_Int32Expression* condition(void* a0)
    {
        return (H_Int32Expression*)Module1.Member(a0, "condition", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* corner(H_EdeTypeSheetMetalCorner* a0)
    {
        return (void*)Module1.Member(a0, "corner", 64);
    }

    internal static H_CornerDimension* corner_dim(H_EdeTypeSheetMetalCorner* a0)
    {
        return (H_CornerDimension*)Module1.Member(a0, "corner_dim", (ulong)sizeof(H_CornerDimension));
    }

    internal static H_Int32Expression* expression(H_InfillTypeCondition* a0)
    {
        return (H_Int32Expression*)Module1.Member(a0, "expression", (ulong)sizeof(H_Int32Expression));
    }

    internal static void* ispersistent(void* a0)
    {
        return (void*)Module1.Member(a0, "ispersistent", 64);
    }

    internal static int* isurrounding(H_EdgeTypeLengthArticle* a0)
    {
        return (int*)Module1.Member(a0, "isurrounding", (ulong)sizeof(int));
    }

    internal static H_ArticleEndExpression* leftrface(H_EdgeTypeLengthArticle* a0)
    {
        return (H_ArticleEndExpression*)Module1.Member(a0, "leftrface", (ulong)sizeof(H_ArticleEndExpression));
    }

    internal static H_DblExpression* length(H_EdgeTypeLengthArticle* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "length", (ulong)sizeof(H_DblExpression));
    }

    internal static int m_bWithCuttingPlanes(H_EdgeTypeAlternativePartEnd* a0)
    {
        return Module1.Value<int>(a0, "m_bWithCuttingPlanes");
    }

    internal static void m_bWithCuttingPlanes(H_EdgeTypeAlternativePartEnd* a0, int a1)
    {
        NativeHeap.Set(a0, "m_bWithCuttingPlanes", a1);
    }

    internal static int m_bWithNotching(H_EdgeTypeAlternativePartEnd* a0)
    {
        return Module1.Value<int>(a0, "m_bWithNotching");
    }

    internal static void m_bWithNotching(H_EdgeTypeAlternativePartEnd* a0, int a1)
    {
        NativeHeap.Set(a0, "m_bWithNotching", a1);
    }

    internal static int m_bWithTreatment(H_EdgeTypeAlternativePartEnd* a0)
    {
        return Module1.Value<int>(a0, "m_bWithTreatment");
    }

    internal static void m_bWithTreatment(H_EdgeTypeAlternativePartEnd* a0, int a1)
    {
        NativeHeap.Set(a0, "m_bWithTreatment", a1);
    }

    internal static H_VariableArticleExpression* name(H_InfillTypeDefinitionArticle* a0)
    {
        return (H_VariableArticleExpression*)Module1.Member(a0, "name", (ulong)sizeof(H_VariableArticleExpression));
    }

    internal static H_DbTypeIdExpression* nummer(H_EdgeTypeMacroCommand* a0)
    {
        return (H_DbTypeIdExpression*)Module1.Member(a0, "nummer", (ulong)sizeof(H_DbTypeIdExpression));
    }

    internal static H_DblExpression* offset(H_EdgeTypeAlternativePartEnd* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "offset", (ulong)sizeof(H_DblExpression));
    }

    internal static byte* oppPartCode1(void* a0)
    {
        return (byte*)Module1.Member(a0, "oppPartCode1", (ulong)sizeof(byte));
    }

    internal static byte* oppPartCode2(void* a0)
    {
        return (byte*)Module1.Member(a0, "oppPartCode2", (ulong)sizeof(byte));
    }

    internal static void* oppositepartcodes(H_EdgeTypeAlternativePartEnd* a0)
    {
        return (void*)Module1.Member(a0, "oppositepartcodes", 64);
    }

    internal static byte* partCode1(void* a0)
    {
        return (byte*)Module1.Member(a0, "partCode1", (ulong)sizeof(byte));
    }

    internal static byte* partCode2(void* a0)
    {
        return (byte*)Module1.Member(a0, "partCode2", (ulong)sizeof(byte));
    }

    internal static void* partcodes(void* a0)
    {
        return (void*)Module1.Member(a0, "partcodes", 64);
    }

    internal static H_DblExpression* period(H_EdgeTypeLengthArticle* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "period", (ulong)sizeof(H_DblExpression));
    }

    internal static ushort refpkt(void* a0)
    {
        return Module1.Value<ushort>(a0, "refpkt");
    }

    internal static void refpkt(void* a0, ushort a1)
    {
        NativeHeap.Set(a0, "refpkt", a1);
    }

    internal static H_ArticleEndExpression* rightrface(H_EdgeTypeLengthArticle* a0)
    {
        return (H_ArticleEndExpression*)Module1.Member(a0, "rightrface", (ulong)sizeof(H_ArticleEndExpression));
    }

    internal static int roundoff(H_EdgeTypeLengthArticle* a0)
    {
        return Module1.Value<int>(a0, "roundoff");
    }

    internal static int side(H_InfillToEdgeVariable* a0)
    {
        return Module1.Value<int>(a0, "side");
    }

    internal static void* sizeequations(H_EdgeTypeAlternativePartEnd* a0)
    {
        return (void*)Module1.Member(a0, "sizeequations", 64);
    }

    internal static int subtype(H_InfillToEdgeVariable* a0)
    {
        return Module1.Value<int>(a0, "subtype");
    }

    internal static int surfacefinish(void* a0)
    {
        return Module1.Value<int>(a0, "surfacefinish");
    }

    internal static void* text(H_InfillTypeText* a0)
    {
        return (void*)Module1.Member(a0, "text", 64);
    }

    internal static H_VariableBoolDefinition* varbool(H_InfillTypeDefinitionBool* a0)
    {
        return (H_VariableBoolDefinition*)Module1.Member(a0, "varbool", (ulong)sizeof(H_VariableBoolDefinition));
    }

    internal static H_VariableDbTypIdExpression* varexpr(H_EdgeTypeRegressionLine* a0)
    {
        return (H_VariableDbTypIdExpression*)Module1.Member(a0, "varexpr", (ulong)sizeof(H_VariableDbTypIdExpression));
    }

    internal static H_Variable* variable(H_InfillToEdgeVariable* a0)
    {
        return (H_Variable*)Module1.Member(a0, "variable", (ulong)sizeof(H_Variable));
    }

    internal static H_VariableChoice8Expression* yesno(H_InfillTypeDefinitionChoice8* a0)
    {
        return (H_VariableChoice8Expression*)Module1.Member(a0, "yesno", (ulong)sizeof(H_VariableChoice8Expression));
    }
}
}
