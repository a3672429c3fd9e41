// Native-kernel stand-in (not the project's code): the native functions that the 3D framework's
// wrappers (end types, type references, framework, host interface) call, with the signatures of
// their call sites. The engine that evaluates a type for an element is not here: a generated
// model object is zeroed memory and holds no variables; what the managed side hands in (the
// classes of a type, the framework's stored values) is kept and given back.
using System.Collections.Generic;
using Kernel.dotnet;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

internal unsafe partial class Module1
{
    private static readonly Dictionary<string, List<int>> TypeClasses = new Dictionary<string, List<int>>();

    internal static void* TypeReference_GenerateModelObject(H_FrameworkTypeReference* type, H_GenFramework* framework, H_Error* error)
    {
        return NativeHeap.New<H_ModelObject>();
    }

    internal static bool ModelObject_Getd(void* modelObject, string name, out double value)
    {
        value = 0.0;
        return false;
    }

    internal static string ModelObject_Gets(void* modelObject, string name)
    {
        return null;
    }

    internal static string EndEdgeType_CodeName(HM_EndEdgeType* endType)
    {
        return null;
    }

    internal static string EndEdgeType_MainProfile(HM_EndEdgeType* endType)
    {
        return null;
    }

    internal static Vect2 EndEdgeType_InfillOffset(HM_EndEdgeType* endType, Side side)
    {
        return Vect2.Zero;
    }

    internal static double EndInfillType_Thickness(HM_EndInfillType* endType)
    {
        return 0.0;
    }

    internal static bool EndInfillType_TechnicalData(HM_EndInfillType* endType, out string codeName, out string composition, out string thickness)
    {
        codeName = composition = thickness = string.Empty;
        return false;
    }

    internal static void EndInfillType_DrawingData(HM_EndInfillType* endType, List<int> symbols, ref int symbolType)
    {
    }

    internal static double EndNodeType_Offset(HM_EndNodeType* endType)
    {
        return 0.0;
    }

    internal static H_Parray* Framework_NodeTypes(H_3DFramework* framework)
    {
        return NativeHeap.Member<H_Parray>(framework, "nodeTypes");
    }

    internal static H_Parray* Framework_EdgeTypes(H_3DFramework* framework)
    {
        return NativeHeap.Member<H_Parray>(framework, "edgeTypes");
    }

    internal static H_Parray* Framework_InfillTypes(H_3DFramework* framework)
    {
        return NativeHeap.Member<H_Parray>(framework, "infillTypes");
    }

    internal static H_Parray* Framework_CompositionTypes(H_3DFramework* framework)
    {
        return NativeHeap.Member<H_Parray>(framework, "compositionTypes");
    }

    /// <summary>The kind of construction the framework belongs to, as the kernel keeps it.</summary>
    internal static int Framework_ConstructionType(H_3DFramework* framework)
    {
        return NativeHeap.Get<int>(framework, "ConstructionType");
    }

    internal static void Framework_SetEdgeTypeIndexes(H_3DFramework* framework, List<int> indexes)
    {
        NativeHeap.Set(framework, "EdgeTypeIndexes", indexes);
    }

    internal static void Framework_SetSashNumber(H_3DFramework* framework, int count)
    {
        NativeHeap.Set(framework, "SashNumber", count);
    }

    internal static void Error_PushId(H_Error* error, ObjectId id)
    {
    }

    internal static int Host_UILanguage()
    {
        return 0;
    }

    internal static string Host_RenderApi()
    {
        return string.Empty;
    }

    internal static int Host_AntiAliasing()
    {
        return 0;
    }

    internal static void Host_SaveFrameworkChanges()
    {
    }

    internal static string Host_JobItemVariableName(H_3DFramework* framework, string parameterName)
    {
        return string.Empty;
    }

    /// <summary>The structural classes the host keeps for each type, by element kind and type name.</summary>
    internal static List<int> Host_TypeClasses(string kind, string typeName)
    {
        lock (TypeClasses)
        {
            string key = kind + "/" + typeName;
            if (!TypeClasses.TryGetValue(key, out List<int> classes))
                TypeClasses[key] = classes = new List<int>();
            return classes;
        }
    }

    internal static void Host_InfillSymbolLines(int symbolNo, int symbolType, List<List<Vect3>> lines, List<int> lineTypes, Vect2 position)
    {
    }
}
