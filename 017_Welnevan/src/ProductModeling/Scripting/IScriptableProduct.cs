/*
 * A product that supplies its script container and a method named for running after script
 * execution.
 */
using Welnevan.ProductModeling;

namespace Welnevan.ProductModeling.Scripting
{
    public interface IScriptableProduct
    {
        IScriptContainer GetScriptContainer();
        void RunAfterScriptExecution();
    }
}
