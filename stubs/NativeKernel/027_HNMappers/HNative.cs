// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the exported accessors of
// the kernel's records that the mappers call through HNative.
using System;
using HN_Mappers;

public static unsafe class HNative
{
    public static H_Point3DDefinition* CreatePoint3dDefinition(H_Point3DDefinition* a0)
    {
        return (H_Point3DDefinition*)Module1.Clone(a0);
    }

    public static void H_Bool_assign(void* a0, H_Bool* a1)
    {
        Module1.Copy(a0, a1);
    }

    public static int H_Bool_get(void* a0)
    {
        return *(int*)a0;
    }

    public static H_ModifyIdExpression* H_ChangeEdgeType_get_e2(H_ChangeEdgeType* a0)
    {
        return (H_ModifyIdExpression*)Module1.Member(a0, "H_ChangeEdgeType_get_e2", (ulong)sizeof(H_ModifyIdExpression));
    }

    public static void* H_ChangeEdgeType_get_e3(H_ChangeEdgeType* a0)
    {
        return (void*)Module1.Member(a0, "H_ChangeEdgeType_get_e3", 64);
    }

    public static void* H_ChangeEdgeType_get_e4(H_ChangeEdgeType* a0)
    {
        return (void*)Module1.Member(a0, "H_ChangeEdgeType_get_e4", 64);
    }

    public static H_ModifyIdExpression* H_ChangeInfillType_get_e2(H_ChangeInfillType* a0)
    {
        return (H_ModifyIdExpression*)Module1.Member(a0, "H_ChangeInfillType_get_e2", (ulong)sizeof(H_ModifyIdExpression));
    }

    public static void* H_ChangeInfillType_get_e3(H_ChangeInfillType* a0)
    {
        return (void*)Module1.Member(a0, "H_ChangeInfillType_get_e3", 64);
    }

    public static void* H_ChangeInfillType_get_e4(H_ChangeInfillType* a0)
    {
        return (void*)Module1.Member(a0, "H_ChangeInfillType_get_e4", 64);
    }

    public static H_DblExpression* H_ChangeInfillType_get_e5(H_ChangeInfillType* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "H_ChangeInfillType_get_e5", (ulong)sizeof(H_DblExpression));
    }

    public static H_ModifyIdExpression* H_ChangeNodeType_get_e2(H_ChangeNodeType* a0)
    {
        return (H_ModifyIdExpression*)Module1.Member(a0, "H_ChangeNodeType_get_e2", (ulong)sizeof(H_ModifyIdExpression));
    }

    public static void* H_ChangeNodeType_get_e3(H_ChangeNodeType* a0)
    {
        return (void*)Module1.Member(a0, "H_ChangeNodeType_get_e3", 64);
    }

    public static sbyte* H_ChangeNodeType_get_e4(H_ChangeNodeType* a0)
    {
        return (sbyte*)Module1.Member(a0, "H_ChangeNodeType_get_e4", (ulong)sizeof(sbyte));
    }

    public static byte* H_Choice_get_value(void* a0)
    {
        return (byte*)a0;
    }

    public static H_VariableDoubleArrayDefinition* H_ConstructionDefinitionDoubleArray_get_doubleArray(H_ConstructionDefinitionDoubleArray* a0)
    {
        return (H_VariableDoubleArrayDefinition*)Module1.Member(a0, "H_ConstructionDefinitionDoubleArray_get_doubleArray", (ulong)sizeof(H_VariableDoubleArrayDefinition));
    }

    public static H_DefinitionType* H_ConstructionDefinitionType_get_e0(H_ConstructionDefinitionType* a0)
    {
        return (H_DefinitionType*)Module1.Member(a0, "H_ConstructionDefinitionType_get_e0", (ulong)sizeof(H_DefinitionType));
    }

    public static void* H_ConstructionError_get_error(H_ConstructionError* a0)
    {
        return (void*)Module1.Member(a0, "H_ConstructionError_get_error", 64);
    }

    public static void* H_ConstructionLoop_get_e2(H_ConstructionLoop* a0)
    {
        return (void*)Module1.Member(a0, "H_ConstructionLoop_get_e2", 64);
    }

    public static void* H_ConstructionLoop_get_e4(H_ConstructionLoop* a0)
    {
        return (void*)Module1.Member(a0, "H_ConstructionLoop_get_e4", 64);
    }

    public static H_Int32Expression* H_ConstructionLoop_get_e6(H_ConstructionLoop* a0)
    {
        return (H_Int32Expression*)Module1.Member(a0, "H_ConstructionLoop_get_e6", (ulong)sizeof(H_Int32Expression));
    }

    public static H_Int32Expression* H_ConstructionLoop_get_e7(H_ConstructionLoop* a0)
    {
        return (H_Int32Expression*)Module1.Member(a0, "H_ConstructionLoop_get_e7", (ulong)sizeof(H_Int32Expression));
    }

    public static H_Int32Expression* H_ConstructionLoop_get_e8(H_ConstructionLoop* a0)
    {
        return (H_Int32Expression*)Module1.Member(a0, "H_ConstructionLoop_get_e8", (ulong)sizeof(H_Int32Expression));
    }

    public static H_ConstructionCommandList* H_ConstructionLoop_get_e9(H_ConstructionLoop* a0)
    {
        return (H_ConstructionCommandList*)Module1.Member(a0, "H_ConstructionLoop_get_e9", (ulong)sizeof(H_ConstructionCommandList));
    }

    public static void* H_ConstructionWhile_get_e2(H_ConstructionWhile* a0)
    {
        return (void*)Module1.Member(a0, "H_ConstructionWhile_get_e2", 64);
    }

    public static H_Int32Expression* H_ConstructionWhile_get_e3(H_ConstructionWhile* a0)
    {
        return (H_Int32Expression*)Module1.Member(a0, "H_ConstructionWhile_get_e3", (ulong)sizeof(H_Int32Expression));
    }

    public static H_ConstructionCommandList* H_ConstructionWhile_get_e4(H_ConstructionWhile* a0)
    {
        return (H_ConstructionCommandList*)Module1.Member(a0, "H_ConstructionWhile_get_e4", (ulong)sizeof(H_ConstructionCommandList));
    }

    public static H_Csys3DDefinition* H_Csys3DDefinition_get_e0(H_Csys3DDefinition* a0)
    {
        return (H_Csys3DDefinition*)Module1.Clone(a0);
    }

    public static H_VariableExpressionList* H_EdgeTypeVariable_get_list(void* a0)
    {
        return (H_VariableExpressionList*)Module1.Member(a0, "H_EdgeTypeVariable_get_list", (ulong)sizeof(H_VariableExpressionList));
    }

    public static void* H_Error_get_message(void* a0)
    {
        return (void*)Module1.Member(a0, "H_Error_get_message", 64);
    }

    public static void* H_Error_get_showImmediately(void* a0)
    {
        return (void*)Module1.Member(a0, "H_Error_get_showImmediately", 64);
    }

    public static H_Choice8* H_Error_get_type(void* a0)
    {
        return (H_Choice8*)Module1.Member(a0, "H_Error_get_type", (ulong)sizeof(H_Choice8));
    }

    public static H_VariableExpressionList* H_InfillTypeVariable_get_list(void* a0)
    {
        return (H_VariableExpressionList*)Module1.Member(a0, "H_InfillTypeVariable_get_list", (ulong)sizeof(H_VariableExpressionList));
    }

    public static H_DblExpression* H_InsertCylinder_get_Angle(H_InsertCylinder* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "H_InsertCylinder_get_Angle", (ulong)sizeof(H_DblExpression));
    }

    public static H_DblExpression* H_InsertCylinder_get_Height(H_InsertCylinder* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "H_InsertCylinder_get_Height", (ulong)sizeof(H_DblExpression));
    }

    public static void* H_InsertCylinder_get_Point0(H_InsertCylinder* a0)
    {
        return (void*)Module1.Member(a0, "H_InsertCylinder_get_Point0", 64);
    }

    public static H_DblExpression* H_InsertCylinder_get_Radius(H_InsertCylinder* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "H_InsertCylinder_get_Radius", (ulong)sizeof(H_DblExpression));
    }

    public static void* H_InsertCylinder_get_StartDirection(H_InsertCylinder* a0)
    {
        return (void*)Module1.Member(a0, "H_InsertCylinder_get_StartDirection", 64);
    }

    public static void* H_InsertCylinder_get_ZDirection(H_InsertCylinder* a0)
    {
        return (void*)Module1.Member(a0, "H_InsertCylinder_get_ZDirection", 64);
    }

    public static H_ModifyIdExpression* H_InsertInfill_get_InfillNumber(H_InsertInfill* a0)
    {
        return (H_ModifyIdExpression*)Module1.Member(a0, "H_InsertInfill_get_InfillNumber", (ulong)sizeof(H_ModifyIdExpression));
    }

    public static H_NodeIdExpression* H_InsertInfill_get_NodeNumber1(H_InsertInfill* a0)
    {
        return (H_NodeIdExpression*)Module1.Member(a0, "H_InsertInfill_get_NodeNumber1", (ulong)sizeof(H_NodeIdExpression));
    }

    public static H_NodeIdExpression* H_InsertInfill_get_NodeNumber2(H_InsertInfill* a0)
    {
        return (H_NodeIdExpression*)Module1.Member(a0, "H_InsertInfill_get_NodeNumber2", (ulong)sizeof(H_NodeIdExpression));
    }

    public static H_DblExpression* H_InsertInfill_get_Offset(H_InsertInfill* a0)
    {
        return (H_DblExpression*)Module1.Member(a0, "H_InsertInfill_get_Offset", (ulong)sizeof(H_DblExpression));
    }

    public static void* H_InsertInfill_get_Reference(H_InsertInfill* a0)
    {
        return (void*)Module1.Member(a0, "H_InsertInfill_get_Reference", 64);
    }

    public static sbyte* H_Int8_get_value(void* a0)
    {
        return (sbyte*)a0;
    }

    public static void* H_NewNode2_get_Division(H_NewNode2* a0)
    {
        return (void*)Module1.Member(a0, "H_NewNode2_get_Division", 64);
    }

    public static H_ModifyIdExpression* H_NewNode2_get_EdgeNumber(H_NewNode2* a0)
    {
        return (H_ModifyIdExpression*)Module1.Member(a0, "H_NewNode2_get_EdgeNumber", (ulong)sizeof(H_ModifyIdExpression));
    }

    public static H_ModifyIdExpression* H_NewNode2_get_EdgeNumberNew(H_NewNode2* a0)
    {
        return (H_ModifyIdExpression*)Module1.Member(a0, "H_NewNode2_get_EdgeNumberNew", (ulong)sizeof(H_ModifyIdExpression));
    }

    public static H_NodeIdExpression* H_NewNode2_get_NodeNumberNew(H_NewNode2* a0)
    {
        return (H_NodeIdExpression*)Module1.Member(a0, "H_NewNode2_get_NodeNumberNew", (ulong)sizeof(H_NodeIdExpression));
    }

    public static void* H_NewNode2_get_e0Code(H_NewNode2* a0)
    {
        return (void*)Module1.Member(a0, "H_NewNode2_get_e0Code", 64);
    }

    public static void* H_NewNode2_get_e1Code(H_NewNode2* a0)
    {
        return (void*)Module1.Member(a0, "H_NewNode2_get_e1Code", 64);
    }

    public static H_EndNodeTypeVariable* H_NewNode_get_NodeTypeVariable(H_NewNode2* a0)
    {
        return (H_EndNodeTypeVariable*)Module1.Member(a0, "H_NewNode_get_NodeTypeVariable", (ulong)sizeof(H_EndNodeTypeVariable));
    }

    public static H_VariableExpressionList* H_NodeTypeVariable_get_list(void* a0)
    {
        return (H_VariableExpressionList*)Module1.Member(a0, "H_NodeTypeVariable_get_list", (ulong)sizeof(H_VariableExpressionList));
    }

    public static void H_Plane3DDefinitionHolder_set(void* a0, H_Plane3DDefinition* a1)
    {
        NativeHeap.Set(a0, "held", (IntPtr)a1);
    }

    public static H_Plane3DDefinition* H_Plane3DDefinition_copy(H_Plane3DDefinition* a0)
    {
        return (H_Plane3DDefinition*)Module1.Clone(a0);
    }

    public static H_Point3DDefinition* H_Point3DDefinitionHolder_get(void* a0)
    {
        IntPtr held = NativeHeap.Get<IntPtr>(a0, "held");
        return held != IntPtr.Zero ? (H_Point3DDefinition*)held : (H_Point3DDefinition*)NativeHeap.Member(a0, "held", (ulong)sizeof(H_Point3DDefinition));
    }

    public static void H_Point3DDefinitionHolder_set(void* a0, H_Point3DDefinition* a1)
    {
        NativeHeap.Set(a0, "held", (IntPtr)a1);
    }

    public static H_Point3DDefinition* H_Point3DDefinition_copy(H_Point3DDefinition* a0)
    {
        return (H_Point3DDefinition*)Module1.Clone(a0);
    }

    public static H_ModifyIdExpressionList* H_RemoveEdges_get_e2(H_RemoveEdges* a0)
    {
        return (H_ModifyIdExpressionList*)Module1.Member(a0, "H_RemoveEdges_get_e2", (ulong)sizeof(H_ModifyIdExpressionList));
    }

    internal static void H_String_assign(void* a0, H_String* a1)
    {
        Module1.StringAssign(a0, a1);
    }

    public static char* H_String_get_chars(void* a0)
    {
        return Module1.StringChars(a0);
    }

    public static byte* H_UInt8_get_value(void* a0)
    {
        return (byte*)a0;
    }

    public static void H_UInt8_set(void* a0, byte a1)
    {
        *(byte*)a0 = a1;
    }

    public static H_Csys3DDefinition* H_VariableCsys3DDefinition_get_e0(H_VariableCsys3DDefinition* a0)
    {
        IntPtr held = NativeHeap.Get<IntPtr>(a0, "held");
        return held != IntPtr.Zero ? (H_Csys3DDefinition*)held : (H_Csys3DDefinition*)NativeHeap.Member(a0, "held", (ulong)sizeof(H_Csys3DDefinition));
    }

    public static void H_VariableCsys3DDefinition_set_e0(H_VariableCsys3DDefinition* a0, H_Csys3DDefinition* a1)
    {
        NativeHeap.Set(a0, "held", (IntPtr)a1);
    }

    public static H_Plane3DDefinition* H_VariablePlane3DDefinition_get_e0(H_VariablePlane3DDefinition* a0)
    {
        return (H_Plane3DDefinition*)Module1.Member(a0, "H_VariablePlane3DDefinition_get_e0", (ulong)sizeof(H_Plane3DDefinition));
    }

    public static void* H_VariablePlane3DDefinition_get_e0Holder(H_VariablePlane3DDefinition* a0)
    {
        return (void*)Module1.Member(a0, "H_VariablePlane3DDefinition_get_e0Holder", 64);
    }

    public static H_Point3DDefinition* H_VariablePoint3DDefinition_get_e0(H_VariablePoint3DDefinition* a0)
    {
        return (H_Point3DDefinition*)Module1.Member(a0, "H_VariablePoint3DDefinition_get_e0", (ulong)sizeof(H_Point3DDefinition));
    }

    public static void* H_VariablePoint3DDefinition_get_e0Holder(H_VariablePoint3DDefinition* a0)
    {
        return (void*)Module1.Member(a0, "H_VariablePoint3DDefinition_get_e0Holder", 64);
    }
}
