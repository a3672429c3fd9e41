/*
 * Manages a tree of editing sessions over product component definitions, with an aggregate root
 * session at the top and sub-sessions below it for nested entries, list items, one-element
 * repositories, reference browsing and composite properties. An isolated sub-session edits a
 * duplicate of its owner's edited root. On Save it writes a duplicate of the edited entry back
 * into the owner's tree, recalculates paths there, marks the owner changed and notifies the owning
 * list proxy repository. A non-isolated sub-session shares the owner's objects directly and cannot
 * save. Factory methods create proxy repositories and sub-sessions and can register children, so
 * SaveSessionWithSubSessionHierarchy saves each child before its parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Castle.Core.Internal;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM.Utils.Editing
{
    /// <summary>
    /// Every session holds the original and edited definition, the edited root, the aggregate root
    /// session, an optional owner session and repository, and a list of registered child sessions.
    /// </summary>
    public abstract class DefinitionEditingSession : IDefinitionEditingSession
    {
        /// <summary>
        /// Shared base for sessions that edit one sub-entry of the owner's edited root.
        /// </summary>
        internal abstract class BaseSubSession : DefinitionEditingSession
        {
            /// <summary>
            /// The entry inside the owner's edited root that this session edits; the isolated Save
            /// writes its result back into this entry.
            /// </summary>
            protected DefinitionSubEntry? _originalEntry;

            protected BaseSubSession(IAnyRepository? ownerRepository, DefinitionEditingSession ownerSession, DefinitionSubEntry originalEntry)
                : base(ownerRepository)
            {
                _originalEntry = originalEntry;
                OwnerSession = ownerSession;
                RootSession = ownerSession.RootSession;

                // Sub-entries are located by aggregate root qualified path, so the owner's root
                // must already have those paths calculated; otherwise construction fails here.
                if (!ownerSession.EditedRootDefinition.ARQPCalculated)
                {
                    throw new Exception($"oops RootSession.OriginalDefinition.ARQPCalculated == false");
                }
                // OriginalDefinition is the object held by the entry in the owner's tree, so it
                // stays tied to the owner rather than to this session.
                OriginalDefinition = _originalEntry.GetSourceAs<ProductComponentDefinition>();
            }           
            
            /// <summary>
            /// Raises an Updated message on the owning list proxy repository. Nothing is sent when
            /// the owner repository is of another kind or null, or when an ordered repository's
            /// entry is not a ListDefinitionItem.
            /// </summary>
            protected void NotifyParentProxyRepository()
            {
                if (OwnerRepository is ListDefinitionProxyRepository repo)
                {
                    RepositoryChangedMessage? repmessage = null;
                    // Ordered repositories address items by position and unordered ones by entity
                    // id, so the message range is built differently for each.
                    if (repo.IsOrderedRepository())
                    {
                        if (_originalEntry is ListDefinitionItem li)
                        {
                            // The item's index serves as both bounds; an item at index 3 gives
                            // Updated(3, 3, type).
                            repmessage = RepositoryChangedMessage.Updated(li.Index, li.Index, OwnerRepository.Type);
                        }
                    }
                    else
                    {
                        //because we don't know the changed ARQP
                        repmessage = RepositoryChangedMessage.Updated(EditedDefinition.Id, EditedDefinition.Id, OwnerRepository.Type);
                    }
                    if (repmessage != null)
                    {
                        repo.TryInvokeChangedEvent(repmessage);
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps edits out of the owner's tree until Save, because it works on a duplicated root.
        /// </summary>
        internal class IsolatedSubSession : BaseSubSession
        {
            public IsolatedSubSession(IAnyRepository ownerRepository, DefinitionEditingSession ownerSession, DefinitionSubEntry originalEntry)
             : base(ownerRepository, ownerSession, originalEntry)
            {
                //original root setzen als new root, dasmit ARQP nicht neu berechnet muss
                EditedRootDefinition = ownerSession.EditedRootDefinition.DuplicateWithARQPValues();

                // The path found on the original entry is reused to locate the matching sub-entry
                // inside the duplicated root.
                var arqp = _originalEntry.AggregateRootQualifiedPath;

                // EditedDefinition therefore becomes the duplicate's counterpart of
                // OriginalDefinition, and it sits within the duplicated root, so the rest of that
                // root is available while editing.
                var duplicatedSubentryDefinition = EditedRootDefinition.FindSubentryByARQP(arqp);
                EditedDefinition = duplicatedSubentryDefinition.GetSourceAs<ProductComponentDefinition>();
            }

            /// <summary>
            /// Resolves the owner session and the entry from the proxy repository, using the stub
            /// to look up the entry.
            /// </summary>
            public IsolatedSubSession(ListDefinitionProxyRepository ownerProxyRepository, EntityStub originalStub)
                : this(ownerProxyRepository,
                    ownerProxyRepository.OwnerSession,
                    ownerProxyRepository.GetItem(originalStub))
            {
            }

            /// <summary>
            /// The saving handler runs first, so it can still adjust EditedDefinition before it is
            /// written back.
            /// </summary>
            public override void Save()
            {
                InvokeOnSaving();

                // A duplicate is written rather than EditedDefinition itself, so the owner's tree
                // does not receive the object this session keeps editing.
                var duplicateEditDefinition = EditedDefinition.DuplicateMe<ProductComponentDefinition>();

                _originalEntry.Set(duplicateEditDefinition);

                // Saving can add new subentries, so aggregate root qualified paths are
                // recalculated on the owner session's edited root definition. The session tree finds
                // subentries by these paths.
                OwnerSession?.EditedRootDefinition.CalculateARQPForEachSubentry(); //because maybe we've new subentries
                // OwnerSession can be null, so both owner steps are skipped in that case.
                OwnerSession?.TrySetChanged();

                // Listeners are notified last, after the owner's paths and changed flag have been
                // updated.
                NotifyParentProxyRepository();
            }
        }

        /// <summary>
        /// Edits the owner's objects in place, so changes are visible at once and there is nothing
        /// to write back.
        /// </summary>
        internal class NonIsolatedSubSession : BaseSubSession
        {
            public NonIsolatedSubSession(IAnyRepository ownerRepository, DefinitionEditingSession ownerSession, DefinitionSubEntry originalEntry)
            : base(ownerRepository, ownerSession, originalEntry)
            {
                // The owner's edited root and this entry's definition are shared, not duplicated.
                EditedRootDefinition = ownerSession.EditedRootDefinition;
                EditedDefinition = OriginalDefinition;
            }

            public NonIsolatedSubSession(ListDefinitionProxyRepository ownerProxyRepository, EntityStub originalStub)
            : this(ownerProxyRepository,
                ownerProxyRepository.OwnerSession,
                ownerProxyRepository.GetItem(originalStub))
            {

            }

            /// <summary>
            /// Always throws; SaveToRoot or a hierarchy save that reaches this session throws here.
            /// </summary>
            public override void Save()
            {
                throw new NotSupportedException("The Save operation isn't supported in NonIsolatedSession!");
            }
        }

        /// <summary>
        /// Wraps the aggregate root session for a one-element repository and shares all of its
        /// definitions.
        /// </summary>
        internal class OneElementSubSession : DefinitionEditingSession
        {
            public OneElementSubSession(OneElementFakeRepository ownerRepository, AggregateRootEditingSession aggregateRootSession)
                : base(ownerRepository)
            {
                RootSession = aggregateRootSession;
                OwnerSession = aggregateRootSession;
                EditedDefinition = aggregateRootSession.EditedDefinition;
                OriginalDefinition = aggregateRootSession.OriginalDefinition;
                EditedRootDefinition = EditedDefinition;

                // Links the repository back to this session.
                ownerRepository.OwnerSession = this;
            }

            public override void Save()
            {
                // Saving goes through the repository, and then paths are recalculated on the root
                // session's edited definition.
                OwnerRepository.Save(EditedDefinition);
                RootSession.EditedDefinition.CalculateARQPForEachSubentry(); //because maybe we've new subentries
            }

            /// <summary>
            /// Only the root session's nested-grid flag is set; no owner session is notified.
            /// </summary>
            public override void TrySetChanged()
            {
                RootSession.ChangedByNestedDataGrid = true;
            }
        }

        /// <summary>
        /// Mirrors another session's state without an owner repository. Because OwnerSession is
        /// copied from the given session, the new session sits beside it rather than below it.
        /// </summary>
        internal class ReferenceBrowserSubSession : DefinitionEditingSession
        {
            public ReferenceBrowserSubSession(IDefinitionEditingSession definitionEditingSession)
            : base(null)
            {
                EditedDefinition = definitionEditingSession.EditedDefinition;
                EditedRootDefinition = definitionEditingSession.EditedRootDefinition;
                OriginalDefinition = definitionEditingSession.OriginalDefinition;
                OwnerSession = definitionEditingSession.OwnerSession;
                RootSession = definitionEditingSession.RootSession;
            }

            /// <summary>
            /// Intentionally empty: a reference browser session has nothing of its own to persist.
            /// </summary>
            public override void Save()
            {
            }
        }

        /// <summary>
        /// Combines a concrete session with sub-sessions for the properties named by a composite
        /// property attribute. It derives from AggregateRootEditingSession and uses the
        /// parameterless constructor, so OwnerRepository and OwnerSession stay null.
        /// </summary>
        internal class CompositePropertySubSession : AggregateRootEditingSession
        {
            private readonly DefinitionEditingSession[] _composedSessions;

            public DefinitionEditingSession ComposedOwnerSession { get; }

            public IEnumerable<DefinitionEditingSession> ComposedSessions => _composedSessions;

            public CompositePropertySubSession(DefinitionEditingSession concreteSession, DefinitionEditingSession[] composedSessions)
            {
                EditedDefinition = concreteSession.EditedDefinition;
                OriginalDefinition = concreteSession.OriginalDefinition;
                EditedRootDefinition = concreteSession.EditedRootDefinition;
                RootSession = concreteSession.RootSession;

                _composedSessions = composedSessions;
                ComposedOwnerSession = concreteSession;
            }

            /// <summary>
            /// The composed sessions are saved first and the concrete session last.
            /// </summary>
            public override void Save()
            {
                ComposedSessions.ForEach(x =>
                {
                    x.Save();
                });

                ComposedOwnerSession.Save();
            }
        }

        /// <summary>
        /// Only the static factory methods add to this list, and only when includedInSessionGraph
        /// is true.
        /// </summary>
        private readonly List<DefinitionEditingSession> _childSession;

        public IAnyRepository? OwnerRepository { get; }

        public IEnumerable<DefinitionEditingSession> ChildSessions => _childSession;

        public EntityId OriginalId => OriginalDefinition.Id;
        public ProductComponentDefinition OriginalDefinition { get; protected set; }
        public ProductComponentDefinition EditedDefinition { get; protected set; }

        public AggregateRootEditingSession RootSession { get; protected set; }
        public ProductComponentDefinition EditedRootDefinition { get; protected set; }

        /// <summary>
        /// The setter is private, so only this class and its nested session types can set the
        /// owner.
        /// </summary>
        public DefinitionEditingSession? OwnerSession { get; private set; }

        /// <summary>
        /// Taken from the edited definition; InvokeOnSaving resolves handlers from this library's
        /// services.
        /// </summary>
        public ILibrary Library => EditedDefinition.Library;

        public abstract void Save();

        protected DefinitionEditingSession(IAnyRepository? ownerRepository)
        {
            OwnerRepository = ownerRepository;
            _childSession = new List<DefinitionEditingSession>();
        }

        protected DefinitionEditingSession()
        {
            _childSession = new List<DefinitionEditingSession>();
        }

        public void RemoveAllChildSessions()
        {
            _childSession.Clear();
        }

        public virtual void TrySetChanged()
        {

        }

        /// <summary>
        /// A composite session asks the composed session whose edited definition declares the
        /// property; every other session asks its own edited definition.
        /// </summary>
        public PropertyDefinition? GetPropertyDefinition(string propertyName)
        {
            if (this is CompositePropertySubSession compositeSubSession)
            {
                return GetPropertyDefinitionBasedOnComposedSession(propertyName, compositeSubSession);
            }
            else
            {
                return EditedDefinition.GetPropertyDefinition(propertyName);
            }
        }

        /// <summary>
        /// Falls back to this session's edited definition when no composed session declares the
        /// property.
        /// </summary>
        private PropertyDefinition? GetPropertyDefinitionBasedOnComposedSession(string propertyName, CompositePropertySubSession compositeSubSession)
        {
            return GetComposedSubSessionBasedOnPropertyName(propertyName, compositeSubSession)
                ?.EditedDefinition.GetPropertyDefinition(propertyName) ?? EditedDefinition.GetPropertyDefinition(propertyName);
        }

        /// <summary>
        /// Returns null when no composed session declares the name, and SingleOrDefault throws when
        /// more than one does.
        /// </summary>
        private static DefinitionEditingSession? GetComposedSubSessionBasedOnPropertyName(string propertyName, CompositePropertySubSession compositeSubSession)
        {
            return compositeSubSession
                .ComposedSessions
                .SingleOrDefault(c => c.EditedDefinition.Properties.Any(p => p.Name == propertyName));
        }

        /// <summary>
        /// Replaces the edited definition with a default object of the selected subtype. The new
        /// object is attached to the same owner property and gets the properties of the common base
        /// class, with defaults skipped. OriginalDefinition is left unchanged.
        /// </summary>
        public void ChangeSubclass(ClassMeta selectedSubType)
        {
            //copy Owner property if it's not a list property
            ProductComponentDefinition newEditedDefinition = (ProductComponentDefinition)selectedSubType.CreateDefaultDefinitionObject();
            newEditedDefinition.AssignToProperty(EditedDefinition.OwnerProperty);
            ProductComponentClassMeta.DuplicatePropertiesOfCommonBaseClass(EditedDefinition, newEditedDefinition, skipDefaultProperties: true);

            //need for calculating EntityQualifiedPath of SubEntries
            if (EditedDefinition.OwnerProperty != null && EditedDefinition.OwnerProperty.Meta is not IListPropertyMeta)
            {
                // For a non-list owner property, the new object is stored in that property, and
                // entity qualified paths are recalculated across the edited root.
                EditedDefinition.OwnerProperty.Set(newEditedDefinition, null);
                EditedRootDefinition.ForceCalculateEntityQualifiedPathForEachSubentry();
            }

            EditedDefinition = newEditedDefinition;
        }

        /// <summary>
        /// If EditedDefinition lacks the property, this session must be a composite one; otherwise
        /// the cast throws InvalidCastException.
        /// </summary>
        public ListDefinitionProxyRepository CreateProxyRepositoryForListProperty(string propertyName)
        {
            var propDef = EditedDefinition.TryGetPropertyDefinition(propertyName);

            //if not null, do nothing
            if (propDef == null) //maybe we get a composite subsession
            {
                var compositeSubSession = (CompositePropertySubSession)this;

                propDef = GetComposedSubSessionBasedOnPropertyName(propertyName, compositeSubSession).EditedDefinition.GetPropertyDefinition(propertyName);
            }

            // Non-list properties are rejected before the list definition is read.
            if (propDef.Meta is not IListPropertyMeta)
            {
                throw new InvalidOperationException("CreateProxyRepositoryForListProperty(): " + propertyName + " is not a list property!");
            }

            var listDef = propDef.GetSourceAs<ListDefinition>();
            var newRepository = listDef.CreateProxyRepository();

            // The repository is linked to this session before it is reported to the root session.
            newRepository.OwnerSession = this;
            RootSession.OnChildProxyRepositoryCreated(propDef, newRepository);

            return newRepository;
        }

        /// <summary>
        /// In the composite case, the repository is bound to the composed sub-session that declares
        /// the property, not to this session.
        /// </summary>
        public IAnyRepository CreateSingleSelectorProxyRepository(string propertyName)
        {
            var propDef = EditedDefinition.TryGetPropertyDefinition(propertyName);

            //if propDef is null, the definition is composite
            if (propDef == null)
            {
                var compositeSubSession = (CompositePropertySubSession)this;
                var subSession = GetComposedSubSessionBasedOnPropertyName(propertyName, compositeSubSession);
                propDef = subSession.EditedDefinition.GetPropertyDefinition(propertyName);
                return new SingleSelectorChoiceEnumeratorProxyRepository(subSession, propDef);
            }
            return new SingleSelectorChoiceEnumeratorProxyRepository(this, propDef);
        }

        /// <summary>
        /// Valid only on an aggregate root session, because the cast throws on any other kind.
        /// </summary>
        public DefinitionEditingSession CreateSubSessionForOneElementRepository(OneElementFakeRepository ownerRepository)
        {
            return new OneElementSubSession(ownerRepository, (AggregateRootEditingSession)this);
        }

        /// <summary>
        /// The property must hold a ProductComponentDefinition. The new isolated session has no
        /// owner repository, so its Save sends no repository notification.
        /// </summary>
        public DefinitionEditingSession CreateSubsessionForStaticProperty(string propertyName)
        {
            //could happen with e.g. PathConstraintViolation.ComponentPath property
            var propDef = EditedDefinition.GetPropertyDefinition(propertyName);

            //proDef could be a list, too (e.g. config item composite property refrencing a list component property)
            if (propDef.TryGetSourceAs<ProductComponentDefinition>() == null)
            {
                throw new InvalidOperationException($"CreateSubsessionForStaticProperty is invalid for {propDef}");
            }

            return new IsolatedSubSession(ownerRepository: null, ownerSession: this, propDef);
        }

        public DefinitionEditingSession CreateReferenceBrowserSubSession()
        {
            return new ReferenceBrowserSubSession(this);
        }

        /// <summary>
        /// Builds an isolated session for a proxy repository item and may register it as a child of
        /// parentSession. When the stub's type carries a composite property attribute, an isolated
        /// sub-session is created for each named property and everything is wrapped in a composite
        /// session.
        /// </summary>
        public static DefinitionEditingSession CreateIsolatedChildSubSessionForProxyRepository(
            ListDefinitionProxyRepository repository,
            EntityStub referencedByStub,
            DefinitionEditingSession parentSession,
            bool includedInSessionGraph = false)
        {
            IsolatedSubSession session = new IsolatedSubSession(repository, referencedByStub);

            if (includedInSessionGraph)
            {
                // The inner isolated session is registered here, not the composite wrapper that
                // may be returned below.
                parentSession._childSession.Add(session); //for traversing and recursive save all editingsession graph
            }

            if (!CompositePropertyAttributeHelpers.HasCompositePropertyAttribute(referencedByStub.GetType()))
            {
                return session; //common entities have no composite session --> first short-circuit
            }

            var compositeSessions = CompositePropertyAttributeHelpers.GetCompositePropertyAttributeOwner(referencedByStub.GetType())
                .Select(propertyName =>
                {
                    // Each composed session is owned by the new isolated session, so its Save
                    // writes into that session's duplicated root.
                    return session.CreateSubsessionForStaticProperty(propertyName);
                }).ToArray();

            return new CompositePropertySubSession(session, compositeSessions);
        }

        /// <summary>
        /// Same registration rule as the isolated factory, but there is no composite handling.
        /// </summary>
        public static DefinitionEditingSession CreateNonIsolatedChildSessionForProxyRepository(
            ListDefinitionProxyRepository repository,
            EntityStub referencedByStub,
            DefinitionEditingSession parentSession,
            bool includedInSessionGraph = false)
        {
            var session = new NonIsolatedSubSession(repository, referencedByStub);
            if (includedInSessionGraph)
            {
                parentSession._childSession.Add(session);
            }

            return session;
        }

        /// <summary>
        /// Looks up Handler&lt;T&gt; closed over the edited definition's exact runtime type, and
        /// calls it only when one is registered.
        /// </summary>
        protected void InvokeOnSaving()
        {
            var editedDefinitionType = EditedDefinition.GetType();
            var handlerType = typeof(Handler<>).MakeGenericType(editedDefinitionType);
            if (Library.Services.HasRegistration(handlerType))
            {
                var handler = (HandlerBase)Library.Services.GetInstance(handlerType);
                handler.InvokeOnSaving(this);
            }
        }

        /// <summary>
        /// Breadth-first order lists each parent before its children, so the reversed order saves
        /// the deepest sessions first and the root last.
        /// </summary>
        public static void SaveSessionWithSubSessionHierarchy(DefinitionEditingSession rootSession)
        {
            var nodes = GraphTraversalUtil<IDefinitionEditingSession>.TraverseBreadthFirst(rootSession, s => s.ChildSessions, false);
            Enumerable.Reverse(nodes).ForEach(s => s.Save());
        }

        /// <summary>
        /// Saves this session and then each owner in turn, and stops at the first
        /// AggregateRootEditingSession without saving it. A composite session is itself one, so
        /// starting from a composite session saves nothing.
        /// </summary>
        public void SaveToRoot()
        {
            var currentSession = this;
            while (currentSession is not AggregateRootEditingSession)
            {
                currentSession.Save();
                currentSession = currentSession.OwnerSession;
            }
        }
    }

    /// <summary>
    /// A non-generic base, so a resolved handler can be called without knowing its definition type.
    /// </summary>
    public abstract class HandlerBase
    {
        internal abstract void InvokeOnSaving(DefinitionEditingSession session);
    }

    public abstract class Handler<TDefinition> : HandlerBase
        where TDefinition : ProductComponentDefinition
    {
        protected internal abstract void OnSaving(DefinitionEditingSession session, TDefinition editedDefinition);

        internal override void InvokeOnSaving(DefinitionEditingSession session)
        {
            // The cast holds because InvokeOnSaving resolved this handler for the edited
            // definition's runtime type.
            OnSaving(session, (TDefinition)session.EditedDefinition);
        }
    }
}
