/*
 * Base for resources attached to a wireframe owner. Equality is left to each subclass, and hashing
 * uses only the runtime type. The nested comparer checks the type before calling Equals, which is
 * how collections remove duplicate resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe
{
    public abstract class WireframeResource : ProjectElement, IEquatable<WireframeResource>
    {
        [Serialization.Attributes.Ref]
        public IWireframeResourceOwner Owner { get; protected internal set; }

        protected WireframeResource() : this(null)
        {
        }

        protected WireframeResource(IViewContext viewContext) : base(viewContext)
        {
        }

        /// <summary>
        /// All instances of one type share a hash code. This stays consistent with the comparer,
        /// because resources it calls equal must have the same type.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
        }

        public abstract bool Equals(WireframeResource other);

        internal class ResourceEqualityComparer : IEqualityComparer<WireframeResource>
        {
            public static readonly ResourceEqualityComparer Instance = new ResourceEqualityComparer();

            public bool Equals(WireframeResource x, WireframeResource y)
            {
                // The type test runs first, so a subclass's Equals only receives instances of its
                // own type. A null x throws.
                return x.GetType() == y.GetType() && x.Equals(y);
            }

            public int GetHashCode(WireframeResource obj)
            {
                return obj.GetHashCode();
            }
        }

        public abstract WireframeResource Clone();
    }
}
