// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the native records that the
// 027 mappers point to. Opaque where the mappers only pass them on; the fields, members and sizes that the code
// touches or states are given. Members that hand out a part of a record keep it per record (NativeHeap).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace HN_Mappers
{
    [NativeCppClass]
    public unsafe struct CALCULATION_INFO { }

    [NativeCppClass]
    public unsafe struct Const
    {
        internal static int NoError()
        {
            return default;
        }
    }

    [NativeCppClass]
    public unsafe struct HG_Expr
    {
        internal H_DbId* DefaultLayerId()
        {
            fixed (HG_Expr* self = &this)
            {
                return (H_DbId*)Module1.Member(self, "DefaultLayerId", (ulong)sizeof(H_DbId));
            }
        }

        internal H_DbId* IdLayer()
        {
            fixed (HG_Expr* self = &this)
            {
                return (H_DbId*)Module1.Member(self, "IdLayer", (ulong)sizeof(H_DbId));
            }
        }

        internal H_String* LayerName()
        {
            fixed (HG_Expr* self = &this)
            {
                return (H_String*)Module1.Member(self, "LayerName", (ulong)sizeof(H_String));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct HM_EdgeType { }

    [NativeCppClass]
    public unsafe struct HM_EndNodeType { }

    [NativeCppClass]
    public unsafe struct HM_FrameList
    {
        internal H_FrameList* Frames()
        {
            fixed (HM_FrameList* self = &this)
            {
                return (H_FrameList*)Module1.Member(self, "Frames", (ulong)sizeof(H_FrameList));
            }
        }

        internal H_DbId* Id()
        {
            fixed (HM_FrameList* self = &this)
            {
                return (H_DbId*)Module1.Member(self, "Id", (ulong)sizeof(H_DbId));
            }
        }

        internal H_String* Name()
        {
            fixed (HM_FrameList* self = &this)
            {
                return (H_String*)Module1.Member(self, "Name", (ulong)sizeof(H_String));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct HM_Gap2Method { }

    [NativeCppClass]
    public unsafe struct HM_LanguageText { }

    [NativeCppClass]
    public unsafe struct HM_ModelType
    {
        internal HM_ModelTypeConfig* Config()
        {
            fixed (HM_ModelType* self = &this)
            {
                return (HM_ModelTypeConfig*)Module1.Member(self, "Config", (ulong)sizeof(HM_ModelTypeConfig));
            }
        }

        internal void* Description()
        {
            fixed (HM_ModelType* self = &this)
            {
                return (void*)Module1.Member(self, "Description", 64);
            }
        }

        internal H_DbId* Id()
        {
            fixed (HM_ModelType* self = &this)
            {
                return (H_DbId*)Module1.Member(self, "Id", (ulong)sizeof(H_DbId));
            }
        }

        internal void* Name()
        {
            fixed (HM_ModelType* self = &this)
            {
                return (void*)Module1.Member(self, "Name", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct HM_ModelTypeConfig
    {
        internal sbyte* Lang()
        {
            fixed (HM_ModelTypeConfig* self = &this)
            {
                return (sbyte*)Module1.Member(self, "Lang", (ulong)sizeof(sbyte));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct HM_NodeType { }

    [NativeCppClass]
    public unsafe struct HP_Blob { }

    [NativeCppClass]
    public unsafe struct HP_DblExpression
    {
        internal H_DblExpression Data;
    }

    [NativeCppClass]
    public unsafe struct HP_DynamicSelection { }

    [NativeCppClass]
    public unsafe struct HP_FormLanguageText { }

    [NativeCppClass]
    public unsafe struct HP_Id
    {
        internal ushort m_ID;
    }

    [NativeCppClass]
    public unsafe struct HP_InsertFixed
    {
        internal static void CoTrUpdate(HP_InsertFixed* a0)
        {
        }

        internal static int* GetAutomatism_Planes(HP_InsertFixed* a0)
        {
            return (int*)Module1.Member(a0, "GetAutomatism_Planes", (ulong)sizeof(int));
        }

        internal static int* GetAutomatism_ReferencePoints(HP_InsertFixed* a0)
        {
            return (int*)Module1.Member(a0, "GetAutomatism_ReferencePoints", (ulong)sizeof(int));
        }

        internal static int* GetAutomatism_Variables(HP_InsertFixed* a0)
        {
            return (int*)Module1.Member(a0, "GetAutomatism_Variables", (ulong)sizeof(int));
        }

        internal static byte GetCode(HP_InsertFixed* a0)
        {
            return Module1.Value<byte>(a0, "Code");
        }

        internal static int GetIsMirrored(HP_InsertFixed* a0)
        {
            return Module1.Value<int>(a0, "IsMirrored");
        }

        internal static char* GetName(HP_InsertFixed* a0)
        {
            return (char*)Module1.Member(a0, "GetName", (ulong)sizeof(char));
        }

        internal static double* GetRotation(HP_InsertFixed* a0)
        {
            return (double*)Module1.Member(a0, "GetRotation", (ulong)sizeof(double));
        }

        internal static double* GetXInsertionPoint(HP_InsertFixed* a0)
        {
            return (double*)Module1.Member(a0, "GetXInsertionPoint", (ulong)sizeof(double));
        }

        internal static double* GetYInsertionPoint(HP_InsertFixed* a0)
        {
            return (double*)Module1.Member(a0, "GetYInsertionPoint", (ulong)sizeof(double));
        }

        internal int Code;

        internal H_CoTrList* CoordinateTransformPlaneAllocationListPtr;

        internal H_CoTrList* CoordinateTransformReferencePointAllocationListPtr;

        internal H_CoTrList* CoordinateTransformVariableAllocationListPtr;

        internal int GetAutoPlanesRef;

        internal int GetAutoVariablesRef;

        internal int GetInsertYRef;

        internal int IsMirrored;

        internal int Rotation;

        internal int XInsertionPoint;

        internal int YInsertionPoint;
    }

    [NativeCppClass]
    public unsafe struct HP_InsertTurn { }

    [NativeCppClass]
    public unsafe struct HP_LanguageText { }

    [NativeCppClass]
    public unsafe struct HP_Layer { }

    [NativeCppClass]
    public unsafe struct HP_LengthArticle { }

    [NativeCppClass]
    public unsafe struct HP_LengthArticlePart
    {
        internal H_Plane2List* Planes
        {
            get
            {
                fixed (HP_LengthArticlePart* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Planes");
                    return held != IntPtr.Zero ? (H_Plane2List*)held : (H_Plane2List*)Module1.Member(self, "Planes", (ulong)sizeof(H_Plane2List));
                }
            }
            set
            {
                fixed (HP_LengthArticlePart* self = &this)
                {
                    NativeHeap.Set(self, "Planes", (IntPtr)value);
                }
            }
        }

        internal H_ReferencePoint2List* ReferencePoints
        {
            get
            {
                fixed (HP_LengthArticlePart* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "ReferencePoints");
                    return held != IntPtr.Zero ? (H_ReferencePoint2List*)held : (H_ReferencePoint2List*)Module1.Member(self, "ReferencePoints", (ulong)sizeof(H_ReferencePoint2List));
                }
            }
            set
            {
                fixed (HP_LengthArticlePart* self = &this)
                {
                    NativeHeap.Set(self, "ReferencePoints", (IntPtr)value);
                }
            }
        }

        internal H_ModVariableList* Variables
        {
            get
            {
                fixed (HP_LengthArticlePart* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Variables");
                    return held != IntPtr.Zero ? (H_ModVariableList*)held : (H_ModVariableList*)Module1.Member(self, "Variables", (ulong)sizeof(H_ModVariableList));
                }
            }
            set
            {
                fixed (HP_LengthArticlePart* self = &this)
                {
                    NativeHeap.Set(self, "Variables", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct HP_Point3DDefinition
    {
        internal H_Point3DDefinition Data;
    }

    [NativeCppClass]
    public unsafe struct HP_SolarFactorConfig
    {
        internal ushort Flags;
    }

    [NativeCppClass]
    public unsafe struct H_ArticleEndExpression
    {
        internal H_DblExpression* Delta()
        {
            fixed (H_ArticleEndExpression* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "Delta", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* Phi()
        {
            fixed (H_ArticleEndExpression* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "Phi", (ulong)sizeof(H_DblExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ArticleExpression
    {
        internal H_CountryMap* CountryMap()
        {
            fixed (H_ArticleExpression* self = &this)
            {
                return (H_CountryMap*)Module1.Member(self, "CountryMap", (ulong)sizeof(H_CountryMap));
            }
        }

        internal H_String* SelectFilter()
        {
            fixed (H_ArticleExpression* self = &this)
            {
                return (H_String*)Module1.Member(self, "SelectFilter", (ulong)sizeof(H_String));
            }
        }

        internal int Type()
        {
            fixed (H_ArticleExpression* self = &this)
            {
                return Module1.Value<int>(self, "Type");
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ArticleId { }

    [NativeCppClass]
    public unsafe struct H_Bool
    {
        internal void Assign(H_Bool* a0)
        {
            fixed (H_Bool* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_CalculationCoefficient { }

    [NativeCppClass]
    public unsafe struct H_CalculationItem
    {
        internal H_CostType* CalcVar()
        {
            fixed (H_CalculationItem* self = &this)
            {
                return (H_CostType*)Module1.Member(self, "CalcVar", (ulong)sizeof(H_CostType));
            }
        }

        internal H_String* Comment()
        {
            fixed (H_CalculationItem* self = &this)
            {
                return (H_String*)Module1.Member(self, "Comment", (ulong)sizeof(H_String));
            }
        }

        internal int* Digit()
        {
            fixed (H_CalculationItem* self = &this)
            {
                return (int*)Module1.Member(self, "Digit", (ulong)sizeof(int));
            }
        }

        internal H_DbId* Price()
        {
            fixed (H_CalculationItem* self = &this)
            {
                return (H_DbId*)Module1.Member(self, "Price", (ulong)sizeof(H_DbId));
            }
        }

        internal H_DblExpression* Value()
        {
            fixed (H_CalculationItem* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "Value", (ulong)sizeof(H_DblExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_CalculationTablePieceArticleDiscount { }

    [NativeCppClass]
    public unsafe struct H_ChangeEdgeType { }

    [NativeCppClass]
    public unsafe struct H_ChangeInfillType { }

    [NativeCppClass]
    public unsafe struct H_ChangeNodeType { }

    [NativeCppClass]
    public unsafe struct H_Choice8 { }

    [NativeCppClass]
    public unsafe struct H_Choice8Expression
    {
        internal H_Choice8* Choice()
        {
            fixed (H_Choice8Expression* self = &this)
            {
                return (H_Choice8*)Module1.Member(self, "Choice", (ulong)sizeof(H_Choice8));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ClampingDirection { }

    [NativeCppClass]
    public unsafe struct H_CoTr { }

    [NativeCppClass]
    public unsafe struct H_CoTrList { }

    [NativeCppClass]
    public unsafe struct H_ConstrCase
    {
        internal H_ConstructionCommandList* Commands()
        {
            fixed (H_ConstrCase* self = &this)
            {
                return (H_ConstructionCommandList*)Module1.Member(self, "Commands", (ulong)sizeof(H_ConstructionCommandList));
            }
        }

        internal H_String* Commentary()
        {
            fixed (H_ConstrCase* self = &this)
            {
                return (H_String*)Module1.Member(self, "Commentary", (ulong)sizeof(H_String));
            }
        }

        internal H_Int32Expression* Condition()
        {
            fixed (H_ConstrCase* self = &this)
            {
                return (H_Int32Expression*)Module1.Member(self, "Condition", (ulong)sizeof(H_Int32Expression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstrCaseList { }

    [NativeCppClass]
    public unsafe struct H_ConstructionArticle
    {
        internal H_CostType* CalcVar()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_CostType*)Module1.Member(self, "CalcVar", (ulong)sizeof(H_CostType));
            }
        }

        internal H_String* Description()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_String*)Module1.Member(self, "Description", (ulong)sizeof(H_String));
            }
        }

        internal double* Discount()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (double*)Module1.Member(self, "Discount", (ulong)sizeof(double));
            }
        }

        internal double* Margin()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (double*)Module1.Member(self, "Margin", (ulong)sizeof(double));
            }
        }

        internal H_Price* Price()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_Price*)Module1.Member(self, "Price", (ulong)sizeof(H_Price));
            }
        }

        internal H_String* PriceFormula()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_String*)Module1.Member(self, "PriceFormula", (ulong)sizeof(H_String));
            }
        }

        internal H_GridTable* PriceTable()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_GridTable*)Module1.Member(self, "PriceTable", (ulong)sizeof(H_GridTable));
            }
        }

        internal H_DbId* Supplier()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_DbId*)Module1.Member(self, "Supplier", (ulong)sizeof(H_DbId));
            }
        }

        internal H_Bool* UseDimensions()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_Bool*)Module1.Member(self, "UseDimensions", (ulong)sizeof(H_Bool));
            }
        }

        internal H_Bool* UsePriceFormula()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_Bool*)Module1.Member(self, "UsePriceFormula", (ulong)sizeof(H_Bool));
            }
        }

        internal H_Bool* UsePriceTable()
        {
            fixed (H_ConstructionArticle* self = &this)
            {
                return (H_Bool*)Module1.Member(self, "UsePriceTable", (ulong)sizeof(H_Bool));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionCase
    {
        internal H_String* Commentary()
        {
            fixed (H_ConstructionCase* self = &this)
            {
                return (H_String*)Module1.Member(self, "Commentary", (ulong)sizeof(H_String));
            }
        }

        internal H_ConstrCaseList* ConstrCases()
        {
            fixed (H_ConstructionCase* self = &this)
            {
                return (H_ConstrCaseList*)Module1.Member(self, "ConstrCases", (ulong)sizeof(H_ConstrCaseList));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionCommand
    {
        internal void* OpenedInFastEdit()
        {
            fixed (H_ConstructionCommand* self = &this)
            {
                return (void*)Module1.Member(self, "OpenedInFastEdit", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionCommandList { }

    [NativeCppClass]
    public unsafe struct H_ConstructionCondition
    {
        internal H_ConstructionCommandList* Commands()
        {
            fixed (H_ConstructionCondition* self = &this)
            {
                return (H_ConstructionCommandList*)Module1.Member(self, "Commands", (ulong)sizeof(H_ConstructionCommandList));
            }
        }

        internal H_String* Comment()
        {
            fixed (H_ConstructionCondition* self = &this)
            {
                return (H_String*)Module1.Member(self, "Comment", (ulong)sizeof(H_String));
            }
        }

        internal H_Int32Expression* Expression()
        {
            fixed (H_ConstructionCondition* self = &this)
            {
                return (H_Int32Expression*)Module1.Member(self, "Expression", (ulong)sizeof(H_Int32Expression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionArticle
    {
        internal H_VariableArticleExpression* Article()
        {
            fixed (H_ConstructionDefinitionArticle* self = &this)
            {
                return (H_VariableArticleExpression*)Module1.Member(self, "Article", (ulong)sizeof(H_VariableArticleExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionBool
    {
        internal H_VariableBoolDefinition* Bool()
        {
            fixed (H_ConstructionDefinitionBool* self = &this)
            {
                return (H_VariableBoolDefinition*)Module1.Member(self, "Bool", (ulong)sizeof(H_VariableBoolDefinition));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionChoice8
    {
        internal int FastAccessPublished;

        internal H_VariableChoice8Expression YesNo;
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionConstructionArticle
    {
        internal H_ConstructionArticle* ConstructionArticle()
        {
            fixed (H_ConstructionDefinitionConstructionArticle* self = &this)
            {
                return (H_ConstructionArticle*)Module1.Member(self, "ConstructionArticle", (ulong)sizeof(H_ConstructionArticle));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionDouble
    {
        internal H_VariableDoubleExpression* Double()
        {
            fixed (H_ConstructionDefinitionDouble* self = &this)
            {
                return (H_VariableDoubleExpression*)Module1.Member(self, "Double", (ulong)sizeof(H_VariableDoubleExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionDoubleArray { }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionDoubleArraySum
    {
        internal H_VariableDoubleArrayExpression DoubleArraySum;
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionDoubleTypeId
    {
        internal H_VariableDbTypIdExpression DatabaseCode;
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionFramework
    {
        internal void* Framework()
        {
            fixed (H_ConstructionDefinitionFramework* self = &this)
            {
                return (void*)Module1.Member(self, "Framework", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionInt32
    {
        internal H_VariableInt32Expression* Integer()
        {
            fixed (H_ConstructionDefinitionInt32* self = &this)
            {
                return (H_VariableInt32Expression*)Module1.Member(self, "Integer", (ulong)sizeof(H_VariableInt32Expression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionPane
    {
        internal H_VariableFixedGlazingExpression* FixedGlazing()
        {
            fixed (H_ConstructionDefinitionPane* self = &this)
            {
                return (H_VariableFixedGlazingExpression*)Module1.Member(self, "FixedGlazing", (ulong)sizeof(H_VariableFixedGlazingExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionDefinitionType { }

    [NativeCppClass]
    public unsafe struct H_ConstructionError { }

    [NativeCppClass]
    public unsafe struct H_ConstructionInsertFramework
    {
        internal H_Point3DDefinition InsertPoint;

        internal H_NodeIdExpression NodeNumber;

        internal H_Int32Expression StepHorizontal;

        internal H_Int32Expression StepVertical;

        internal H_Point3DDefinition XDir;

        internal H_Point3DDefinition YDir;
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionLoop { }

    [NativeCppClass]
    public unsafe struct H_ConstructionMacro
    {
        internal H_String* Description()
        {
            fixed (H_ConstructionMacro* self = &this)
            {
                return (H_String*)Module1.Member(self, "Description", (ulong)sizeof(H_String));
            }
        }

        internal H_DbTypeIdExpression* Value()
        {
            fixed (H_ConstructionMacro* self = &this)
            {
                return (H_DbTypeIdExpression*)Module1.Member(self, "Value", (ulong)sizeof(H_DbTypeIdExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionText
    {
        internal H_Dtext Text;
    }

    [NativeCppClass]
    public unsafe struct H_ConstructionWhile { }

    [NativeCppClass]
    public unsafe struct H_CoordinateRelation
    {
        internal int* Entity()
        {
            fixed (H_CoordinateRelation* self = &this)
            {
                return (int*)Module1.Member(self, "Entity", (ulong)sizeof(int));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_CornerDimension
    {
        internal double* HDistance()
        {
            fixed (H_CornerDimension* self = &this)
            {
                return (double*)Module1.Member(self, "HDistance", (ulong)sizeof(double));
            }
        }

        internal lrside_type* LDimSide()
        {
            fixed (H_CornerDimension* self = &this)
            {
                return (lrside_type*)Module1.Member(self, "LDimSide", (ulong)sizeof(lrside_type));
            }
        }

        internal double* LDistance()
        {
            fixed (H_CornerDimension* self = &this)
            {
                return (double*)Module1.Member(self, "LDistance", (ulong)sizeof(double));
            }
        }

        internal lrside_type* WDimensionSide()
        {
            fixed (H_CornerDimension* self = &this)
            {
                return (lrside_type*)Module1.Member(self, "WDimensionSide", (ulong)sizeof(lrside_type));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Cost { }

    [NativeCppClass]
    public unsafe struct H_CostType
    {
        internal void Assign(H_CostType* a0)
        {
            fixed (H_CostType* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }

        internal H_String* Name()
        {
            fixed (H_CostType* self = &this)
            {
                return (H_String*)Module1.Member(self, "Name", (ulong)sizeof(H_String));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_CountryMap { }

    [NativeCppClass]
    public unsafe struct H_CrossSectionExpression
    {
        internal HP_Id* Data;

        internal int Side;

        internal HP_DblExpression* m_plOffset;
    }

    [NativeCppClass]
    public unsafe struct H_CrossSectionExpressionList { }

    [NativeCppClass]
    public unsafe struct H_Csys3DDefinition { }

    [NativeCppClass]
    public unsafe struct H_Csys3DDefinition2Angles
    {
        internal H_Point3DDefinition Point0;

        internal H_DblExpression* m_pl_x_angle
        {
            get
            {
                fixed (H_Csys3DDefinition2Angles* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "m_pl_x_angle");
                    return held != IntPtr.Zero ? (H_DblExpression*)held : (H_DblExpression*)Module1.Member(self, "m_pl_x_angle", (ulong)sizeof(H_DblExpression));
                }
            }
            set
            {
                fixed (H_Csys3DDefinition2Angles* self = &this)
                {
                    NativeHeap.Set(self, "m_pl_x_angle", (IntPtr)value);
                }
            }
        }

        internal H_DblExpression* m_pl_z_angle
        {
            get
            {
                fixed (H_Csys3DDefinition2Angles* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "m_pl_z_angle");
                    return held != IntPtr.Zero ? (H_DblExpression*)held : (H_DblExpression*)Module1.Member(self, "m_pl_z_angle", (ulong)sizeof(H_DblExpression));
                }
            }
            set
            {
                fixed (H_Csys3DDefinition2Angles* self = &this)
                {
                    NativeHeap.Set(self, "m_pl_z_angle", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Csys3DDefinitionXYDirection
    {
        internal HP_Point3DDefinition* m_plDirectionX;

        internal HP_Point3DDefinition* m_plDirectionY;

        internal HP_Point3DDefinition* m_plOrigin;
    }

    [NativeCppClass]
    public unsafe struct H_Csys3DDefinitionXYPoint
    {
        internal HP_Point3DDefinition* m_plOrigin;

        internal HP_Point3DDefinition* m_plPunktX;

        internal HP_Point3DDefinition* m_plPunktY;
    }

    [NativeCppClass]
    public unsafe struct H_Currency { }

    [NativeCppClass]
    public unsafe struct H_DbTypeId
    {
        internal void Replace(H_DbTypeId* a0)
        {
            fixed (H_DbTypeId* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_DbTypeIdExpression
    {
        internal H_DbTypeId* Id()
        {
            fixed (H_DbTypeIdExpression* self = &this)
            {
                return (H_DbTypeId*)Module1.Member(self, "Id", (ulong)sizeof(H_DbTypeId));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_DblExpression
    {
        internal void SetValue(double a0)
        {
            fixed (H_DblExpression* self = &this)
            {
                NativeHeap.Set(self, "Value", a0);
            }
        }

        internal double VariableValue()
        {
            fixed (H_DblExpression* self = &this)
            {
                return Module1.Value<double>(self, "Value");
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_DblExpressionList { }

    [NativeCppClass]
    public unsafe struct H_DblExpressionListSum
    {
        internal H_DblExpression* m_plSumme
        {
            get
            {
                fixed (H_DblExpressionListSum* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "m_plSumme");
                    return held != IntPtr.Zero ? (H_DblExpression*)held : (H_DblExpression*)Module1.Member(self, "m_plSumme", (ulong)sizeof(H_DblExpression));
                }
            }
            set
            {
                fixed (H_DblExpressionListSum* self = &this)
                {
                    NativeHeap.Set(self, "m_plSumme", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_DefinitionEndEdgeType { }

    [NativeCppClass]
    public unsafe struct H_DefinitionEndInfillType { }

    [NativeCppClass]
    public unsafe struct H_DefinitionEndNodeType { }

    [NativeCppClass]
    public unsafe struct H_DefinitionMullionSequence { }

    [NativeCppClass]
    public unsafe struct H_DefinitionType
    {
        internal void* Name()
        {
            fixed (H_DefinitionType* self = &this)
            {
                return (void*)Module1.Member(self, "Name", 64);
            }
        }

        internal byte* Type()
        {
            fixed (H_DefinitionType* self = &this)
            {
                return (byte*)Module1.Member(self, "Type", (ulong)sizeof(byte));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Drawing { }

    [NativeCppClass]
    public unsafe struct H_Dtext
    {
        internal void* Text;
    }

    [NativeCppClass]
    public unsafe struct H_EdeTypeSheetMetalCorner { }

    [NativeCppClass]
    public unsafe struct H_EdeTypeSheetMetalCornerList { }

    [NativeCppClass]
    public unsafe struct H_EdgeCase { }

    [NativeCppClass]
    public unsafe struct H_EdgeCaseList { }

    [NativeCppClass]
    public unsafe struct H_EdgePartCode { }

    [NativeCppClass]
    public unsafe struct H_EdgeToInfillVariable
    {
        internal byte* m_bySide
        {
            get
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "m_bySide");
                    return held != IntPtr.Zero ? (byte*)held : (byte*)Module1.Member(self, "m_bySide", (ulong)sizeof(byte));
                }
            }
            set
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    NativeHeap.Set(self, "m_bySide", (IntPtr)value);
                }
            }
        }

        internal H_String* m_pDB_HStringLeft
        {
            get
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "m_pDB_HStringLeft");
                    return held != IntPtr.Zero ? (H_String*)held : (H_String*)Module1.Member(self, "m_pDB_HStringLeft", (ulong)sizeof(H_String));
                }
            }
            set
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    NativeHeap.Set(self, "m_pDB_HStringLeft", (IntPtr)value);
                }
            }
        }

        internal H_String* m_pDB_HStringRight
        {
            get
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "m_pDB_HStringRight");
                    return held != IntPtr.Zero ? (H_String*)held : (H_String*)Module1.Member(self, "m_pDB_HStringRight", (ulong)sizeof(H_String));
                }
            }
            set
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    NativeHeap.Set(self, "m_pDB_HStringRight", (IntPtr)value);
                }
            }
        }

        internal H_Variable* m_pl_idVariable
        {
            get
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "m_pl_idVariable");
                    return held != IntPtr.Zero ? (H_Variable*)held : (H_Variable*)Module1.Member(self, "m_pl_idVariable", (ulong)sizeof(H_Variable));
                }
            }
            set
            {
                fixed (H_EdgeToInfillVariable* self = &this)
                {
                    NativeHeap.Set(self, "m_pl_idVariable", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_EdgeToNodeVariable { }

    [NativeCppClass]
    public unsafe struct H_EdgeToNodeVariableList { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeAlternativePartEnd { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeCase { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeCommand { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeCommandList { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeCondition { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeConstruction { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionArticle
    {
        internal H_VariableArticleExpression* Name
        {
            get
            {
                fixed (H_EdgeTypeDefinitionArticle* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Name");
                    return held != IntPtr.Zero ? (H_VariableArticleExpression*)held : (H_VariableArticleExpression*)Module1.Member(self, "Name", (ulong)sizeof(H_VariableArticleExpression));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionArticle* self = &this)
                {
                    NativeHeap.Set(self, "Name", (IntPtr)value);
                }
            }
        }

        internal int m_bIsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionArticleVariable1
    {
        internal H_String* NameHStr
        {
            get
            {
                fixed (H_EdgeTypeDefinitionArticleVariable1* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "NameHStr");
                    return held != IntPtr.Zero ? (H_String*)held : (H_String*)Module1.Member(self, "NameHStr", (ulong)sizeof(H_String));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionArticleVariable1* self = &this)
                {
                    NativeHeap.Set(self, "NameHStr", (IntPtr)value);
                }
            }
        }

        internal int m_bIsPersistent;

        internal int m_byCode1;

        internal int m_byCode2;

        internal int m_byCode3;

        internal H_Value m_rDefault;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionArticleVariable2
    {
        internal H_String* NameHStr
        {
            get
            {
                fixed (H_EdgeTypeDefinitionArticleVariable2* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "NameHStr");
                    return held != IntPtr.Zero ? (H_String*)held : (H_String*)Module1.Member(self, "NameHStr", (ulong)sizeof(H_String));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionArticleVariable2* self = &this)
                {
                    NativeHeap.Set(self, "NameHStr", (IntPtr)value);
                }
            }
        }

        internal H_ArticleExpression* Number
        {
            get
            {
                fixed (H_EdgeTypeDefinitionArticleVariable2* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Number");
                    return held != IntPtr.Zero ? (H_ArticleExpression*)held : (H_ArticleExpression*)Module1.Member(self, "Number", (ulong)sizeof(H_ArticleExpression));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionArticleVariable2* self = &this)
                {
                    NativeHeap.Set(self, "Number", (IntPtr)value);
                }
            }
        }

        internal int m_bIsPersistent;

        internal int m_byCode1;

        internal H_Value m_rDefault;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionBool
    {
        internal H_VariableBoolDefinition Data;

        internal int m_bIsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionChoice8
    {
        internal H_VariableChoice8Expression* YesNo;

        internal int m_bIsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionDatabaseTypeId
    {
        internal H_VariableDbTypIdExpression* DbTypId
        {
            get
            {
                fixed (H_EdgeTypeDefinitionDatabaseTypeId* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "DbTypId");
                    return held != IntPtr.Zero ? (H_VariableDbTypIdExpression*)held : (H_VariableDbTypIdExpression*)Module1.Member(self, "DbTypId", (ulong)sizeof(H_VariableDbTypIdExpression));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionDatabaseTypeId* self = &this)
                {
                    NativeHeap.Set(self, "DbTypId", (IntPtr)value);
                }
            }
        }

        internal int m_bIsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionDouble
    {
        internal H_VariableDoubleExpression* Double
        {
            get
            {
                fixed (H_EdgeTypeDefinitionDouble* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Double");
                    return held != IntPtr.Zero ? (H_VariableDoubleExpression*)held : (H_VariableDoubleExpression*)Module1.Member(self, "Double", (ulong)sizeof(H_VariableDoubleExpression));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionDouble* self = &this)
                {
                    NativeHeap.Set(self, "Double", (IntPtr)value);
                }
            }
        }

        internal int m_bIsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionInteger32
    {
        internal H_VariableInt32Expression* Integer
        {
            get
            {
                fixed (H_EdgeTypeDefinitionInteger32* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Integer");
                    return held != IntPtr.Zero ? (H_VariableInt32Expression*)held : (H_VariableInt32Expression*)Module1.Member(self, "Integer", (ulong)sizeof(H_VariableInt32Expression));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionInteger32* self = &this)
                {
                    NativeHeap.Set(self, "Integer", (IntPtr)value);
                }
            }
        }

        internal int m_bIsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeDefinitionRealNumbersList
    {
        internal H_DblExpressionListSum DblExpressionListSum;

        internal H_String* StrName
        {
            get
            {
                fixed (H_EdgeTypeDefinitionRealNumbersList* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "StrName");
                    return held != IntPtr.Zero ? (H_String*)held : (H_String*)Module1.Member(self, "StrName", (ulong)sizeof(H_String));
                }
            }
            set
            {
                fixed (H_EdgeTypeDefinitionRealNumbersList* self = &this)
                {
                    NativeHeap.Set(self, "StrName", (IntPtr)value);
                }
            }
        }

        internal int m_bIsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeError { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeFunction { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeGlass { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeInsertPart { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeLengthArticle { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeMacroCommand { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeNilCommand { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypePieceArticle { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeRegressionLine { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeSheetMetal { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeShiftPart { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeStop { }

    [NativeCppClass]
    public unsafe struct H_EdgeTypeStop1 { }

    [NativeCppClass]
    public unsafe struct H_EndNodeTypeVariable
    {
        internal void* EndNodeType()
        {
            fixed (H_EndNodeTypeVariable* self = &this)
            {
                return (void*)Module1.Member(self, "EndNodeType", 64);
            }
        }

        internal void SetEndNodeType(HM_EndNodeType* a0)
        {
            fixed (H_EndNodeTypeVariable* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_FixedGlazingExpressionC
    {
        internal H_PtrC FixedGlazing;
    }

    [NativeCppClass]
    public unsafe struct H_FixedGlazingVariable
    {
        internal char* VariableName
        {
            get
            {
                fixed (H_FixedGlazingVariable* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "VariableName");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "VariableName", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_FixedGlazingVariable* self = &this)
                {
                    NativeHeap.Set(self, "VariableName", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_FoldingExpression
    {
        internal H_FOLDING_EXPRESSION_TYPES CodeOfExpression;

        internal H_DblExpression* RotationExpression
        {
            get
            {
                fixed (H_FoldingExpression* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "RotationExpression");
                    return held != IntPtr.Zero ? (H_DblExpression*)held : (H_DblExpression*)Module1.Member(self, "RotationExpression", (ulong)sizeof(H_DblExpression));
                }
            }
            set
            {
                fixed (H_FoldingExpression* self = &this)
                {
                    NativeHeap.Set(self, "RotationExpression", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_FoldingExpressionList { }

    [NativeCppClass]
    public unsafe struct H_Frame
    {
        internal void* Name()
        {
            fixed (H_Frame* self = &this)
            {
                return (void*)Module1.Member(self, "Name", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_FrameContinuous
    {
        internal double* AddToLength()
        {
            fixed (H_FrameContinuous* self = &this)
            {
                return (double*)Module1.Member(self, "AddToLength", (ulong)sizeof(double));
            }
        }

        internal int LengthSurcharge()
        {
            fixed (H_FrameContinuous* self = &this)
            {
                return Module1.Value<int>(self, "LengthSurcharge");
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_FrameList { }

    [NativeCppClass]
    public unsafe struct H_FrameVulcanized
    {
        internal H_CostType* CostType()
        {
            fixed (H_FrameVulcanized* self = &this)
            {
                return (H_CostType*)Module1.Member(self, "CostType", (ulong)sizeof(H_CostType));
            }
        }

        internal H_String* FormSheet()
        {
            fixed (H_FrameVulcanized* self = &this)
            {
                return (H_String*)Module1.Member(self, "FormSheet", (ulong)sizeof(H_String));
            }
        }

        internal H_Price* Price()
        {
            fixed (H_FrameVulcanized* self = &this)
            {
                return (H_Price*)Module1.Member(self, "Price", (ulong)sizeof(H_Price));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Framework
    {
        internal void* Id()
        {
            fixed (H_Framework* self = &this)
            {
                return (void*)Module1.Member(self, "Id", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Gap2Expression { }

    [NativeCppClass]
    public unsafe struct H_GapArticle { }

    [NativeCppClass]
    public unsafe struct H_GapArticleExpression { }

    [NativeCppClass]
    public unsafe struct H_GapArticleList { }

    [NativeCppClass]
    public unsafe struct H_GapDimension { }

    [NativeCppClass]
    public unsafe struct H_GapVsExpression { }

    [NativeCppClass]
    public unsafe struct H_GapVsExpressionList { }

    [StructLayout(LayoutKind.Sequential, Size = 184)]
    [NativeCppClass]
    public unsafe struct H_GlassTableElement { }

    [NativeCppClass]
    public unsafe struct H_GlassTableElementList { }

    [NativeCppClass]
    public unsafe struct H_GlassTableExpression
    {
        internal char* Composition
        {
            get
            {
                fixed (H_GlassTableExpression* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Composition");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "Composition", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_GlassTableExpression* self = &this)
                {
                    NativeHeap.Set(self, "Composition", (IntPtr)value);
                }
            }
        }

        internal H_DbTypeIdExpression* GlassTabelTypeExpression
        {
            get
            {
                fixed (H_GlassTableExpression* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "GlassTabelTypeExpression");
                    return held != IntPtr.Zero ? (H_DbTypeIdExpression*)held : (H_DbTypeIdExpression*)Module1.Member(self, "GlassTabelTypeExpression", (ulong)sizeof(H_DbTypeIdExpression));
                }
            }
            set
            {
                fixed (H_GlassTableExpression* self = &this)
                {
                    NativeHeap.Set(self, "GlassTabelTypeExpression", (IntPtr)value);
                }
            }
        }

        internal char* Thickness
        {
            get
            {
                fixed (H_GlassTableExpression* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Thickness");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "Thickness", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_GlassTableExpression* self = &this)
                {
                    NativeHeap.Set(self, "Thickness", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_GridTable
    {
        internal void Assign(H_GridTable* a0)
        {
            fixed (H_GridTable* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_InfillCase { }

    [NativeCppClass]
    public unsafe struct H_InfillCaseList { }

    [NativeCppClass]
    public unsafe struct H_InfillToEdgeVariable { }

    [NativeCppClass]
    public unsafe struct H_InfillToEdgeVariableList { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeCase { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeCommand { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeCommandList { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeCondition { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionArticle { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionBool { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionChoice8 { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionDatabaseTypeId
    {
        internal H_VariableDbTypIdExpression* DbTypIdExpression
        {
            get
            {
                fixed (H_InfillTypeDefinitionDatabaseTypeId* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "DbTypIdExpression");
                    return held != IntPtr.Zero ? (H_VariableDbTypIdExpression*)held : (H_VariableDbTypIdExpression*)Module1.Member(self, "DbTypIdExpression", (ulong)sizeof(H_VariableDbTypIdExpression));
                }
            }
            set
            {
                fixed (H_InfillTypeDefinitionDatabaseTypeId* self = &this)
                {
                    NativeHeap.Set(self, "DbTypIdExpression", (IntPtr)value);
                }
            }
        }

        internal int IsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionField { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionInt32
    {
        internal H_VariableInt32Expression* IntegerExpression
        {
            get
            {
                fixed (H_InfillTypeDefinitionInt32* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "IntegerExpression");
                    return held != IntPtr.Zero ? (H_VariableInt32Expression*)held : (H_VariableInt32Expression*)Module1.Member(self, "IntegerExpression", (ulong)sizeof(H_VariableInt32Expression));
                }
            }
            set
            {
                fixed (H_InfillTypeDefinitionInt32* self = &this)
                {
                    NativeHeap.Set(self, "IntegerExpression", (IntPtr)value);
                }
            }
        }

        internal int IsPersistent;
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionRealNumbersList
    {
        internal int IsPersistent;

        internal char* Name
        {
            get
            {
                fixed (H_InfillTypeDefinitionRealNumbersList* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Name");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "Name", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_InfillTypeDefinitionRealNumbersList* self = &this)
                {
                    NativeHeap.Set(self, "Name", (IntPtr)value);
                }
            }
        }

        internal H_DblExpressionListSum* SumRealNumberListPtr
        {
            get
            {
                fixed (H_InfillTypeDefinitionRealNumbersList* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "SumRealNumberListPtr");
                    return held != IntPtr.Zero ? (H_DblExpressionListSum*)held : (H_DblExpressionListSum*)Module1.Member(self, "SumRealNumberListPtr", (ulong)sizeof(H_DblExpressionListSum));
                }
            }
            set
            {
                fixed (H_InfillTypeDefinitionRealNumbersList* self = &this)
                {
                    NativeHeap.Set(self, "SumRealNumberListPtr", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeDefinitionVariable2
    {
        internal H_ArticleExpression* ArticleExpression
        {
            get
            {
                fixed (H_InfillTypeDefinitionVariable2* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "ArticleExpression");
                    return held != IntPtr.Zero ? (H_ArticleExpression*)held : (H_ArticleExpression*)Module1.Member(self, "ArticleExpression", (ulong)sizeof(H_ArticleExpression));
                }
            }
            set
            {
                fixed (H_InfillTypeDefinitionVariable2* self = &this)
                {
                    NativeHeap.Set(self, "ArticleExpression", (IntPtr)value);
                }
            }
        }

        internal int IsPersistent;

        internal char* Name
        {
            get
            {
                fixed (H_InfillTypeDefinitionVariable2* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Name");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "Name", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_InfillTypeDefinitionVariable2* self = &this)
                {
                    NativeHeap.Set(self, "Name", (IntPtr)value);
                }
            }
        }

        internal int VariableCode;

        internal H_Value* VariableDefaultExpression
        {
            get
            {
                fixed (H_InfillTypeDefinitionVariable2* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "VariableDefaultExpression");
                    return held != IntPtr.Zero ? (H_Value*)held : (H_Value*)Module1.Member(self, "VariableDefaultExpression", (ulong)sizeof(H_Value));
                }
            }
            set
            {
                fixed (H_InfillTypeDefinitionVariable2* self = &this)
                {
                    NativeHeap.Set(self, "VariableDefaultExpression", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeError
    {
        internal H_String* Message
        {
            get
            {
                fixed (H_InfillTypeError* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Message");
                    return held != IntPtr.Zero ? (H_String*)held : (H_String*)Module1.Member(self, "Message", (ulong)sizeof(H_String));
                }
            }
            set
            {
                fixed (H_InfillTypeError* self = &this)
                {
                    NativeHeap.Set(self, "Message", (IntPtr)value);
                }
            }
        }

        internal byte ShowIm;

        internal H_Choice8 Type;
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeFixedGlazing
    {
        internal H_PtrC GlazingVariant;

        internal static void SetValue(H_PtrC* a0, H_PtrC* a1, int a2)
        {
            *a0 = *a1;
        }
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeFunction
    {
        internal H_InfillTypeCommandList* CommandsEntryPtr
        {
            get
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "CommandsEntryPtr");
                    return held != IntPtr.Zero ? (H_InfillTypeCommandList*)held : (H_InfillTypeCommandList*)Module1.Member(self, "CommandsEntryPtr", (ulong)sizeof(H_InfillTypeCommandList));
                }
            }
            set
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    NativeHeap.Set(self, "CommandsEntryPtr", (IntPtr)value);
                }
            }
        }

        internal char* Commentary
        {
            get
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Commentary");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "Commentary", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    NativeHeap.Set(self, "Commentary", (IntPtr)value);
                }
            }
        }

        internal H_Int32Expression* Condition
        {
            get
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Condition");
                    return held != IntPtr.Zero ? (H_Int32Expression*)held : (H_Int32Expression*)Module1.Member(self, "Condition", (ulong)sizeof(H_Int32Expression));
                }
            }
            set
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    NativeHeap.Set(self, "Condition", (IntPtr)value);
                }
            }
        }

        internal char* Name
        {
            get
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Name");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "Name", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_InfillTypeFunction* self = &this)
                {
                    NativeHeap.Set(self, "Name", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeMacroCommand
    {
        internal char* Commentary
        {
            get
            {
                fixed (H_InfillTypeMacroCommand* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "Commentary");
                    return held != IntPtr.Zero ? (char*)held : (char*)Module1.Member(self, "Commentary", (ulong)sizeof(char));
                }
            }
            set
            {
                fixed (H_InfillTypeMacroCommand* self = &this)
                {
                    NativeHeap.Set(self, "Commentary", (IntPtr)value);
                }
            }
        }

        internal H_DbTypeIdExpression* DbTypeNumer
        {
            get
            {
                fixed (H_InfillTypeMacroCommand* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "DbTypeNumer");
                    return held != IntPtr.Zero ? (H_DbTypeIdExpression*)held : (H_DbTypeIdExpression*)Module1.Member(self, "DbTypeNumer", (ulong)sizeof(H_DbTypeIdExpression));
                }
            }
            set
            {
                fixed (H_InfillTypeMacroCommand* self = &this)
                {
                    NativeHeap.Set(self, "DbTypeNumer", (IntPtr)value);
                }
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_InfillTypeNilCommand { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeStop { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeStop1 { }

    [NativeCppClass]
    public unsafe struct H_InfillTypeText { }

    [NativeCppClass]
    public unsafe struct H_InsertCylinder { }

    [NativeCppClass]
    public unsafe struct H_InsertEdge1
    {
        internal H_ModifyIdExpression H_EdgeIdExpression;

        internal H_NodeIdExpression H_NodeIdExpression0;

        internal H_NodeIdExpression H_NodeIdExpression1;

        internal byte H_NodeMethodCode0;

        internal byte H_NodeMethodCode1;

        internal sbyte Node0EdgeCode;

        internal sbyte Node1EdgeCode;
    }

    [NativeCppClass]
    public unsafe struct H_InsertEdge3
    {
        internal H_Point3DDefinition Direction;

        internal H_ModifyIdExpression H_EdgeIdExpression;

        internal H_NodeIdExpression H_NodeIdExpression0;

        internal H_NodeIdExpression H_NodeIdExpression1;

        internal H_Line3DDefinition* Line;

        internal sbyte Node0EdgeCode;

        internal sbyte Node1EdgeCode;

        internal ushort bc1;
    }

    [NativeCppClass]
    public unsafe struct H_InsertEdge4
    {
        internal H_ModifyIdExpression H_EdgeIdExpression;

        internal H_NodeIdExpression H_NodeIdExpression0;

        internal H_NodeIdExpression H_NodeIdExpression1;

        internal sbyte Node0EdgeCode;

        internal sbyte Node1EdgeCode;

        internal ushort bc1;

        internal H_Plane3DDefinition left;

        internal H_Plane3DDefinition right;
    }

    [NativeCppClass]
    public unsafe struct H_InsertInfill { }

    [NativeCppClass]
    public unsafe struct H_Int32Expression
    {
        internal void SetValue(int a0)
        {
            fixed (H_Int32Expression* self = &this)
            {
                NativeHeap.Set(self, "Value", a0);
            }
        }

        internal int Value()
        {
            fixed (H_Int32Expression* self = &this)
            {
                return Module1.Value<int>(self, "Value");
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_LanguageItem
    {
        internal int* Language()
        {
            fixed (H_LanguageItem* self = &this)
            {
                return (int*)Module1.Member(self, "Language", (ulong)sizeof(int));
            }
        }

        internal void* Text()
        {
            fixed (H_LanguageItem* self = &this)
            {
                return (void*)Module1.Member(self, "Text", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_LanguageItemList { }

    [NativeCppClass]
    public unsafe struct H_LanguageTextId { }

    [NativeCppClass]
    public unsafe struct H_Layer { }

    [NativeCppClass]
    public unsafe struct H_LengthArticle
    {
        internal static int* IsInsulated(HP_LengthArticle* a0)
        {
            return (int*)Module1.Member(a0, "IsInsulated", (ulong)sizeof(int));
        }

        internal static double* LX(HP_LengthArticle* a0)
        {
            return (double*)Module1.Member(a0, "LX", (ulong)sizeof(double));
        }

        internal static double* LY(HP_LengthArticle* a0)
        {
            return (double*)Module1.Member(a0, "LY", (ulong)sizeof(double));
        }

        internal static double* Lx(HP_LengthArticle* a0, int a1)
        {
            return (double*)Module1.Member(a0, "Lx", (ulong)sizeof(double));
        }

        internal static double* WX(HP_LengthArticle* a0)
        {
            return (double*)Module1.Member(a0, "WX", (ulong)sizeof(double));
        }

        internal static double* WY(HP_LengthArticle* a0)
        {
            return (double*)Module1.Member(a0, "WY", (ulong)sizeof(double));
        }
    }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinition
    {
        internal byte* MFlags()
        {
            fixed (H_Line3DDefinition* self = &this)
            {
                return (byte*)Module1.Member(self, "MFlags", (ulong)sizeof(byte));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinition2Planes
    {
        internal static H_Plane3DDefinition* Plane1(H_Line3DDefinition2Planes* a0)
        {
            return (H_Plane3DDefinition*)Module1.Member(a0, "Plane1", (ulong)sizeof(H_Plane3DDefinition));
        }

        internal static H_Plane3DDefinition* Plane2(H_Line3DDefinition2Planes* a0)
        {
            return (H_Plane3DDefinition*)Module1.Member(a0, "Plane2", (ulong)sizeof(H_Plane3DDefinition));
        }

        internal static void SetPlane1(H_Line3DDefinition2Planes* a0, long a1)
        {
            NativeHeap.Set(a0, "Plane1", a1);
        }

        internal static void SetPlane2(H_Line3DDefinition2Planes* a0, long a1)
        {
            NativeHeap.Set(a0, "Plane2", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinition2Points
    {
        internal static H_Point3DDefinition* Point0(H_Line3DDefinition2Points* a0)
        {
            return (H_Point3DDefinition*)Module1.Member(a0, "Point0", (ulong)sizeof(H_Point3DDefinition));
        }

        internal static H_Point3DDefinition* Point2(H_Line3DDefinition2Points* a0)
        {
            return (H_Point3DDefinition*)Module1.Member(a0, "Point2", (ulong)sizeof(H_Point3DDefinition));
        }

        internal static void SetPoint0(H_Line3DDefinition2Points* a0, long a1)
        {
            NativeHeap.Set(a0, "Point0", a1);
        }

        internal static void SetPoint2(H_Line3DDefinition2Points* a0, long a1)
        {
            NativeHeap.Set(a0, "Point2", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinitionCylinderTangent
    {
        internal static H_Line3DDefinition* Line(H_Line3DDefinitionCylinderTangent* a0)
        {
            return (H_Line3DDefinition*)Module1.Member(a0, "Line", (ulong)sizeof(H_Line3DDefinition));
        }

        internal static H_Plane3DDefinition* Plane(H_Line3DDefinitionCylinderTangent* a0)
        {
            return (H_Plane3DDefinition*)Module1.Member(a0, "Plane", (ulong)sizeof(H_Plane3DDefinition));
        }

        internal static H_Point3DDefinition* Point(H_Line3DDefinitionCylinderTangent* a0)
        {
            return (H_Point3DDefinition*)Module1.Member(a0, "Point", (ulong)sizeof(H_Point3DDefinition));
        }

        internal static H_DblExpression* Radius(H_Line3DDefinitionCylinderTangent* a0)
        {
            return (H_DblExpression*)Module1.Member(a0, "Radius", (ulong)sizeof(H_DblExpression));
        }

        internal static void SetLine(H_Line3DDefinitionCylinderTangent* a0, long a1)
        {
            NativeHeap.Set(a0, "Line", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinitionEdge
    {
        internal static H_ModifyIdExpression* Id_expr(H_Line3DDefinitionEdge* a0)
        {
            return (H_ModifyIdExpression*)Module1.Member(a0, "Id_expr", (ulong)sizeof(H_ModifyIdExpression));
        }

        internal static void SetRef_point(H_Line3DDefinitionEdge* a0, ushort a1)
        {
            NativeHeap.Set(a0, "Ref_point", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinitionExpression { }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinitionNode
    {
        internal static H_ModifyIdExpression* Node(H_Line3DDefinitionNode* a0)
        {
            return (H_ModifyIdExpression*)Module1.Member(a0, "Node", (ulong)sizeof(H_ModifyIdExpression));
        }

        internal static H_NodeTypeStraightLine3Expression* Node_line(H_Line3DDefinitionNode* a0)
        {
            return (H_NodeTypeStraightLine3Expression*)Module1.Member(a0, "Node_line", (ulong)sizeof(H_NodeTypeStraightLine3Expression));
        }

        internal static void SetNode_line(H_Line3DDefinitionNode* a0, long a1)
        {
            NativeHeap.Set(a0, "Node_line", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_Line3DDefinitionPointDirection
    {
        internal static H_Point3DDefinition* Dir(H_Line3DDefinitionPointDirection* a0)
        {
            return (H_Point3DDefinition*)Module1.Member(a0, "Dir", (ulong)sizeof(H_Point3DDefinition));
        }

        internal static H_Point3DDefinition* Punkt(H_Line3DDefinitionPointDirection* a0)
        {
            return (H_Point3DDefinition*)Module1.Member(a0, "Punkt", (ulong)sizeof(H_Point3DDefinition));
        }

        internal static void SetDir(H_Line3DDefinitionPointDirection* a0, long a1)
        {
            NativeHeap.Set(a0, "Dir", a1);
        }

        internal static void SetPunkt(H_Line3DDefinitionPointDirection* a0, long a1)
        {
            NativeHeap.Set(a0, "Punkt", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_List { }

    [NativeCppClass]
    public unsafe struct H_Material { }

    [NativeCppClass]
    public unsafe struct H_MaterialList { }

    [NativeCppClass]
    public unsafe struct H_MemoryBufferWriter { }

    [NativeCppClass]
    public unsafe struct H_ModVariable { }

    [NativeCppClass]
    public unsafe struct H_ModVariableList { }

    [NativeCppClass]
    public unsafe struct H_ModifyIdExpression
    {
        internal H_Int32Expression* Nr1()
        {
            fixed (H_ModifyIdExpression* self = &this)
            {
                return (H_Int32Expression*)Module1.Member(self, "Nr1", (ulong)sizeof(H_Int32Expression));
            }
        }

        internal H_Int32Expression* Nr2()
        {
            fixed (H_ModifyIdExpression* self = &this)
            {
                return (H_Int32Expression*)Module1.Member(self, "Nr2", (ulong)sizeof(H_Int32Expression));
            }
        }

        internal ePrefix* Prefix()
        {
            fixed (H_ModifyIdExpression* self = &this)
            {
                return (ePrefix*)Module1.Member(self, "Prefix", (ulong)sizeof(ePrefix));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ModifyIdExpressionList { }

    [NativeCppClass]
    public unsafe struct H_NewNode1
    {
        internal H_NodeIdExpression NodeNumberNew;

        internal H_EndNodeTypeVariable NodeTypeVariable;

        internal H_Point3DDefinition pointer;
    }

    [NativeCppClass]
    public unsafe struct H_NewNode2 { }

    [NativeCppClass]
    public unsafe struct H_NoddTypeStraightLine31Expression { }

    [NativeCppClass]
    public unsafe struct H_NoddTypeStraightLine32Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeCase
    {
        internal static H_NodeTypeCommandList* Commands(H_NodeCase* a0)
        {
            return (H_NodeTypeCommandList*)Module1.Member(a0, "Commands", (ulong)sizeof(H_NodeTypeCommandList));
        }

        internal static char* Commentary(H_NodeCase* a0)
        {
            return (char*)Module1.Member(a0, "Commentary", (ulong)sizeof(char));
        }

        internal static H_Int32Expression* Condition(H_NodeCase* a0)
        {
            return (H_Int32Expression*)Module1.Member(a0, "Condition", (ulong)sizeof(H_Int32Expression));
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeCaseList { }

    [NativeCppClass]
    public unsafe struct H_NodeIdExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeMethodExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeMethodInsertEdge1Expression
    {
        internal static H_DblExpression* Offset(H_NodeMethodInsertEdge1Expression* a0)
        {
            return (H_DblExpression*)Module1.Member(a0, "Offset", (ulong)sizeof(H_DblExpression));
        }

        internal static H_NodeTypePoint3Expression** Point_0_Ref(H_NodeMethodInsertEdge1Expression* a0)
        {
            return (H_NodeTypePoint3Expression**)Module1.Member(a0, "Point_0_Ref", 64);
        }

        internal static void SetEdge_Code(H_NodeMethodInsertEdge1Expression* a0, sbyte a1)
        {
            NativeHeap.Set(a0, "Edge_Code", a1);
        }

        internal static void SetPoint_0(H_NodeMethodInsertEdge1Expression* a0, long a1)
        {
            NativeHeap.Set(a0, "Point_0", a1);
        }

        internal static void SetReferenceCode0(H_NodeMethodInsertEdge1Expression* a0, ushort a1)
        {
            NativeHeap.Set(a0, "ReferenceCode0", a1);
        }

        internal static void SetReferenceCode1(H_NodeMethodInsertEdge1Expression* a0, ushort a1)
        {
            NativeHeap.Set(a0, "ReferenceCode1", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeMethodWireEndPlaneExpression
    {
        internal static H_NodeTypePlane3Expression** Plane_Ref(H_NodeMethodWireEndPlaneExpression* a0)
        {
            return (H_NodeTypePlane3Expression**)Module1.Member(a0, "Plane_Ref", 64);
        }

        internal static void SetEdge_Code(H_NodeMethodWireEndPlaneExpression* a0, sbyte a1)
        {
            NativeHeap.Set(a0, "Edge_Code", a1);
        }

        internal static void SetPlane(H_NodeMethodWireEndPlaneExpression* a0, long a1)
        {
            NativeHeap.Set(a0, "Plane", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeMethodWireEndPlaneNodeExpression
    {
        internal static H_DblExpression* Offset(H_NodeMethodWireEndPlaneNodeExpression* a0)
        {
            return (H_DblExpression*)Module1.Member(a0, "Offset", (ulong)sizeof(H_DblExpression));
        }

        internal static void SetEdge_Code(H_NodeMethodWireEndPlaneNodeExpression* a0, sbyte a1)
        {
            NativeHeap.Set(a0, "Edge_Code", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeTypeAppendEdge
    {
        internal static void SetEdge_nr(H_NodeTypeAppendEdge* a0, sbyte a1)
        {
            NativeHeap.Set(a0, "Edge_nr", a1);
        }

        internal static void SetInfill_possible(H_NodeTypeAppendEdge* a0, byte a1)
        {
            NativeHeap.Set(a0, "Infill_possible", a1);
        }

        internal static void SetNextNumber(H_NodeTypeAppendEdge* a0, sbyte a1)
        {
            NativeHeap.Set(a0, "NextNumber", a1);
        }

        internal static void SetPreviousNumber(H_NodeTypeAppendEdge* a0, sbyte a1)
        {
            NativeHeap.Set(a0, "PreviousNumber", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeTypeAppendTreatment { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeCase { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeCommand { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeCommandList { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeCondition
    {
        internal static H_NodeTypeCommandList* Commands(H_NodeTypeCondition* a0)
        {
            return (H_NodeTypeCommandList*)Module1.Member(a0, "Commands", (ulong)sizeof(H_NodeTypeCommandList));
        }

        internal static char* Commentary(H_NodeTypeCondition* a0)
        {
            return (char*)Module1.Member(a0, "Commentary", (ulong)sizeof(char));
        }

        internal static H_Int32Expression* Expression(H_NodeTypeCondition* a0)
        {
            return (H_Int32Expression*)Module1.Member(a0, "Expression", (ulong)sizeof(H_Int32Expression));
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionArticle { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionArticleVariable2 { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionBool
    {
        internal static H_VariableBoolDefinition* Bool(H_NodeTypeDefinitionBool* a0)
        {
            return (H_VariableBoolDefinition*)Module1.Member(a0, "Bool", (ulong)sizeof(H_VariableBoolDefinition));
        }

        internal static int IsPersistent(H_NodeTypeDefinitionBool* a0)
        {
            return Module1.Value<int>(a0, "IsPersistent");
        }

        internal static void SetIsPersistent(H_NodeTypeDefinitionBool* a0, byte a1)
        {
            NativeHeap.Set(a0, "IsPersistent", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionChoice8 { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionDatabaseTypeId { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionDouble
    {
        internal static H_VariableDoubleExpression* Double(H_NodeTypeDefinitionDouble* a0)
        {
            return (H_VariableDoubleExpression*)Module1.Member(a0, "Double", (ulong)sizeof(H_VariableDoubleExpression));
        }

        internal static int IsPersistent(H_NodeTypeDefinitionDouble* a0)
        {
            return Module1.Value<int>(a0, "IsPersistent");
        }

        internal static void SetIsPersistent(H_NodeTypeDefinitionDouble* a0, byte a1)
        {
            NativeHeap.Set(a0, "IsPersistent", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionInteger32
    {
        internal static H_VariableInt32Expression* Integer(H_NodeTypeDefinitionInteger32* a0)
        {
            return (H_VariableInt32Expression*)Module1.Member(a0, "Integer", (ulong)sizeof(H_VariableInt32Expression));
        }

        internal static int IsPersistent(H_NodeTypeDefinitionInteger32* a0)
        {
            return Module1.Value<int>(a0, "IsPersistent");
        }

        internal static void SetIsPersistent(H_NodeTypeDefinitionInteger32* a0, byte a1)
        {
            NativeHeap.Set(a0, "IsPersistent", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionPlane { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionPoint { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeDefinitionRealNumbersList { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeEndDimension21mExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeEndDimension22mExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeEndDimensionExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeEndDimensionStdExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeError { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeFunction { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeLengthArticle { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeMacroCommand { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeMethod
    {
        internal static H_Int32Expression* Edge_nr(H_NodeTypeMethod* a0)
        {
            return (H_Int32Expression*)Module1.Member(a0, "Edge_nr", (ulong)sizeof(H_Int32Expression));
        }

        internal static byte* MethodNumber(H_NodeTypeMethod* a0)
        {
            return (byte*)Module1.Member(a0, "MethodNumber", (ulong)sizeof(byte));
        }

        internal static H_NodeMethodExpression** Method_Ref(H_NodeTypeMethod* a0)
        {
            return (H_NodeMethodExpression**)Module1.Member(a0, "Method_Ref", 64);
        }

        internal static void SetMethod(H_NodeTypeMethod* a0, long a1)
        {
            NativeHeap.Set(a0, "Method", a1);
        }
    }

    [NativeCppClass]
    public unsafe struct H_NodeTypeNilCommand { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePieceArticle { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane30Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane31Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane32Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane33Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane34Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane35Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane37Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePlane3Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePoint31Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePoint32Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePoint33Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePoint34Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePoint35Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypePoint3Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeStop { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeStop1 { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeStraightLine3Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeTreatment1Expression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeTreatmentExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeTreatmentImportExpression { }

    [NativeCppClass]
    public unsafe struct H_NodeTypeTreatmentSplitExpression { }

    [NativeCppClass]
    public unsafe struct H_NotchLevelExpression { }

    [NativeCppClass]
    public unsafe struct H_NotchLevelExpressionList { }

    [NativeCppClass]
    public unsafe struct H_PartEnd0Expression
    {
        internal H_DblExpression* Offset()
        {
            fixed (H_PartEnd0Expression* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "Offset", (ulong)sizeof(H_DblExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_PartEnd0InfExpression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd0SpliceExpression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd1Expression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd2Expression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd3Expression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd3aExpression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd4Expression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd5Expression { }

    [NativeCppClass]
    public unsafe struct H_PartEnd6Expression { }

    [NativeCppClass]
    public unsafe struct H_PartEndExpression { }

    [NativeCppClass]
    public unsafe struct H_Plane2 { }

    [NativeCppClass]
    public unsafe struct H_Plane2List { }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinition
    {
        internal H_Flags32* pFlags()
        {
            fixed (H_Plane3DDefinition* self = &this)
            {
                return (H_Flags32*)Module1.Member(self, "pFlags", (ulong)sizeof(H_Flags32));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinitionDistance { }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinitionEdge { }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinitionExpression { }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinitionLinePoint { }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinitionNode { }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinitionPoint2Direction { }

    [NativeCppClass]
    public unsafe struct H_Plane3DDefinitionPointNormal { }

    [NativeCppClass]
    public unsafe struct H_Plane3DExpression { }

    [NativeCppClass]
    public unsafe struct H_Point3DDefinition { }

    [NativeCppClass]
    public unsafe struct H_Point3DDefinitionBall
    {
        internal void* CoordinateSystemName()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (void*)Module1.Member(self, "CoordinateSystemName", 64);
            }
        }

        internal H_DblExpression* DeltaExpression()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "DeltaExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* HeightExpression()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "HeightExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* PhiExpression()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "PhiExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* RadiusExpression()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "RadiusExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* ThetaExpression()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "ThetaExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal int* VectorType()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (int*)Module1.Member(self, "VectorType", (ulong)sizeof(int));
            }
        }

        internal H_DblExpression* ZExpression()
        {
            fixed (H_Point3DDefinitionBall* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "ZExpression", (ulong)sizeof(H_DblExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Point3DDefinitionCarthesian
    {
        internal void* CoordinateSystemName()
        {
            fixed (H_Point3DDefinitionCarthesian* self = &this)
            {
                return (void*)Module1.Member(self, "CoordinateSystemName", 64);
            }
        }

        internal H_DblExpression* XExpression()
        {
            fixed (H_Point3DDefinitionCarthesian* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "XExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* YExpression()
        {
            fixed (H_Point3DDefinitionCarthesian* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "YExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* ZExpression()
        {
            fixed (H_Point3DDefinitionCarthesian* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "ZExpression", (ulong)sizeof(H_DblExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Point3DDefinitionCylinder
    {
        internal void* CoordinateSystemName()
        {
            fixed (H_Point3DDefinitionCylinder* self = &this)
            {
                return (void*)Module1.Member(self, "CoordinateSystemName", 64);
            }
        }

        internal H_DblExpression* HeightExpression()
        {
            fixed (H_Point3DDefinitionCylinder* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "HeightExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* PhiExpression()
        {
            fixed (H_Point3DDefinitionCylinder* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "PhiExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* RadiusExpression()
        {
            fixed (H_Point3DDefinitionCylinder* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "RadiusExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal H_DblExpression* ThetaExpression()
        {
            fixed (H_Point3DDefinitionCylinder* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "ThetaExpression", (ulong)sizeof(H_DblExpression));
            }
        }

        internal int* VectorType()
        {
            fixed (H_Point3DDefinitionCylinder* self = &this)
            {
                return (int*)Module1.Member(self, "VectorType", (ulong)sizeof(int));
            }
        }

        internal H_DblExpression* ZExpression()
        {
            fixed (H_Point3DDefinitionCylinder* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "ZExpression", (ulong)sizeof(H_DblExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Point3DDefinitionNode
    {
        internal H_ModifyIdExpression* Node()
        {
            fixed (H_Point3DDefinitionNode* self = &this)
            {
                return (H_ModifyIdExpression*)Module1.Member(self, "Node", (ulong)sizeof(H_ModifyIdExpression));
            }
        }

        internal H_NodeTypePoint3Expression** NodePoint()
        {
            fixed (H_Point3DDefinitionNode* self = &this)
            {
                return (H_NodeTypePoint3Expression**)Module1.Member(self, "NodePoint", 64);
            }
        }

        internal void SetNodePoint(H_NodeTypePoint3Expression* a0)
        {
            fixed (H_Point3DDefinitionNode* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Point3DDefinitionPlaneLine
    {
        internal H_Line3DDefinition** Line3DDefinition()
        {
            fixed (H_Point3DDefinitionPlaneLine* self = &this)
            {
                return (H_Line3DDefinition**)Module1.Member(self, "Line3DDefinition", 64);
            }
        }

        internal H_Plane3DDefinition* PlaneDefinition()
        {
            fixed (H_Point3DDefinitionPlaneLine* self = &this)
            {
                return (H_Plane3DDefinition*)Module1.Member(self, "PlaneDefinition", (ulong)sizeof(H_Plane3DDefinition));
            }
        }

        internal void SetLine3DDefinition(H_Line3DDefinition* a0)
        {
            fixed (H_Point3DDefinitionPlaneLine* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }

        internal void SetPlaneDefinition(H_Plane3DDefinition* a0)
        {
            fixed (H_Point3DDefinitionPlaneLine* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Point3DDefinitionPlaneNormal
    {
        internal H_Plane3DDefinition* Plane3Definition()
        {
            fixed (H_Point3DDefinitionPlaneNormal* self = &this)
            {
                return (H_Plane3DDefinition*)Module1.Member(self, "Plane3Definition", (ulong)sizeof(H_Plane3DDefinition));
            }
        }

        internal void SetPlane3Definition(H_Plane3DDefinition* a0)
        {
            fixed (H_Point3DDefinitionPlaneNormal* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_Price
    {
        internal void Assign(H_Price* a0)
        {
            fixed (H_Price* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }

        internal H_DbId* Currency()
        {
            fixed (H_Price* self = &this)
            {
                return (H_DbId*)Module1.Member(self, "Currency", (ulong)sizeof(H_DbId));
            }
        }

        internal void SetCurrency(H_DbId* a0)
        {
            fixed (H_Price* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }

        internal double* Value()
        {
            fixed (H_Price* self = &this)
            {
                return (double*)Module1.Member(self, "Value", (ulong)sizeof(double));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ProfileGroupProperties { }

    [NativeCppClass]
    public unsafe struct H_ProfileGroupStock { }

    [NativeCppClass]
    public unsafe struct H_PtrC
    {
        internal FixedGlazingExpressionType FixedGlazingExpressionType;

        internal void* Ptr;
    }

    [NativeCppClass]
    public unsafe struct H_ReferencePoint2
    {
        internal ushort* Number()
        {
            fixed (H_ReferencePoint2* self = &this)
            {
                return (ushort*)Module1.Member(self, "Number", (ulong)sizeof(ushort));
            }
        }

        internal double* X()
        {
            fixed (H_ReferencePoint2* self = &this)
            {
                return (double*)Module1.Member(self, "X", (ulong)sizeof(double));
            }
        }

        internal double* Y()
        {
            fixed (H_ReferencePoint2* self = &this)
            {
                return (double*)Module1.Member(self, "Y", (ulong)sizeof(double));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ReferencePoint2List { }

    [NativeCppClass]
    public unsafe struct H_RemoveEdges { }

    [NativeCppClass]
    public unsafe struct H_SolarFactorUw
    {
        internal object AlphaPS;

        internal ushort AlphaPsSelIndex;

        internal HP_SolarFactorConfig* ConfigPtr
        {
            get
            {
                fixed (H_SolarFactorUw* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "ConfigPtr");
                    return held != IntPtr.Zero ? (HP_SolarFactorConfig*)held : (HP_SolarFactorConfig*)Module1.Member(self, "ConfigPtr", (ulong)sizeof(HP_SolarFactorConfig));
                }
            }
            set
            {
                fixed (H_SolarFactorUw* self = &this)
                {
                    NativeHeap.Set(self, "ConfigPtr", (IntPtr)value);
                }
            }
        }

        internal fixed_glazing_article* FixedGlazingArticlePtr
        {
            get
            {
                fixed (H_SolarFactorUw* self = &this)
                {
                    IntPtr held = NativeHeap.Get<IntPtr>(self, "FixedGlazingArticlePtr");
                    return held != IntPtr.Zero ? (fixed_glazing_article*)held : (fixed_glazing_article*)Module1.Member(self, "FixedGlazingArticlePtr", (ulong)sizeof(fixed_glazing_article));
                }
            }
            set
            {
                fixed (H_SolarFactorUw* self = &this)
                {
                    NativeHeap.Set(self, "FixedGlazingArticlePtr", (IntPtr)value);
                }
            }
        }

        internal object G;

        internal object PSI;

        internal int PsiSelIndex;

        internal object TI;

        internal object UG;

        internal int UgSelIndex;
    }

    [NativeCppClass]
    public unsafe struct H_Surface { }

    [NativeCppClass]
    public unsafe struct H_Value
    {
        internal double* Real()
        {
            fixed (H_Value* self = &this)
            {
                return (double*)Module1.Member(self, "Real", (ulong)sizeof(double));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_ValueExpression
    {
        internal static char* Expression(H_ValueExpression* a0)
        {
            return Module1.StringChars(a0);
        }
    }

    [NativeCppClass]
    public unsafe struct H_VarDblExpression
    {
        internal static H_ValueExpression* H_ExpressionPtr(H_VarDblExpression* a0)
        {
            return (H_ValueExpression*)Module1.Member(a0, "H_ExpressionPtr", (ulong)sizeof(H_ValueExpression));
        }
    }

    [NativeCppClass]
    public unsafe struct H_VarLin3DExpression
    {
        internal static H_VarDblExpression* H_ExpressionValue(H_Line3DDefinitionExpression* a0)
        {
            return (H_VarDblExpression*)Module1.Member(a0, "H_ExpressionValue", (ulong)sizeof(H_VarDblExpression));
        }
    }

    [NativeCppClass]
    public unsafe struct H_Variable
    {
        internal ushort m_ID;
    }

    [NativeCppClass]
    public unsafe struct H_VariableArticleExpression
    {
        internal H_ArticleExpression* ArticleDefinition()
        {
            fixed (H_VariableArticleExpression* self = &this)
            {
                return (H_ArticleExpression*)Module1.Member(self, "ArticleDefinition", (ulong)sizeof(H_ArticleExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableBoolDefinition
    {
        internal void* Bool()
        {
            fixed (H_VariableBoolDefinition* self = &this)
            {
                return (void*)Module1.Member(self, "Bool", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableChoice8Expression
    {
        internal H_Choice8Expression* Choice8Expression()
        {
            fixed (H_VariableChoice8Expression* self = &this)
            {
                return (H_Choice8Expression*)Module1.Member(self, "Choice8Expression", (ulong)sizeof(H_Choice8Expression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableCsys3DDefinition { }

    [NativeCppClass]
    public unsafe struct H_VariableDbTypIdExpression
    {
        internal H_DbTypeIdExpression* DbTypeIdExpression()
        {
            fixed (H_VariableDbTypIdExpression* self = &this)
            {
                return (H_DbTypeIdExpression*)Module1.Member(self, "DbTypeIdExpression", (ulong)sizeof(H_DbTypeIdExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableDoubleArrayDefinition
    {
        internal H_DblExpressionList* DblExpressionList()
        {
            fixed (H_VariableDoubleArrayDefinition* self = &this)
            {
                return (H_DblExpressionList*)Module1.Member(self, "DblExpressionList", (ulong)sizeof(H_DblExpressionList));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableDoubleArrayExpression
    {
        internal H_DblExpressionList* DblExpressionList()
        {
            fixed (H_VariableDoubleArrayExpression* self = &this)
            {
                return (H_DblExpressionList*)Module1.Member(self, "DblExpressionList", (ulong)sizeof(H_DblExpressionList));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableDoubleExpression
    {
        internal H_DblExpression* DblExpression()
        {
            fixed (H_VariableDoubleExpression* self = &this)
            {
                return (H_DblExpression*)Module1.Member(self, "DblExpression", (ulong)sizeof(H_DblExpression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableEdgeGapExpression { }

    [NativeCppClass]
    public unsafe struct H_VariableExpression
    {
        internal void* Name()
        {
            fixed (H_VariableExpression* self = &this)
            {
                return (void*)Module1.Member(self, "Name", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableExpressionList { }

    [NativeCppClass]
    public unsafe struct H_VariableFixedGlazingExpression
    {
        internal void* Composition()
        {
            fixed (H_VariableFixedGlazingExpression* self = &this)
            {
                return (void*)Module1.Member(self, "Composition", 64);
            }
        }

        internal H_FixedGlazingExpressionC* FixedGlazing()
        {
            fixed (H_VariableFixedGlazingExpression* self = &this)
            {
                return (H_FixedGlazingExpressionC*)Module1.Member(self, "FixedGlazing", (ulong)sizeof(H_FixedGlazingExpressionC));
            }
        }

        internal void* Thickness()
        {
            fixed (H_VariableFixedGlazingExpression* self = &this)
            {
                return (void*)Module1.Member(self, "Thickness", 64);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableInt32Expression
    {
        internal H_Int32Expression* Int32Expression()
        {
            fixed (H_VariableInt32Expression* self = &this)
            {
                return (H_Int32Expression*)Module1.Member(self, "Int32Expression", (ulong)sizeof(H_Int32Expression));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariableLine3DDefinition
    {
        internal H_Line3DDefinition* Line3D()
        {
            fixed (H_VariableLine3DDefinition* self = &this)
            {
                return (H_Line3DDefinition*)Module1.Member(self, "Line3D", (ulong)sizeof(H_Line3DDefinition));
            }
        }

        internal void SetLine3D(H_Line3DDefinition* a0)
        {
            fixed (H_VariableLine3DDefinition* self = &this)
            {
                Module1.Copy(self, a0);
            }
        }
    }

    [NativeCppClass]
    public unsafe struct H_VariablePlane3DDefinition { }

    [NativeCppClass]
    public unsafe struct H_VariablePoint3DDefinition { }

    [NativeCppClass]
    public unsafe struct H_VariableVeListDefinition
    {
        internal H_List* VariableList()
        {
            fixed (H_VariableVeListDefinition* self = &this)
            {
                return (H_List*)Module1.Member(self, "VariableList", (ulong)sizeof(H_List));
            }
        }
    }

    [NativeCppClass]
    public unsafe struct MAT_RGBA_COLOR
    {
        internal byte a;

        internal byte b;

        internal byte g;

        internal byte r;
    }

    [NativeCppClass]
    public unsafe struct _tagFarbeID { }

    /// <summary>The article of a fixed glazing.</summary>
    public enum fixed_glazing_article
    {
        None
    }

    /// <summary>How a folding expression folds.</summary>
    public enum H_FOLDING_EXPRESSION_TYPES
    {
        None
    }

    /// <summary>The prefix of a modified id.</summary>
    public enum ePrefix
    {
        None
    }

    /// <summary>Side of a dimension: left or right.</summary>
    public enum lrside_type
    {
        L,
        R
    }

    /// <summary>What a fixed glazing holds.</summary>
    public enum FixedGlazingExpressionType
    {
        FG_FAIL = -1,
        FG_PANEL,
        FG_GLASS1,
        FG_GLASS2,
        FG_EXPRESSION,
        FG_GLASSTABLE,
        FG_GLASS,
        FG_MAX
    }

    /// <summary>The kernel's class ids of the records that a merge node can contain.</summary>
    public enum ClassIds
    {
        H_FIXEDGLAZINGVARIABLE = 1,
        H_GLASSTABLEEXPRESSION
    }


}

public unsafe partial struct H_DbId
{
    internal void Assign(H_DbId* a0)
    {
        fixed (H_DbId* self = &this)
        {
            Module1.Copy(self, a0);
        }
    }
}

internal unsafe partial struct H_Flags32
{
    internal int ivar
    {
        get
        {
            fixed (H_Flags32* self = &this)
            {
                return *(int*)self;
            }
        }
    }
}

internal unsafe partial struct H_String
{
    internal static void Assign(void* a0, H_String* a1)
    {
        Module1.StringAssign(a0, a1);
    }

    internal static char* Buffer(void* a0)
    {
        return Module1.StringChars(a0);
    }

    internal static H_String* FromExpression(void* a0)
    {
        return (H_String*)Module1.Member(a0, "FromExpression", (ulong)sizeof(H_String));
    }

    internal static string ToManagedString(void* a0)
    {
        return Module1.StringText(a0);
    }

    internal void Assign(H_String* a0)
    {
        fixed (H_String* self = &this)
        {
            Module1.StringAssign(self, a0);
        }
    }

    internal H_DbId* Currency()
    {
        fixed (H_String* self = &this)
        {
            return (H_DbId*)Module1.Member(self, "Currency", (ulong)sizeof(H_DbId));
        }
    }

    internal char* Data
    {
        get
        {
            fixed (H_String* self = &this)
            {
                return Module1.StringChars(self);
            }
        }
    }

    internal char* Key()
    {
        fixed (H_String* self = &this)
        {
            return Module1.StringChars(self);
        }
    }

    internal string Value()
    {
        fixed (H_String* self = &this)
        {
            return Module1.StringText(self);
        }
    }
}

[NativeCppClass]
public unsafe struct fe { }

[NativeCppClass]
public unsafe struct gg { }
namespace Common
{
    /// <summary>The kernel's error handlers.</summary>
    internal static class Const
    {
        /// <summary>The handler that reports nothing.</summary>
        internal static int NoError()
        {
            return 0;
        }
    }
}

namespace a
{
    /// <summary>The C++ runtime's module state.</summary>
    [NativeCppClass]
    public struct bz { }
}

namespace c
{
    /// <summary>The C++/CLI runtime's language support block: its first 8 bytes hold a GCHandle.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct LanguageSupport { }

    /// <summary>The type whose module the C++/CLI glue resolves method tokens in.</summary>
    internal class ThisModule { }
}
