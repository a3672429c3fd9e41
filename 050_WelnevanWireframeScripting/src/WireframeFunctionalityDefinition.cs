/*
 * Defines the wireframe functionality, marks it as not cacheable, and creates
 * WireframeFunctionality instances that each build their own model and group.
 */
using System.Diagnostics.CodeAnalysis;
using Welnevan.ProductConfigurator;

namespace Welnevan.Wireframe.Scripting
{
    public class WireframeFunctionalityDefinition : FunctionalityDefinition
    {
        public WireframeFunctionalityDefinition()
            : base(FunctionalityFlags.Wireframe)
        {}

        public override bool IsFunctionalityCacheable
        {
            get { return false; }
        }

        /// <summary>
        /// Each call constructs a new instance, and that instance asks the manager's factory for a
        /// model.
        /// </summary>
        protected override FunctionalityInstance CreateFunctionalityInstance(FunctionalityGroupInstance group)
        {
            return new WireframeFunctionality(this, group);
        }

    }
}
