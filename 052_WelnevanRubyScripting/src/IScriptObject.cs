/*
 * Lets a script-side object hand back an underlying framework object for a given interpreter.
 */
namespace Welnevan.RubyScripting
{
    public interface IScriptObject
    {
        object __ExtractFrameworkObject(ScriptInterpreter scriptInterpreter);
    }
}
