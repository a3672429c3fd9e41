/*
 * An object container used as a cache. It can be cleared, optionally disposing its content,
 * initialized with its library, and pruned per type and id, and it reports statistics in Stats.
 */
using System;
using Welnevan.ProductModeling.Utils;

namespace Welnevan.ProductModeling
{
    public interface IObjectCache : IObjectContainer, IObjectContext, IKnowsLibrary
    {
        void Clear(bool disposeContent = false);
        void Init(ILibrary library);
        
        bool RemoveObject                   (Type type, string id, object parameters = null);
        void RemoveAllVariantsOf            (Type type, string id, bool dispose = false);
        CacheStats Stats { get; } 
    }
}
