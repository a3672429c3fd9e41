/*
 * A reference from one aggregate root to another, given by the referred base type name and an
 * EntityId. It can be retargeted or set to null, printed in two forms, and compared for equality.
 */
using System;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.SafeOperations
{
    public interface IReferenceBetweenAggregateRoots : IEquatable<IReferenceBetweenAggregateRoots>
    {
        string NameOfReferredARBaseType { get; }

        EntityId ReferredId { get; }
        
        void SetTo(EntityId newId);

        void SetToNull();


        string ToConciseString();

        string ToUserFriendlyString();

    }
}
