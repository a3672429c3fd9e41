/*
 * Rewrites script source before execution, given the metadata of the available command interfaces.
 */
using Welnevan.RubyScripting.Metadata;

namespace Welnevan.RubyScripting
{
    public interface IPreprocessor
    {
        string Preprocess(string originalCode, params ScriptInterfaceMetadata[] commands);
    }
}
