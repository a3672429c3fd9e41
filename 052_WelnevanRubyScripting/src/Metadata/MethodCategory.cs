/*
 * Flag categories for script methods; ScriptObjectMethod's value 3 equals CoreCommand combined
 * with HelperMethod.
 */
namespace Welnevan.RubyScripting.Metadata
{
    [System.Flags]
    public enum MethodCategory : uint
    {
        CoreCommand = 1,
        HelperMethod = 2,
        ScriptObjectMethod = 3
    }
}
