/*
 * Gives scripts a wireframe model, its target group, and the scene builder whose transform places
 * geometry.
 */
using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.Utils;

namespace Welnevan.Wireframe.Scripting
{
    public interface IWireframeFunctionality
    {
        WireframeModel WireframeModel { get; }
        WireframeGroup WireframeGroup { get; }
        SceneBuilderBase WireframeBuilder { get; }
    }
}
