/*
 * Disposable that holds a Monitor lock on the given object only when needLock is true and releases
 * it on Dispose; with a null object no lock is taken.
 */
using System;

namespace Welnevan.ProductModeling.Utils
{
    public class ConditionalLock : IDisposable
    {
        private readonly object _object;

        public ConditionalLock(object obj, bool needLock)
        {
            _object = (needLock ? obj : null);
            if (_object != null)
            {
                System.Threading.Monitor.Enter(_object);
            }
        }

        public void Dispose()
        {
            if (_object != null)
            {
                System.Threading.Monitor.Exit(_object);
            }
        }
    }
}
