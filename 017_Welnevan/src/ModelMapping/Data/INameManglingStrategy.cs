/*
 * Pairs a Mangle and UnMangle conversion of names with an IsReversible flag.
 */
using Welnevan.ModelMapping;

namespace Welnevan.ModelMapping.Data
{
    public interface INameManglingStrategy
    {
        bool IsReversible { get; }
        string Mangle(string rawName);
        string UnMangle(string mangledName);
    }
}
