/*
 * Finds a declared ToString method with no parameters by name; HasToStringOverride only tests that
 * search result for null.
 */
using Welnevan.CodeGen.Abstractions.TypeSystemDom;
using System.Linq;

namespace Welnevan.CodeGen.Abstractions
{
    public static partial class CodegenCommonExtensions
    {
        public static TsdMethod TryFindToStringOverride(this TsdType type)
        {
            return type.Methods.FirstOrDefault(m => m.Name == "ToString" && !m.Parameters.Any());
        }

        public static bool HasToStringOverride(this TsdType type)
        {
            return type.TryFindToStringOverride() != null;
        }
    }
}
