/*
 * Pairs one functionality type with its product tree update context.
 * ProductTreeUpdateContext.GetFunctionalityUpdateContext supplies these to callbacks such as
 * OnCompleted, Destroy and MergeWithOld.
 */
using System;

namespace Welnevan.ProductConfigurator
{
    /// <summary>
    /// Context for updating functionalities.
    /// </summary>
    public class FunctionalityUpdateContext
    {
        public FunctionalityFlags Type { get; private set; }

        public ProductTreeUpdateContext TreeContext { get; private set; }

        public FunctionalityUpdateContext(FunctionalityFlags type, ProductTreeUpdateContext productContext)
        {
            Type = type;
            TreeContext = productContext;
        }
    }
}
