/*
 * Owns a native wind and snow results object for managed code, creating an empty one when given
 * null and otherwise keeping the result of Duplicate on the passed object rather than the argument
 * itself. Native hands out the held pointer; Dispose deconstructs and deletes it.
 */
#region 名前空間

using System;

using System.Runtime.InteropServices;

#endregion

namespace Kernel.StaticConstruction.FrameworkHelper {
    public unsafe class StaticWindAndSnowResults: IDisposable
    {
        #region Private variables

        private HWindAndSnowResults* _windAndSnowResults;
        #endregion

        #region Constructors / Destructors

        public StaticWindAndSnowResults(HWindAndSnowResults *windAndSnowResults)
        {
            if (windAndSnowResults == null)
            {
                _windAndSnowResults = HWindAndSnowResults.New();
            }
            else
            {
                _windAndSnowResults = windAndSnowResults->Duplicate();
            }
        }

        #region IDisposable Support

        private void CallNativeDestructor()
        {
            if (_windAndSnowResults != null)
            {
                _windAndSnowResults->Deconstruct();
                _windAndSnowResults->Delete();
                // Nulling the field makes a second Dispose a no-op and makes Native return null
                // afterwards.
                _windAndSnowResults = null;
            }
        }

        /// <summary>
        /// Only an explicit Dispose frees the native object; the false path leaves it in place.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                CallNativeDestructor();
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion

        #region Wrapped methods
        public HWindAndSnowResults* Native()
        {
            return _windAndSnowResults;
        }
        #endregion
    }
}
