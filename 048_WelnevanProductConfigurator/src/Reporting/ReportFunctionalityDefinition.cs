/*
 * Defines the reporting functionality: it creates one ReportFunctionality per functionality group
 * and declares itself not cacheable.
 */
namespace Welnevan.ProductConfigurator.Reporting
{
    public class ReportFunctionalityDefinition : FunctionalityDefinition
    {
        public ReportFunctionalityDefinition() : base(FunctionalityFlags.Reporting) { }

        /// <summary>
        /// Lets code in the same assembly pass flags other than Reporting.
        /// </summary>
        internal ReportFunctionalityDefinition(FunctionalityFlags flags) : base(flags) { }

        public override bool IsFunctionalityCacheable
        {
            get { return false; }
        }

        protected override FunctionalityInstance CreateFunctionalityInstance(FunctionalityGroupInstance group)
        {
            return new ReportFunctionality(this, group);
        }
    }
}
