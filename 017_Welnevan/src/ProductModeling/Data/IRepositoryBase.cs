/*
 * Members shared by the typed repositories: the change event, owning library, entity type, last
 * write time, and conversion to the untyped view.
 */
using System;

namespace Welnevan.ProductModeling.Data
{
    public interface IRepositoryBase
    {
        event Action<RepositoryChangedMessage> Changed;

        ILibrary Library { get; }

        Type Type { get; }

        DateTime? LastWriteTime { get; }

        IAnyRepository ToAnyRepository();
    }
}
