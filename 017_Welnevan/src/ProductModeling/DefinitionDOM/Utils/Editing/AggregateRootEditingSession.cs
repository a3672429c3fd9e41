using System.Collections.Generic;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.Utils.Editing
{
    /// <summary>
    /// The session at the top of an editing tree: it edits a copy of an aggregate root's
    /// definition and saves the copy back into the repository the root came from.
    /// </summary>
    public class AggregateRootEditingSession : DefinitionEditingSession
    {
        private readonly Dictionary<PropertyDefinition, ListDefinitionProxyRepository> _proxyRepositories = new Dictionary<PropertyDefinition, ListDefinitionProxyRepository>();

        protected AggregateRootEditingSession()
        {
        }

        public AggregateRootEditingSession(IAnyRepository ownerRepository, ProductComponentDefinition originalDefinition)
            : base(ownerRepository)
        {
            OriginalDefinition = originalDefinition;
            OriginalDefinition.CalculateARQPForEachSubentry();
            EditedDefinition = originalDefinition.DuplicateWithARQPValues();
            EditedRootDefinition = EditedDefinition;
            RootSession = this;
        }

        /// <summary>
        /// Set when a nested data grid changed the edited definition.
        /// </summary>
        public bool ChangedByNestedDataGrid { get; set; }

        /// <summary>
        /// The proxy repositories created for the list properties of the edited definition.
        /// </summary>
        public IReadOnlyDictionary<PropertyDefinition, ListDefinitionProxyRepository> ProxyRepositories => _proxyRepositories;

        internal void OnChildProxyRepositoryCreated(PropertyDefinition property, ListDefinitionProxyRepository repository)
        {
            _proxyRepositories[property] = repository;
        }

        public override void Save()
        {
            InvokeOnSaving();
            OwnerRepository.Save(EditedDefinition.DuplicateMe<ProductComponentDefinition>());
            OriginalDefinition = EditedDefinition;
            EditedDefinition = OriginalDefinition.DuplicateWithARQPValues();
            EditedRootDefinition = EditedDefinition;
            ChangedByNestedDataGrid = false;
        }
    }
}
