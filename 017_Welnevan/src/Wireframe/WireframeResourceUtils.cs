/*
 * Copies wireframe resource collections from memento owners to current owners through a mapping.
 * In the one-to-one form, each target gets a clone of its source's collection. In the many-to-many
 * form, each target gets the union of its sources' collections, assigned through an optional
 * setter.
 */
using System;
using System.Linq;

using Welnevan.Collections;

namespace Welnevan.Wireframe
{
    public static class WireframeResourceUtils
    {
        public static void RestoreResources<TResourceMemento, TResourceOwner>(
            One2OneMapping<TResourceMemento, TResourceOwner> mapping)
            where TResourceMemento : IWireframeResourceOwner
            where TResourceOwner : IWireframeResourceOwner
        {
            // Pairs whose source collection is null leave the target's collection unchanged.
            foreach (var ownerPair in mapping.ForwardPairs)
            {
                if (ownerPair.Key.WireframeResourceCollection != null)
                {
                    ownerPair.Value.WireframeResourceCollection =
                        ownerPair.Key.WireframeResourceCollection.Clone();
                }
            }
        }

        public static void RestoreResources<TResourceMemento, TResourceOwner>(
            this Many2ManyMapping<TResourceMemento, TResourceOwner> mapping,
            Action<TResourceOwner, WireframeResourceCollection> resourceSetter = null)
            where TResourceMemento : IWireframeResourceOwner
            where TResourceOwner : IWireframeResourceOwner
        {
            // Without a setter, the union is assigned straight to the owner's
            // WireframeResourceCollection property.
            if (resourceSetter == null)
            {
                resourceSetter = (TResourceOwner o, WireframeResourceCollection wrc) =>
                    { o.WireframeResourceCollection = wrc; };
            }

            foreach (var backKey in mapping.BackKeys)
            {
                // Collects the non-null collections among the entries the mapping returns for this
                // owner.
                var rscs = mapping[backKey]
                    .Where(s => s.WireframeResourceCollection != null)
                    .Select(s => s.WireframeResourceCollection).ToArray();
                // Owners with no source collection keep their current value. Union clones every
                // resource, so targets never share resource objects with the mementos.
                if (rscs.Length > 0)
                {
                    var union = WireframeResourceCollection.Union(rscs);
                    // This assigns through resourceSetter, so a setter supplied by the caller
                    // is always invoked.
                    resourceSetter(backKey, union);
                }
            }
        }
    }
}
