using System;

namespace Welnevan.MathF.Transformations
{
    /// <summary>
    /// The base of the 2-D and 3-D transforms: whether it is the identity, its inverse, and a
    /// Changed event that the mutable transforms raise when one of their values is set (chains
    /// and scene nodes listen to it).
    /// </summary>
    [Serializable]
    public abstract class Transform
    {
        [field: NonSerialized]
        public event Action<Transform> Changed;

        public abstract bool IsIdentity { get; }

        public abstract Transform Inverse { get; }

        /// <summary>
        /// A cheap test that may answer false for an identity; by default the exact IsIdentity.
        /// </summary>
        public virtual bool GetHintIsIdentity()
        {
            return IsIdentity;
        }

        protected void NotifyChanged()
        {
            Changed?.Invoke(this);
        }
    }
}
