/*
 * Base for repositories that serve one component meta: the library and CLR type are read from the
 * ComplexComponentMeta passed to the constructor. Storage, enumeration and saving are left
 * abstract. The lookups by id are built on the subclass's enumerations. There is no backing
 * repository and no write time. Changed fires only through TryInvokeChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling.DefinitionDOM.Utils.Editing
{
  public abstract class FakeRepository : IAnyRepository
  {
    public ComplexComponentMeta ItemMeta { get; private set; }

    public ILibrary Library
    {
      get { return ItemMeta.Library; }
    }

    public Type Type
    {
      get { return ItemMeta.DefinitionClrType; }
    }

    public DateTime? LastWriteTime
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    public IRepositoryBase ActualRepository
    {
      get { throw new InvalidOperationException(GetType().Name + ".ActualRepository is invalid!"); }
    }

    protected FakeRepository(ComplexComponentMeta itemMeta)
    {
      ItemMeta = itemMeta;
    }

    public virtual EntityStub TryGetEntityStub(EntityId key)
    {
      // Scans every stub in order and returns the first whose Id matches, or null when none does.
      return GetAllEntityStubs().FirstOrDefault(stub => (stub.Id == key));
    }

    public virtual bool ContainsEntityWithId(EntityId key)
    {
      // Compares with Equals and enumerates all ids on each call, so cost grows with Count.
      return GetAllIds().Any(id => (id.Equals(key)));
    }

    public void TryInvokeChangedEvent(RepositoryChangedMessage repChangedMsg)
    {
      // Copying the delegate first means a handler removed after the null check is still called
      // once, without a null invocation.
      var changed = Changed;
      if (changed != null)
        changed(repChangedMsg);
    }

    #region IRepository Members

    public abstract bool UseSafeOperationsIfPossible { get; }

    public abstract object TryGetSingle(EntityId key, IProductContext customContext = null);
    public abstract IEnumerable<object> GetAll();
    public abstract int Count { get; }

    public abstract IEnumerable<EntityStub> GetAllEntityStubs();

    public abstract IEnumerable<EntityId> GetAllIds();

    public abstract RepositoryChangeInfo Remove(EntityId key);

    public abstract RepositoryChangeInfo Save(object entity, EntityId originalId = null);
    public abstract RepositoryChangeInfo Save(EntityStub entityStub, EntityId originalId = null);

    public event Action<RepositoryChangedMessage> Changed;

    #endregion
  }
}
