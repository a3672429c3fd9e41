/*
 * Definition for the drawing functionality: it reports itself as not cacheable and creates a new
 * DrawingFunctionality for each product group instance it is asked for.
 */
using Welnevan.ProductConfigurator.Reporting;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingFunctionalityDefinition : ReportFunctionalityDefinition
    {
        public DrawingFunctionalityDefinition() : base(FunctionalityFlags.DrawingFunctionality)
        {

        }

        public override bool IsFunctionalityCacheable
        {
            get { return false; }
        }

        protected override FunctionalityInstance CreateFunctionalityInstance(FunctionalityGroupInstance group)
        {
            return new DrawingFunctionality(this, group);
        }
    }
}
