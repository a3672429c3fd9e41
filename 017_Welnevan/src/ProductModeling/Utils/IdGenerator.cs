/*
 * Returns increasing ids by atomic increment; since the counter starts at 1, the first id is 2.
 */
using System.Threading;

namespace Welnevan.ProductModeling.Utils
{
    public static class IdGenerator
    {
        private static int _idCounter = 1;

        public static int GenerateId()
        {
            return Interlocked.Increment(ref _idCounter);
        }
    }
}
