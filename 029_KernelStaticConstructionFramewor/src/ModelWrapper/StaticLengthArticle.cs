/*
 * Gives managed code property access to a native length article and holds a scene for it.
 * Initialize stores the article pointer and title and then calls RefreshScene; every property
 * reads or writes the native article through that pointer and falls back to 0 or a no-op while it
 * is null. Dispose deconstructs and deletes the native scene and does not touch the article
 * pointer.
 */
#region 名前空間

using Kernel.dotnet;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using System;
using System.Runtime.InteropServices;

#endregion

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    unsafe public partial class StaticLengthArticle: IDisposable
    {
        #region Private Variablen

        HP_LengthArticle* _lengthArticle = null;

        private string _title;

        HN_Scene _scene;
        NativeScene* _nativeScene;

        #endregion

        #region Constructors / Destructors

        #region IDisposable Support
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Both branches end in CallNativeDestructorInternal, so the disposing flag does not
            // change what is freed.
            if (disposing)
            {
                CallNativeDestructor();
            }
            else
            {
                CallNativeDestructorInternal();
            }
        }

        /// <summary>
        /// RefreshScene runs last so it sees the newly stored article and title.
        /// </summary>
        internal void Initialize(HP_LengthArticle* lengthArticle, string title)
        {
            this._lengthArticle = lengthArticle;
            this._title = title;

            RefreshScene();
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private void CallNativeDestructor()
        {
            CallNativeDestructorInternal();
        }

        private void CallNativeDestructorInternal()
        {
            if (_nativeScene != null)
            {
                _nativeScene->Deconstruct();
                _nativeScene->Delete();
            }
        }
        #endregion

        #region Wrapped Methods

        /// <summary>
        /// Returns the raw pointer for native calls such as the default-value setup in
        /// LengthArticleHelper; it is null until Initialize runs.
        /// </summary>
        internal HP_LengthArticle* GetArticle()
        {
            return _lengthArticle;
        }


        public HN_Scene GetScene()
        {
            return _scene;
        }

        #endregion

        #region Properties

        public string Title
        {
            get{
                // A null title is reported as an empty string, so callers never get null.
                if (_title == null)
                    return "";
                return _title;
            }
        }


        /// <summary>
        /// Returns 0 when no article is set, so 0 cannot tell a missing article from a stored
        /// material 0.
        /// </summary>
        public int Material
        {
            get
            {
                if (_lengthArticle != null) {
                    return _lengthArticle->GetMaterial();
                }

                return 0;
            }
            set
            {
                if (_lengthArticle != null) {
                    // The cast keeps only the low byte in an unchecked context, so for example 300
                    // becomes 44.
                    _lengthArticle->SetMaterial((byte)value);
                }
            }
        }

        public double Section
        {
            get{
                if (_lengthArticle != null) {
                    // The parameter list hands back a pointer to its value, which is dereferenced
                    // here; the setter writes through SetParameter instead.
                    return *(_lengthArticle->GetParameterList()->GetParameter());
                }
                return 0;
            }
            set
            {
                if (_lengthArticle != null) {
                    _lengthArticle->GetParameterList()->SetParameter(value);
                }
            }
        }

        /// <summary>
        /// IX, IY, WX and WY follow one pattern: the getter dereferences the pointer the native
        /// getter returns and yields 0 without an article, and the setter is skipped without one.
        /// </summary>
        public double IX
        {
            get{
                if (_lengthArticle != null) {
                    return *(_lengthArticle->GetIx());
                }
                return 0;
            }
            set
            {
                if (_lengthArticle != null) {
                    _lengthArticle->SetIx(value);
                }
            }
        }

        public double IY
        {
            get{
                if (_lengthArticle != null) {
                    return *(_lengthArticle->GetIy());
                }
                return 0;
            }
            set
            {
                if (_lengthArticle != null) {
                    _lengthArticle->SetIy(value);
                }
            }
        }

        public double WX
        {
            get
            {
                if (_lengthArticle != null) {
                    return *(_lengthArticle->GetWx());
                }
                return 0;
            }
            set
            {
                if (_lengthArticle != null) {
                    _lengthArticle->SetWx(value);
                }
            }
        }

        public double WY
        {
            get
            {
                if (_lengthArticle != null) {
                    return *(_lengthArticle->GetWy());
                }
                return 0;
            }
            set
            {
                if (_lengthArticle != null) {
                    _lengthArticle->SetWy(value);
                }
            }
        }
        #endregion
    }
}
