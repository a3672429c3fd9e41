/*
 * Defines the GUI functionality, flags it as GUI functionality and reports it as cacheable.
 */
using System;

namespace Welnevan.ProductConfigurator.GUI
{
    public class ProductGuiDefinition : FunctionalityDefinition
    {
        public ProductGuiDefinition()
            : base(FunctionalityFlags.GuiFunctionality)
        {
        }

        /// <summary>
        /// Each call builds a new ProductGui bound to this definition and the given group.
        /// </summary>
        protected override FunctionalityInstance CreateFunctionalityInstance(FunctionalityGroupInstance group)
        {
            return new ProductGui(this, group);
        }

        public override Boolean IsFunctionalityCacheable
        {
            get { return true; }
        }
    }
}
