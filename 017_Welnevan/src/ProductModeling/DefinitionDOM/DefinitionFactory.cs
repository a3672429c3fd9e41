/*
 * Creates complex component definitions by handing the requested type and optional owning
 * sub-entry to the registry's library, marking the creation as a definition-creation activity.
 */
namespace Welnevan.ProductModeling.DefinitionDOM {
    public class DefinitionFactory : IDefinitionFactory {
        public MetaObjectRegistry Registry { get; }

        public DefinitionFactory(MetaObjectRegistry registry) {
            Registry = registry;
        }

        public virtual TDefinition Create<TDefinition>(DefinitionSubEntry ownerEntry = null) where TDefinition : ComplexComponentDefinition {
            return Registry.Library.CreateDefinition<TDefinition>(ownerEntry, CreationActivities.CreateDefinition);
        }
    }
}
