/*
 * Produces a string name for a given aggregate root definition type.
 */
using System;

namespace Welnevan.ModelMapping.Data
{
    public interface INamingStrategy
    {
        string GetName(Type aggregateRootDefType);
    }
}
