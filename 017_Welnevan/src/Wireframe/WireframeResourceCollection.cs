/*
 * Keeps an ordered list of resources, each also registered as a child of this project element, and
 * an optional valid resource. SetValidResource replaces the whole content with that one resource.
 * Union and UnionWith merge clones of other collections' resources. Duplicates are dropped by the
 * type-then-Equals comparer. Clone, Subdivide and union never share resource instances with their
 * source.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe
{
    public class WireframeResourceCollection : ProjectElement, IEnumerable<WireframeResource>
    {
        /// <summary>
        /// Every resource added to this list is also added with AddChild, so the list and the
        /// children are kept in step.
        /// </summary>
        private List<WireframeResource> _resources;

        /// <summary>
        /// Set through SetValidResource, which makes it the single entry of _resources.
        /// </summary>
        [Serialization.Attributes.Ref]
        private WireframeResource _validResource;

        public int Count
        {
            get
            {
                return _resources.Count;
            }
        }

        public WireframeResource ValidResource
        {
            get
            {
                return _validResource;
            }
        }

        /// <summary>
        /// Owners of the previous resources are detached before the list and children are cleared.
        /// With a null argument the collection ends up empty and ValidResource is null.
        /// </summary>
        public void SetValidResource(WireframeResource validResource, IWireframeResourceOwner owner = null)
        {
            foreach (var previousRsc in _resources)
            {
                previousRsc.Owner = null;
            }
            _resources.Clear();
            _validResource = validResource;
            ClearChildren();
            if (_validResource != null)
            {
                _resources.Add(_validResource);
                AddChild(_validResource);
                // Only the valid resource gets an owner; with the default argument its Owner is
                // null.
                _validResource.Owner = owner;
            }
        }

        public WireframeResourceCollection()
            : this(null)
        {
        }

        public WireframeResourceCollection(IViewContext viewContext, params WireframeResource[] resources)
            : this(viewContext, (IEnumerable<WireframeResource>)resources)
        {
        }

        public WireframeResourceCollection(IViewContext viewContext,
            IEnumerable<WireframeResource> resources)
            : base(viewContext)
        {
            // The input is enumerated once into a new list. The parameterless constructors pass an
            // empty params array, so they start empty.
            _resources = new List<WireframeResource>(resources);
            foreach (var rsc in _resources)
            {
                AddChild(rsc);
            }
        }

        /// <summary>
        /// Each of the subdivisionNum results holds fresh clones of all resources. The valid
        /// resource is not carried over. Three resources with the default of 2 gives two
        /// collections of three clones each. Zero returns an empty array, and a negative count
        /// throws.
        /// </summary>
        public WireframeResourceCollection[] Subdivide(int subdivisionNum = 2)
        {
            var subdResults = new WireframeResourceCollection[subdivisionNum];
            for (int i = 0; i < subdResults.Length; ++i)
            {
                subdResults[i] = new WireframeResourceCollection(
                    ViewContext, _resources.Select(rsc => rsc.Clone()));
            }
            return subdResults;
        }

        public WireframeResourceCollection Union(WireframeResourceCollection other)
        {
            return Union(this, other);
        }

        public static WireframeResourceCollection Union(params WireframeResourceCollection[] resourceCollections)
        {
            return Union((IEnumerable<WireframeResourceCollection>)resourceCollections);
        }

        public void UnionWith(params WireframeResourceCollection[] resourceCollections)
        {
            UnionWith((IEnumerable<WireframeResourceCollection>)resourceCollections);
        }

        public void UnionWith(IEnumerable<WireframeResourceCollection> resourceCollections)
        {
            // Inputs are cloned before merging, so the source collections are left untouched. When
            // this collection is among the inputs, its own clones are then found equal to existing
            // entries and dropped.
            var flatList = new List<WireframeResource>();
            foreach (var wrc in resourceCollections)
            {
                flatList.AddRange(wrc.Select(r => r.Clone()));
            }

            // distinct resources
            flatList = flatList.Distinct(WireframeResource.ResourceEqualityComparer.Instance).ToList();

            // A clone equal to an entry already in the list is skipped. Contains scans the list
            // linearly, so the merge takes quadratic time.
            foreach (var rsc in flatList)
            {
                if (!_resources.Contains(rsc,
                       WireframeResource.ResourceEqualityComparer.Instance))
                {
                    _resources.Add(rsc);
                    AddChild(rsc);
                }
            }
        }

        public static WireframeResourceCollection Union(IEnumerable<WireframeResourceCollection> resourceCollections)
        {
            // An empty sequence throws ArgumentException, and so does a null first element. The
            // sequence is enumerated again by UnionWith.
            var first = resourceCollections.FirstOrDefault();
            if (first == null)
            {
                throw new ArgumentException("resourceCollections enumeration is empty!");
            }

            // The result starts empty, takes its view context from the first collection and has no
            // valid resource.
            var resultColl = new WireframeResourceCollection(first.ViewContext);
            resultColl.UnionWith(resourceCollections);
            return resultColl;
        }

        public IEnumerator<WireframeResource> GetEnumerator()
        {
            return _resources.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _resources.GetEnumerator();
        }

        /// <summary>
        /// When a valid resource exists, the copy holds only its clone, with no owner, and other
        /// entries are dropped; otherwise every resource is cloned.
        /// </summary>
        public WireframeResourceCollection Clone()
        {
            if (_validResource == null)
            {
                return new WireframeResourceCollection(ViewContext, _resources.Select(rsc => rsc.Clone()));
            }

            var collection = new WireframeResourceCollection(ViewContext);
            collection.SetValidResource(_validResource.Clone());
            return collection;
        }

        /// <summary>
        /// Produces text like "[a, b (V:a)]", listing the entries and then the valid resource, if
        /// any.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append('[');
            for (int i = 0; i < _resources.Count; ++i)
            {
                sb.Append(_resources[i]);
                if (i < (_resources.Count - 1))
                {
                    sb.Append(", ");
                }
            }
            if (ValidResource != null)
            {
                // Append valid resource
                sb.Append(" (V:");
                sb.Append(ValidResource);
                sb.Append(")");
            }
            sb.Append(']');
            return sb.ToString();
        }

        protected virtual WireframeResourceCollection CreateClone()
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Fills the clone's list and valid-resource reference with the values the duplication
        /// context returns for this collection's fields.
        /// </summary>
        protected virtual void DuplicateInto(WireframeResourceCollection clone, DuplicationContext ctx)
        {
            clone._resources = ctx.Duplicate(_resources);
            clone._validResource = ctx.Duplicate(_validResource);
        }
    }
}
