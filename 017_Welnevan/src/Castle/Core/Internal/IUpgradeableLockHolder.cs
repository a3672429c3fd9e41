namespace Castle.Core.Internal
{
    using System;

    /// <summary>
    /// Defines the interface for types that can upgrade
    /// lock holder from shared lock to exclusive lock.
    /// </summary>
    public interface IUpgradeableLockHolder : ILockHolder, IDisposable
    {
        /// <summary>
        /// Upgrades the lock to exclusive lock.
        /// </summary>
        /// <returns>An <see cref="ILockHolder"/> instance
        /// which can be used to downgrade the lock back
        /// to shared lock by <see cref="IDisposable.Dispose"/>ing
        /// the returned <see cref="ILockHolder"/> instance.</returns>
        ILockHolder Upgrade();

        /// <summary>
        /// Upgrades the lock to exclusive lock.
        /// </summary>
        /// <param name="waitForLock">If <c>true</c> blocks until lock
        /// can be acquired otherwise exits immediately</param>
        /// <returns>
        /// An <see cref="ILockHolder"/> instance
        /// which can be used to downgrade the lock back
        /// to shared lock by <see cref="IDisposable.Dispose"/>ing
        /// the returned <see cref="ILockHolder"/> instance.
        /// <para /> <see cref="ILockHolder.LockAcquired"/> is <c>false</c> if 
        /// <paramref name="waitForLock"/> is <c>false</c> and lock could not be 
        /// acquired otherwise <c>true</c>.
        /// </returns>
        ILockHolder Upgrade(bool waitForLock);
    }
}
