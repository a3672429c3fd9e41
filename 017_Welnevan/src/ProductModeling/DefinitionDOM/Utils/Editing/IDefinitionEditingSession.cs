/*
 * An editing session over a definition. It keeps the original and edited definitions, the owning
 * repository, the parent and child sessions and the aggregate's root session. It exposes Save,
 * SaveToRoot and TrySetChanged.
 */
using System.Collections.Generic;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;


namespace Welnevan.ProductModeling.DefinitionDOM.Utils.Editing
{
    public interface IDefinitionEditingSession
    {
        IAnyRepository OwnerRepository { get; }

        ProductComponentDefinition OriginalDefinition { get; }

        ProductComponentDefinition EditedDefinition { get; }

        AggregateRootEditingSession RootSession { get; }

        ProductComponentDefinition EditedRootDefinition { get; }

        DefinitionEditingSession OwnerSession { get; }

        void TrySetChanged();

        IEnumerable<DefinitionEditingSession> ChildSessions { get; }
        
        void Save();

        void SaveToRoot();
    }
}
