/*
 * Stores product component definitions as one XML file per entity and reports problems with them
 * as typed repository errors. The repository turns file paths into ids and back, reads a
 * definition by loading the XML root and rebuilding it through the matching class meta, and writes
 * one by mapping the definition onto a root element named after its meta. Stub listing reads every
 * file into lightweight EntityStub objects for display, and an event subscription drops cached
 * definitions when aggregate roots are invalidated. Deserialization failures are passed to an
 * error aggregator, whose entries are the RepositoryError subclasses that follow. A validation
 * session resets that aggregator and the diagnostic output before a run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Welnevan.ProductModeling.Data.Serialization
{
    /// <summary>
    /// Holds entities of one definition type, named by Type, and keeps a cache in the base class
    /// that the invalidation handler trims under _syncLock.
    /// </summary>
    public sealed class XmlFileCollectionRepository<TDefinition> : Welnevan.ModelMapping.Data.FileCollectionRepositoryBase<TDefinition>, CoreEvents.IHandle<Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph.AggregateRootsInvalidatedMessage>, CoreEvents.IHandle where TDefinition : Welnevan.ProductModeling.DefinitionDOM.ProductComponentDefinition, ICanBeEntity
    {
        /// <summary>
        /// Fallback class meta, taken from the base Meta at construction; it is used when a stub's
        /// class name cannot be resolved.
        /// </summary>
        private readonly Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ProductComponentClassMeta _meta;
        internal const string FileExtension = ".xml";
        private readonly CoreEvents.IEventAggregator _eventAggregator;
        private readonly IRepositoryErrorAggregator _errorAggregator;
        public sealed override string[] SupportedFileExtensions => [FileExtension];
        public XmlFileCollectionRepository(ILibrary library, Welnevan.ModelMapping.Data.IStreamResolver streamResolver, Welnevan.Utils.IDiagnosticOutputWriter debugOutput, CoreEvents.IEventAggregator eventAggregator, IRepositoryErrorAggregator errorAggregator)
            : base(library, streamResolver, debugOutput)
        {
            _eventAggregator = eventAggregator;
            _errorAggregator = errorAggregator;
            // The cast throws if the base Meta is not a ProductComponentClassMeta, so the
            // repository can only be built for such types.
            _meta = (Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ProductComponentClassMeta)Meta;
        }
        /// <summary>
        /// Id and filename are inverse mappings: "Foo.xml" gives the id value "Foo", and id "Foo"
        /// gives "Foo.xml".
        /// </summary>
        protected override string Path2IdValue(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }
        protected override string IdValue2Filename(EntityId id)
        {
            return id.Value + FileExtension;
        }
        protected override void InitImpl()
        {
            base.InitImpl();
            // Read-only repositories never subscribe, so invalidation messages cannot change their
            // cache; writable ones must subscribe after base initialization.
            if (!IsReadonly)
            {
                _eventAggregator.Subscribe(this);
            }
        }
        public sealed override RepositoryChangeInfo Save(Welnevan.ProductModeling.Data.EntityStubs.EntityStub entityStub, EntityId originalId = null)
        {
            if (IsReadonly)
            {
                throw new InvalidOperationException("Save() is invalid for frozen repositories!");
            }
            // The stub's own class name picks the meta, so a subtype stored here is rebuilt as
            // that subtype; null from the lookup falls back to the repository's meta.
            var instanceMeta = XmlRepositoryUtils.TryGetProductComponentClassMetaFromName(entityStub.ProductClassSimpleName, Library.MetaObjectRegistry, Type) ?? _meta;
            // When originalId is given, the entity is looked up under its old id, which lets a
            // rename update the existing definition instead of creating a new one.
            var id = originalId ?? entityStub.Id;
            var changeInfo = RepositoryChangeInfo.Updated;
            var existingDefinition = TryGetSingle(id);
            if (existingDefinition == null)
            {
                existingDefinition = (TDefinition)instanceMeta.CreateDefaultDefinitionObject();
                // Only a missing entity is reported as Created; otherwise the existing definition
                // is overwritten in place and Updated is returned.
                changeInfo = RepositoryChangeInfo.Created;
            }

            // update and save, assume that the two will fail together if they are going to fail
            instanceMeta.Stub2Definition(entityStub, existingDefinition);
            // Passing originalId on lets the definition overload of Save handle the rename.
            Save(existingDefinition, originalId);
            return changeInfo;
        }
        protected sealed override TDefinition TryReadEntity(Stream stream, string pathFYI)
        {
            var xdoc = XDocument.Load(stream);
            // HackyCustomCtx supplies the creation context; when it is null,
            // DeserializeDefinitionImpl falls back to Library.
            return DeserializeDefinitionImpl(xdoc.Root, HackyCustomCtx);
        }
        protected sealed override void WriteEntity(TDefinition entity, Stream stream)
        {
            // The root element is named after the entity's meta SimpleName, which
            // DeserializeDefinitionImpl later reads back to look up the class meta, so the two
            // must stay in step.
            var xdoc = new XDocument(new XElement(entity.Meta.SimpleName));
            new ProductComponentXmlSerializerContext(Services)
            {
                // HackyMessage provides the change type and the original id, so the serializer
                // context knows which aggregate operation and rename this write belongs to.
                CurrentEntity = entity, 
                AggregateOperationUnderProgress = HackyMessage.ChangeType,
                OriginalIdIfRenamed = HackyMessage.OriginalId
            }.Map(entity, xdoc.Root);
            xdoc.Save(stream);
            // The flush goes through the stream resolver after XDocument.Save, so buffered output
            // reaches the resolver's backing store.
            StreamResolver.FlushOutputStream(stream);
        }
        protected sealed override TDefinition DuplicateImpl(TDefinition definition)
        {
            // sometimes there are read-on-demand properties in definition w/ ARQP values inside, we need to duplicate them as well:
            return Welnevan.ProductModeling.DefinitionDOM.ProductModelingExtensions.DuplicateWithARQPValues(definition);
        }
        protected override void HandleMissingEntity(string path, EntityId key)
        {
            // Throws only when the file is truly absent; if the file exists, the missing entity is
            // silently ignored here.
            if (!StreamResolver.Exists(path))
            {
                throw new MissingEntityException(key);
            }
        }
        /// <summary>
        /// Stubs are used for showing the aggregate roots in various places in the GUI.
        /// </summary>
        /// <returns>An EntityStub from each xml file found in the specified directory.</returns>
        public sealed override IEnumerable<Welnevan.ProductModeling.Data.EntityStubs.EntityStub> GetAllEntityStubs()
        {
            // Select is deferred, so files are opened and stubs deserialized only when the caller
            // enumerates the result, and every stub in that enumeration shares the one
            // deserializer context.
            lock (_syncLock)
            {
                var ctx = new ProductComponentXmlDeserializerContext(Library); // for deserializing stubs containing ARQPs
                return EnumerateFiles().Select(file => DeserializeStubImpl(ctx, file));
            }
        }
        
        private TDefinition DeserializeDefinitionImpl(XElement element, IProductContext customContext = null)
        {
            // The id is read before anything else so that a failure in the try below can still be
            // logged against it.
            var id = Welnevan.ModelMapping.Data.Xml.XmlRepositoryBase.GetId(element);
            customContext = customContext ?? Library;
            TDefinition definition;

            // The class is chosen by the root element's local name, not by TDefinition; this
            // lookup and cast sit outside the try, so failures here are not passed to the error
            // aggregator.
            var classMeta = (Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ProductComponentClassMeta)Library.MetaObjectRegistry.GetClassMeta(element.Name.LocalName);
            var creationActivity = CreationActivities.DeserializeDefinitionSlow;
            // Slow creation is the default; the fast path is used only when the class meta reports
            // that no product is needed to create the definition.
            if (!classMeta.NeedsProductForCreatingDefinition)
            {
                creationActivity = CreationActivities.DeserializeDefinitionFast;
            }
            try
            {
                definition = (TDefinition)customContext.CreateDefinition(classMeta, null, creationActivity, ctx =>
                {
                    var def = (Welnevan.ProductModeling.DefinitionDOM.ProductComponentDefinition)ctx.Definition;
                    var deserializationCtx = new ProductComponentXmlDeserializerContext(ctx)
                    {
                        CurrentEntity = def
                    };
                    // The callback runs inside CreateDefinition, so the definition is filled from
                    // the XML while the creation context is still active, and CurrentEntity points
                    // the deserializer at it.
                    ctx.Meta.UnmapDefinition(deserializationCtx, element, def);
                });
            }
            catch (Exception ex) when (XmlRepositoryUtils.LogExceptionAndReturnFalse(ex, id, Type, _errorAggregator))
            {
                throw;
            }
            // The caller receives a duplicate made by DuplicateImpl, not the instance built inside
            // the creation context.
            return DuplicateImpl(definition);
        }
        private Welnevan.ProductModeling.Data.EntityStubs.EntityStub DeserializeStubImpl(ProductComponentXmlDeserializerContext ctx, string fileSystemPath)
        {
            XDocument xdoc;
            Stream stream = null;
            // The enumerated file-system path is unmangled before opening, because the resolver's
            // OpenRead works on unmangled paths.
            string path_fyi = StreamResolver.ManglingStrategy.UnMangle(fileSystemPath);
            try
            {
                stream = StreamResolver.OpenRead(path_fyi);
                xdoc = XDocument.Load(stream);
            }
            catch (Exception ex) when (XmlRepositoryUtils.LogExceptionAndReturnFalse(ex, Path2Id(fileSystemPath), Type, _errorAggregator))
            {
                throw;
            }
            finally
            {
                // The null check covers an OpenRead that threw before a stream was assigned.
                stream?.Dispose();
            }
            // Stubs are always built with the repository's own meta, and this repository is passed
            // so the stub can refer back to its source.
            return XmlRepositoryUtils.DeserializeStubImpl(ctx, xdoc.Root, _meta, this);
        }
        public sealed override string ToString()
        {
            return Type.Name + " repository";
        }
        
        #region IHandle Members
        public void Handle(Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph.AggregateRootsInvalidatedMessage message)
        {
            // Only entries whose EntityType equals this repository's Type are taken; for example,
            // two entries for this type and one for another remove two ids.
            var idsToRemove = message.Entries.Where(e => e.EntityType == Type).Select(e => e.Id).ToArray();
            // The lock is skipped entirely when no entry concerns this repository.
            if (idsToRemove.Any())
            {
                lock (_syncLock)
                {
                    foreach (var id in idsToRemove)
                    {
                        TryRemoveFromEntityCache(id);
                    }
                }
            }
        }
        #endregion

        protected sealed override void DisposeManaged()
        {
            base.DisposeManaged();
            // Unsubscribing runs even for read-only repositories that never subscribed.
            _eventAggregator.Unsubscribe(this);
        }
    }
}
namespace Welnevan.ProductModeling.Data.Errors
{
    public class DanglingAggregateReferenceError : DanglingReferenceError
    {
        public string Details { get; }
        public DanglingAggregateReferenceError(Type aggregateRootType, EntityId from, EntityId to, string details)
            : base(aggregateRootType, from, to)
        {
            Details = details;
        }
        public override string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials)
        {
            // Verbosity is ignored; the result reads like "Found a dangling reference: A
            // ---details---> B".
            return string.Format("Found a dangling reference: {0} ---{1}---> {2}", Referrer, Details, Referred);
        }
    }
    public class FailedToDeserializeEntityError : RepositoryError, IEquatable<FailedToDeserializeEntityError>
    {
        public EntityId EntityId { get; }
        private readonly string _detailedMessage;
        public FailedToDeserializeEntityError(Type aggregateRootType, EntityId entityId, Exception ex = null)
            : base(aggregateRootType, Severity.CannotBuildARG)
        {
            EntityId = entityId;
            // Without an exception no detail is stored, and GetInfo then gives only the one-line
            // message at every verbosity.
            if (ex != null)
            {
                _detailedMessage = Welnevan.Utils.Log.StringifyException(ex);
            }
        }
        public override string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials)
        {
            var info = string.Format("Failed to deserialize entity with ID: {0}.", EntityId);
            // The stringified exception is appended only at verbosities other than OnlyEssentials.
            if (_detailedMessage != null && verbosity != Verbosity.OnlyEssentials)
            {
                return info + " " + _detailedMessage;
            }
            return info;
        }
        public bool Equals(FailedToDeserializeEntityError other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The typed overload compares the root type, id and detail text but not the runtime
            // type; the object overload below adds that check, so a
            // FailedToDeserializeAggregateRootError never equals a plain instance through it.
            return AggregateRootType == other.AggregateRootType && object.Equals(EntityId, other.EntityId) && string.Equals(_detailedMessage, other._detailedMessage);
        }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == this.GetType() && Equals((FailedToDeserializeEntityError)obj);
        }
        public override int GetHashCode()
        {
            // Hashing on EntityId alone is consistent with Equals, because equal errors always
            // share an EntityId.
            return EntityId.GetHashCode();
        }
    }
    public class FailedToDeserializeAggregateRootError : FailedToDeserializeEntityError
    {
        public FailedToDeserializeAggregateRootError(Type aggregateRootType, EntityId entityId, Exception ex = null)
            : base(aggregateRootType, entityId, ex)
        {
        }
    }
    public class EntityWithoutIdError : RepositoryError
    {
        public EntityId OwnerAggregateId { get; }
        public Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ProductComponentClassMeta ItemMeta { get; }
        public EntityWithoutIdError(Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ProductComponentClassMeta itemMeta, Type ownerAggregateType, EntityId ownerAggregateId) : base(ownerAggregateType, Severity.CannotBuildARG)
        {
            OwnerAggregateId = ownerAggregateId;
            ItemMeta = itemMeta;
        }
        public override string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials)
        {
            // When the item meta has no IdProperty, the message names "Id" instead.
            return $"A(n) {ItemMeta.InstanceClrType.Name} was found without {(ItemMeta.IdProperty?.Name ?? "Id")} in {OwnerAggregateId}!";
        }
    }
    public class GenericAggregateRootError : RepositoryError
    {
        public EntityId IdOfAggregateRoot { get; }
        private readonly string _info;
        public GenericAggregateRootError(Type aggregateRootType, EntityId idOfAggregateRoot, Severity severity, string info)
            : base(aggregateRootType, severity)
        {
            _info = info;
            IdOfAggregateRoot = idOfAggregateRoot;
        }
        public override string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials)
        {
            return string.Format("[{0}]: {1}", IdOfAggregateRoot, _info);
        }
    }
    public class NullReferenceRepositoryError : RepositoryError
    {
        public Welnevan.ProductModeling.DefinitionDOM.ProductComponentDefinition OwnerAggregateRoot { get; }
        public Welnevan.ProductModeling.DefinitionDOM.PropertyDefinition Property { get; }
        public NullReferenceRepositoryError(Welnevan.ProductModeling.DefinitionDOM.PropertyDefinition property)
            : this(Welnevan.ProductModeling.DefinitionDOM.ProductModelingExtensions.FindOwnerAggregateRoot(property.OwnerProductComponent), property)
        {
        }
        /// <summary>
        /// ownerAR supplies only the aggregate root type passed to the base; OwnerAggregateRoot is
        /// computed again from the property's owner.
        /// </summary>
        protected NullReferenceRepositoryError(Welnevan.ProductModeling.DefinitionDOM.ProductComponentDefinition ownerAR, Welnevan.ProductModeling.DefinitionDOM.PropertyDefinition property)
            : base(ownerAR.Meta.TryFindAggregateRootBaseMeta().DefinitionClrType, Severity.Warning)
        {
            OwnerAggregateRoot = Welnevan.ProductModeling.DefinitionDOM.ProductModelingExtensions.FindOwnerAggregateRoot(property.OwnerProductComponent);
            Property = property;
        }
        public override string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials)
        {
            var owner = Property.OwnerProductComponent;
            return string.Format("Null reference in {0} [ID: {1}] at {2}.{3} [ID: {4}]", OwnerAggregateRoot.Meta.InstanceClrType.Name, OwnerAggregateRoot.Id, owner.Meta.InstanceClrType.Name, Property.FriendlyName, owner.Id);
        }
    }
    public class RedundantAggregateRootError : RedundantEntityError
    {
        public RedundantAggregateRootError(Welnevan.ProductModeling.DefinitionDOM.ProductComponentDefinition def, int times)
            : this(def.Meta.TryFindAggregateRootBaseMeta().DefinitionClrType, def.Id, times)
        {
            if (!def.Meta.IsAggregateRootOrSubtype)
            {
                throw new ArgumentException(@"The specified product component is a subentity, not an aggregate root!", nameof(def));
            }
        }
        public RedundantAggregateRootError(Type aggregateRootType, EntityId id, int times)
            : base(aggregateRootType, Severity.CannotBuildARG, id, times)
        {
            // A count below two is not a redundancy: times 1 throws, and 2 is the smallest
            // accepted value.
            if (times < 2)
            {
                throw new ArgumentOutOfRangeException(nameof(times), times, "'times' must be greater than 1, otherwise what's the error?");
            }
        }
        public override string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials)
        {
            return string.Format("An aggregate root ({0}) was found {1} times in the repository.", Id, Times);
        }
    }
    public abstract class DanglingReferenceError : RepositoryError
    {
        public EntityId Referrer { get; }
        public EntityId Referred { get; }
        protected DanglingReferenceError(Type aggregateRootType, EntityId from, EntityId to) : base(aggregateRootType, Severity.Warning)
        {
            Referrer = from;
            Referred = to;
        }
    }
    /// <summary>
    /// Collects errors for one aggregate root type; both enumerators walk the same list in
    /// insertion order.
    /// </summary>
    internal class ErrorCollection : IErrorCollection, IEnumerable<RepositoryError>, IEnumerable
    {
        private readonly List<RepositoryError> _errors = [];
        public Type AggregateRootType { get; }
        public IEnumerable<RepositoryError> Errors => _errors;
        public ErrorCollection(Type aggregateRootType)
        {
            AggregateRootType = aggregateRootType;
        }
        internal bool HasErrors(Severity minimumSeverityToReport = Severity.Warning)
        {
            // Depends on the Severity enum order: with the default threshold, any Warning or more
            // severe error counts, and an empty collection gives false.
            return _errors.Any(e => e.Severity >= minimumSeverityToReport);
        }
        IEnumerator<RepositoryError> IEnumerable<RepositoryError>.GetEnumerator()
        {
            return _errors.GetEnumerator();
        }
        public override string ToString()
        {
            return "Count = " + _errors.Count;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _errors.GetEnumerator();
        }
        internal void Add(RepositoryError error)
        {
            _errors.Add(error);
        }
    }
    public abstract class RedundantEntityError : RepositoryError
    {
        public EntityId Id { get; }
        /// <summary>
        /// Times has a public setter, so a count can be raised after construction without checks;
        /// only the constructors of RedundantAggregateRootError validate it.
        /// </summary>
        public int Times { get; set; }
        protected RedundantEntityError(Type aggregateRootType, Severity severity, EntityId id, int times)
            : base(aggregateRootType, severity)
        {
            // Both a null reference and an id that reports IsNullId are rejected, even though the
            // exception type names null only.
            if (id == null || id.IsNullId)
            {
                throw new ArgumentNullException(nameof(id), @"ID cannot be null!");
            }
            Id = id;
            Times = times;
        }
        public override string ToString()
        {
            return string.Format("{0}, {1} times", Id, Times);
        }
    }
    public abstract class RepositoryError
    {
        public Type AggregateRootType { get; }
        public Severity Severity { get; }
        public abstract string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials);
        protected RepositoryError(Type aggregateRootType, Severity severity)
        {
            AggregateRootType = aggregateRootType;
            Severity = severity;
        }
    }
    public class RedundantSubEntityError : RedundantEntityError
    {
        public EntityId OwnerAggregateId { get; }
        public Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ClassMeta ItemMeta { get; }
        public Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ClassMeta AggregateMeta { get; }
        public RedundantSubEntityError(Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ClassMeta itemMeta, EntityId id, Welnevan.ProductModeling.DefinitionDOM.MetaObjects.ClassMeta aggregateMeta, EntityId ownerAggregateId, int times) : base(aggregateMeta.TryFindAggregateRootBaseMeta().DefinitionClrType, Severity.Warning, id, times)
        {
            ItemMeta = itemMeta;
            AggregateMeta = aggregateMeta;
            OwnerAggregateId = ownerAggregateId;
        }
        public override string GetInfo(Verbosity verbosity = Verbosity.OnlyEssentials)
        {
            return "A subentity (" + ItemMeta.InstanceClrType.Name + " " + Id + ") was found " + Times + " times in a(n) " + AggregateMeta.InstanceClrType.Name + " (" + OwnerAggregateId + ")!";
        }
    }
}
namespace Welnevan.ProductModeling.Data.EntityStubs
{
    public class EntityStub : IDuplicatable, ICanBeEntity
    {
        public string ProductClassSimpleName { get; set; }
        public IAnyRepository Repository { get; internal set; }
        public EntityId Id { get; set; }
        /// <summary>
        /// Stays -1 until a caller assigns a sort position.
        /// </summary>
        public int Index { set; get; } = -1; // used for custom sorting
        public EntityStub(EntityId id = null)
        {
            Id = id;
        }
        public EntityStub CopyWithChangedId(EntityId updatedId)
        {
            // DuplicateMe goes through Duplicate below, and the id it produces is then overwritten
            // with updatedId.
            var clone = this.DuplicateMe();
            clone.Id = updatedId;
            return clone;
        }
        /// <summary>
        /// Together, CreateClone and CopyTo form the duplication template: subclasses return their
        /// own type here and copy their extra state in CopyTo after calling the base.
        /// </summary>
        protected virtual EntityStub CreateClone()
        {
            return new EntityStub(Id);
        }
        protected virtual void CopyTo(EntityStub clone, DuplicationContext ctx)
        {
            clone.Repository = Repository;
            // The id is passed through the duplication context rather than assigned directly,
            // while the repository reference is shared with the original.
            clone.Id = ctx.Duplicate(Id);
        }
        public object Duplicate(DuplicationContext ctx)
        {
            var clone = CreateClone();
            CopyTo(clone, ctx);
            return clone;
        }
        public virtual EntityId TryGetReferenceIconId()
        {
            return null;
        }
        /// <summary>
        /// Does nothing here; stubs that carry an icon reference override it together with
        /// TryGetReferenceIconId.
        /// </summary>
        public virtual void SetReferenceIconId(EntityId iconId)
        {
        }
        public class ComplexValueStub
        {
            public Welnevan.ProductModeling.DefinitionDOM.MetaObjects.PropertyMeta PropertyMeta { get; }
            public string DisplayValue { get; }
            public ComplexValueStub(Welnevan.ProductModeling.DefinitionDOM.MetaObjects.PropertyMeta propertyMeta, string displayValue)
            {
                PropertyMeta = propertyMeta;
                DisplayValue = displayValue;
            }
            /// <summary>
            /// Returns "Modify" for every property meta.
            /// </summary>
            internal static string GetDefaultDisplayString(Welnevan.ProductModeling.DefinitionDOM.MetaObjects.PropertyMeta propertyMeta)
            {
                return "Modify";
            }
            public ComplexValueStub(Welnevan.ProductModeling.DefinitionDOM.MetaObjects.PropertyMeta propertyMeta)
                : this(propertyMeta, GetDefaultDisplayString(propertyMeta))
            {
            }
            internal static string GetListValueString(string firstId)
            {
                return "List (" + firstId + ")";
            }
            internal static string GetListValueString(int count)
            {
                return $"List ({count})";
            }
            private static string GetDisplayValueString(Welnevan.ProductModeling.DefinitionDOM.PropertyDefinition propertyDefinition)
            {
                // A single-item list shows that item's source object, for example "List (X)"; any
                // other count, including zero, shows the count, as in "List (3)". A property whose
                // source is not a list shows "Modify".
                var ls = propertyDefinition.TryGetSourceAs<Welnevan.ProductModeling.DefinitionDOM.ListDefinition>();
                if (ls != null)
                {
                    if (ls.Count == 1)
                    {
                        return GetListValueString(ls[0].Implementation.SourceObject.ToString());
                    }
                    return GetListValueString(ls.Count);
                }
                return GetDefaultDisplayString(propertyDefinition.Meta);
            }
            public ComplexValueStub(Welnevan.ProductModeling.DefinitionDOM.PropertyDefinition propertyDefinition)
                : this(propertyDefinition.Meta, GetDisplayValueString(propertyDefinition))
            {
            }
            public override string ToString()
            {
                return DisplayValue;
            }
            public Welnevan.ProductModeling.DefinitionDOM.PropertyDefinition GetPropertyDefinition(Welnevan.ProductModeling.DefinitionDOM.ProductComponentDefinition stubOwner)
            {
                // Looks the property up by name on the given owner, so the stub works against any
                // definition that has a property with that name.
                return stubOwner.GetPropertyDefinition(PropertyMeta.Name);
            }
        }
    }
}
namespace Welnevan.ProductModeling.DataTools
{
    public class ContentValidationSession
    {
        protected readonly Welnevan.ProductModeling.Data.IRepositoryErrorAggregator _errorAggregator;
        /// <summary>
        /// Defaults to validator tools only.
        /// </summary>
        public DataToolTraits Filter { get; set; } = DataToolTraits.Validator;
        protected readonly Welnevan.Utils.IDiagnosticOutputWriter _output;
        public ContentValidationSession(Welnevan.ProductModeling.Data.IRepositoryErrorAggregator errorAggregator, Welnevan.Utils.IDiagnosticOutputWriter output = null)
        {
            _errorAggregator = errorAggregator;
            _output = output;
        }
        protected void Prepare(Welnevan.ProductModeling.Data.IRepositoryBase repository)
        {
            // Both the diagnostic output, when present, and the error aggregator are emptied, so
            // results from an earlier run do not mix with the next.
            _output?.Clear();
            _errorAggregator.Reset();
        }
    }
}
