/*
 * A disposable pool manager that is initialized with a script environment, runs a script container
 * in a product creation context, and offers Cleanup.
 */
using System;

namespace Welnevan.ProductModeling.Scripting
{
    public interface IScriptEnginePoolManager : IDisposable
    {
        void Init(IScriptEnvironment environment);

        void Execute(ProductCreationContext context, IScriptContainer container);

        void Cleanup();
    }
}
