/*
 * Wraps a native beam load case so managed code can hold it, read its case id and hand the pointer
 * back to native calls. The wrapper keeps the pointer returned by H_BeamLoadCase.New, and both
 * Dispose and FromLoad tear that object down with Deconstruct followed by Delete.
 */
#region 名前空間

using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

using System;

#endregion

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    unsafe public class StaticBeamLoadCase: IDisposable
    {
        private H_BeamLoadCase* _nativeLoadCase;

        public StaticBeamLoadCase(H_BeamLoadCase* load)
        {
            _nativeLoadCase = H_BeamLoadCase.New(load);
        }

        #region IDisposable Support

        private void CallNativeDestructor()
        {
            if (_nativeLoadCase != null)
            {
                _nativeLoadCase->Deconstruct();
                _nativeLoadCase->Delete();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CallNativeDestructor();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


        #region Native Functions

        public H_BeamLoadCase *ToNative()
        {
            return _nativeLoadCase;
        }

        /// <summary>
        /// Frees the current native object first, then stores a new one built by H_BeamLoadCase.New
        /// from the other wrapper's pointer.
        /// </summary>
        public void FromLoad(StaticBeamLoadCase load)
        {
            if (_nativeLoadCase != null)
            {
                _nativeLoadCase->Deconstruct();
                _nativeLoadCase->Delete();
            }
            _nativeLoadCase = H_BeamLoadCase.New(load._nativeLoadCase);
        }

        #endregion


        #region Transfere native object to managed object

        /// <summary>
        /// Read straight from the native object on every access.
        /// </summary>
        public int CaseId => _nativeLoadCase->GetCaseId();

        #endregion
    }


}
