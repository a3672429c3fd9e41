/*
 * Duplication factory: creates objects by runtime type and gives a duplicated element's resources
 * for a context.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe
{
    public interface IWireframeDuplicationFactory
    {
        object CreateInstance(Type type);

        WireframeResourceCollection GetDuplicateResource(WireframeElement element,
                                                         DuplicationContext ctx);
    }
}
