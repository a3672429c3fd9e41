/*
 * An untyped view of a repository: entities go in and come out as object, keyed by EntityId, and
 * the stored Type is exposed for callers. It mirrors the members of the generic IRepository. It
 * adds UseSafeOperationsIfPossible, and ActualRepository, which returns the underlying
 * IRepositoryBase.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data.EntityStubs;

namespace Welnevan.ProductModeling.Data
{
    public interface IAnyRepository 
    {
        Type                Type            { get; }

        ILibrary            Library         { get; }

        DateTime?           LastWriteTime   { get; }

        /// <summary>
        /// Subscribers receive a RepositoryChangedMessage through an Action delegate.
        /// </summary>
        event Action<RepositoryChangedMessage>  Changed;

        bool                UseSafeOperationsIfPossible { get; }
        IRepositoryBase     ActualRepository            { get; }


        object              TryGetSingle            (
            EntityId            key,
            IProductContext     customContext   = null
        );

        EntityStub          TryGetEntityStub        (
            EntityId            key
        );


        IEnumerable<object> GetAll                  ();

        IEnumerable<EntityStub> GetAllEntityStubs   ();

        IEnumerable<EntityId> GetAllIds             ();

        RepositoryChangeInfo Remove                 (
            EntityId            key
        );

        /// <summary>
        /// Entities can be saved either as objects or as EntityStubs. Both overloads take an
        /// optional originalId that defaults to null.
        /// </summary>
        RepositoryChangeInfo Save                   (
            object              entity,
            EntityId            originalId      = null
        );
        
        RepositoryChangeInfo Save                   (
            EntityStub          entityStub,
            EntityId            originalId      = null
        );

        /// <summary>
        /// Int32 is the same type as the int Count of the generic interface.
        /// </summary>
        Int32               Count           { get; }

        bool                ContainsEntityWithId    (
            EntityId            key
        );
    }
}
