using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// What the 3D framework asks of the program that hosts it: its settings (language, render
    /// interface, anti-aliasing), saving, the job's variables, the structural classes given to
    /// each type, and the lines of the infill symbols.
    /// </summary>
    public static class InheritedInterface
    {
        public static int UILanguage()
        {
            return Module1.Host_UILanguage();
        }

        public static string GetRENDERAPI()
        {
            return Module1.Host_RenderApi();
        }

        public static int GetANTIALIASING()
        {
            return Module1.Host_AntiAliasing();
        }

        /// <summary>
        /// Has the host save the framework that the framework's buffer now holds.
        /// </summary>
        public static void SaveFrameworkChanges()
        {
            Module1.Host_SaveFrameworkChanges();
        }

        /// <summary>
        /// The name of the job's variable that a parameter of that name is linked to.
        /// </summary>
        public static unsafe string GetAmadeusJobItemVariableName(FrameworkPtr framework, string parameterName)
        {
            return Module1.Host_JobItemVariableName((H_3DFramework*)framework.ToPointer(), parameterName);
        }

        /// <summary>
        /// Gives the edge type of that name the structural classes it stands for.
        /// </summary>
        public static void SetEdgeClassEnumList(FrameworkPtr framework, string edgeTypeName, List<EdgeClassEnum> classes)
        {
            Module1.Host_TypeClasses("EDGE", edgeTypeName).Clear();
            Module1.Host_TypeClasses("EDGE", edgeTypeName).AddRange(classes.ConvertAll(c => (int)c));
        }

        public static void GetEdgeClassEnumList(EdgeTypeReferenceList edgeTypes, string edgeTypeName, List<EdgeClassEnum> classes)
        {
            classes.AddRange(Module1.Host_TypeClasses("EDGE", edgeTypeName).ConvertAll(c => (EdgeClassEnum)c));
        }

        public static void GetNodeClassEnumList(NodeTypeReferenceList nodeTypes, string nodeTypeName, List<NodeClassEnum> classes)
        {
            classes.AddRange(Module1.Host_TypeClasses("NODE", nodeTypeName).ConvertAll(c => (NodeClassEnum)c));
        }

        public static void GetInfillClassEnumList(InfillTypeReferenceList infillTypes, string infillTypeName, List<InfillClassEnum> classes)
        {
            classes.AddRange(Module1.Host_TypeClasses("INFILL", infillTypeName).ConvertAll(c => (InfillClassEnum)c));
        }

        /// <summary>
        /// Adds the lines of an infill symbol placed at the point, and the line type of each.
        /// </summary>
        public static void GetInfillSymbollLinesWithLineType(int symbolNo, int symbolType, List<List<Vect3>> lines, List<int> lineTypes, Vect2 position)
        {
            Module1.Host_InfillSymbolLines(symbolNo, symbolType, lines, lineTypes, position);
        }
    }
}
