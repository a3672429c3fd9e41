namespace Castle.Core.Internal
{
    using System;

    /// <summary>
    /// Defines the interface for types that hold lock.
    /// </summary>
    public interface ILockHolder : IDisposable
    {
        /// <summary>
        /// Returns true if the lock was acquired.
        /// </summary>
        /// <value></value>
        bool LockAcquired { get; }
    }
}
