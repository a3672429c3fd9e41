using System;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling;
using Welnevan.Utils;

namespace Welnevan.AppFwExt.ProjectFramework
{
    /// <summary>
    /// Base implementation for a <see cref="IProjectElementIndex"/>.
    /// </summary>
    /// <typeparam name="TSelf">The concrete class itself.</typeparam>
    /// <typeparam name="TParent">The type of elements for which this index is applicable.</typeparam>
    /// <typeparam name="TChild">The type of elements to be returned by this index.</typeparam>
    [Serializable]
    public abstract class ProjectElementIndexBase<TSelf, TParent, TChild> : 
        IProjectElementIndex, 
        IEquatable<IProjectElementIndex>,
        IDuplicatable
        where TSelf : ProjectElementIndexBase<TSelf, TParent, TChild>
        where TParent : class, ICoreProjectElement
        where TChild : class, ICoreProjectElement
    {
        /// <summary>
        /// Performs the actual <see cref="Equals(TSelf)"/>.
        /// </summary>
        protected abstract bool EqualsImpl(TSelf other);

        /// <summary>
        /// Performs the actual <see cref="FindChild"/> by component-specific means.
        /// </summary>
        protected abstract TChild FindChildImpl(TParent queriedParent);

        /// <summary>
        /// Performs the actual <see cref="IDuplicatable.Duplicate"/> in a type-proper way.
        /// </summary>
        protected abstract TSelf DuplicateImpl(DuplicationContext ctx);

        /// <summary>
        /// See interface documentation
        /// </summary>
        public virtual DualIndexingMode DualIndexingMode
        {
            // This default leaves indexOwner unused in FindChild. Override it to turn on dual
            // lookup.
            get { return DualIndexingMode.NoDualIndexing; }
        }

        /// <summary>
        /// See interface documentation
        /// </summary>
        public bool Equals(IProjectElementIndex other)
        {
            var oth = other as TSelf;
            // The exact runtime type must match, so a subclass of TSelf never equals a TSelf
            // instance. This keeps equality symmetric before EqualsImpl compares fields.
            return oth != null &&
                   GetType() == oth.GetType() &&
                   EqualsImpl(oth);
        }

        /// <summary>
        /// See interface documentation
        /// </summary>
        public ICoreProjectElement FindChild(
            ICoreProjectElement queriedParent,
            IProjectElementLookupContext lookupContext,
            ICoreProjectElement indexOwner = null)
        {
            queriedParent.ArgShouldNotBeNull("queriedParent");

            var p = queriedParent as TParent;
            if (p == null)
            {
                throw new InvalidOperationException(string.Format("Invalid parent: {0}", queriedParent));
            }

            ICoreProjectElement result = null;

            if (DualIndexingMode != ProjectFramework.DualIndexingMode.NoDualIndexing && indexOwner != null)
            {
                // Reached only when dual lookup is on and an owner is given. The owner must be a
                // TChild, or this cast throws.
                result = TryDualLookup(p, lookupContext, (TChild)indexOwner);
                if (DualIndexingMode == ProjectFramework.DualIndexingMode.EnforceDual)
                {
                    // EnforceDual returns the dual result even when it is null, and never falls
                    // back to FindChildImpl.
                    return result;
                }
            }

            // Under AttemptDual a null dual result falls through to the default search. With
            // NoDualIndexing or no owner, only FindChildImpl runs.
            return result ?? FindChildImpl(p);
        }

        /// <summary>
        /// Lookup an element in a dual fashion (<see cref="DualIndexingMode.AttemptDual"/> or <see cref="DualIndexingMode.EnforceDual"/>).
        /// Default implementation yields <c>null</c>.
        /// </summary>
        protected virtual TChild TryDualLookup(TParent queriedParent, IProjectElementLookupContext lookupContext, TChild indexOwner)
        {
            return null;
        }

        /// <summary>
        /// See interface documentation
        /// </summary>
        public bool Equals(TSelf other)
        {
            return other != null && 
                GetType() == other.GetType() && 
                EqualsImpl(other);
        }

        /// <summary>
        /// See interface documentation
        /// </summary>
        public override bool Equals(object obj)
        {
            // Anything that is not an IProjectElementIndex becomes null here, which gives false.
            return Equals(obj as IProjectElementIndex);
        }


        /// <summary>
        /// See interface documentation
        /// </summary>
        public override int GetHashCode()
        {
            // Seeding with the type's hash keeps this consistent with Equals, which treats
            // instances of different types as unequal.
            var hb = new HashCodeBuilder(GetType().GetHashCode());
            GetHashCodeImpl(ref hb);
            return hb.Result;
        }

        /// <summary>
        /// Computes the hash code of the current object. GetType().GetHashCode() is aggregated already.
        /// If no implementation is provided, the GetType().GetHashCode() is returned.
        /// </summary>
        protected virtual void GetHashCodeImpl(ref HashCodeBuilder bld)
        {
        }

        /// <summary>
        /// See interface documentation
        /// </summary>
        public object Duplicate(DuplicationContext ctx)
        {
            return DuplicateImpl(ctx);
        }

        /// <summary>
        /// See interfacce documentation
        /// </summary>
        public static bool operator ==(
            ProjectElementIndexBase<TSelf, TParent, TChild> a,
            ProjectElementIndexBase<TSelf, TParent, TChild> b)
        {
            // The object casts compare references, so this operator does not call itself. The cast
            // of b picks the interface overload, so a null b with a non-null a gives false.
            return ((object)a != null && a.Equals(b)) || ((object)a == null && (object)b == null);
        }

        /// <summary>
        /// See interfacce documentation
        /// </summary>
        public static bool operator !=(
            ProjectElementIndexBase<TSelf, TParent, TChild> a,
            ProjectElementIndexBase<TSelf, TParent, TChild> b)
        {
            return !(a == b);
        }
    }
}
