/*
 * Supplies a script's name and code as strings.
 */
namespace Welnevan.ProductModeling.Scripting
{
    public interface IScriptContainer
    {
        string GetName();
        string GetCode();
    }
}
