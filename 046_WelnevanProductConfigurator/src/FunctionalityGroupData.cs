using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator
{
    /// <summary>
    /// Adapter class for storing a functionality group of a product instance
    /// into the application-level cache.
    /// </summary>
    public class FunctionalityGroupData : IDuplicatable, ICacheListener
    {
        /// <summary>
        /// Wraps a built group together with the parameter values left after the build, as one
        /// cache entry.
        /// </summary>
        public FunctionalityGroupInstance FunctionalityGroup { get; private set; }

        /// <summary>
        /// The parameter state after executing a ScriptFunctionalityBuilder.
        /// </summary>
        public ParameterInstanceCollection ParametersAfterExecution { get; private set; }

        public FunctionalityGroupData(FunctionalityGroupInstance funcGroup, ParameterInstanceCollection parametersAfterExecution)
        {
            FunctionalityGroup = funcGroup;
            ParametersAfterExecution = parametersAfterExecution;
        }

        #region IDuplicatable Members

        /// <summary>
        /// Clone of a FunctionalityGroupData is created only when the
        /// parameter instances are applied to the product instance.
        /// </summary>
        /// <param name="context">Duplication context.</param>
        /// <returns>A clone.</returns>
        public object Duplicate(DuplicationContext context)
        {
            // The clone gets its own copies of the group and the parameters, so changes to it do
            // not reach the cached entry.
            return new FunctionalityGroupData(context.Duplicate(FunctionalityGroup), context.Duplicate(ParametersAfterExecution));
        }

        #endregion
        
        /// <summary>
        /// The cache callbacks are left empty on purpose; this entry needs no cache notifications.
        /// </summary>
        public void AddedToFuckingCache(IObjectCache cache, object target, string id, object parameters)
        {
        }
        
        public void FoundInFuckingCache(IObjectCache cache, object target, string id, object parameters)
        {
        }

        public void MissedInFuckingCache(IObjectCache cache, string id, object parameters)
        {
        }
    }
}
