/*
 * Hands out increasing integer ids from one counter; Reset sets it back to zero, and Raise can
 * only move it upward.
 */
using System;
using System.Linq;
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe
{
    public class IdProvider
    {
        #region fields

        private int _autoIncremental = 0;

        #endregion

        #region methods

        /// <summary>
        /// Increments before returning, so the first id after construction or Reset is 1.
        /// </summary>
        public int NewId()
        {
            ++_autoIncremental;
            return _autoIncremental;
        }

        public void Reset()
        {
            _autoIncremental = 0;
        }

        /// <summary>
        /// Example: with the counter at 3, Raise(7) makes the next id 8, while Raise(2) leaves it
        /// at 3 and the next id is 4.
        /// </summary>
        public void Raise(int i)
        {
            _autoIncremental = System.Math.Max(i, _autoIncremental);
        }

        #endregion
    }
}
