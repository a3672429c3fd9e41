/*
 * A functionality manager that also supplies a wireframe model factory.
 */
using Welnevan.ProductConfigurator;

namespace Welnevan.Wireframe.Scripting
{
    public interface IWireframeFunctionalityManager : IFunctionalityManager
    {
        IWireframeModelFactory WireframeModelFactory { get; }
    }
}
