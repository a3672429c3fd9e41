/*
 * Exposes a native length article to the report context. Length and Quantity read the native
 * object on every access, while SurfaceFinish builds its wrapper once and caches it.
 */
using System.Collections.Concurrent;
using static NativeMethods;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 906, DefaultLabel = "Length Article")]
    public partial class LengthArticle : LengthArticleBase
    {
        public unsafe LengthArticle(H_LengthArticle* t) : base(t)
        {
        }


        private SurfaceFinish _surfaceFinish;

        [ContextProperty(TranslateID = 451, DefaultLabel = "Length")]
        public unsafe double Length {
            get {

                return sxr(pointer);
            }
        }

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public unsafe int Quantity {
            get {

                return sxq(pointer);
            }
        }

        [ContextProperty(TranslateID = 221, DefaultLabel = "Surface finish")]
        public unsafe SurfaceFinish SurfaceFinish {
            get {

                // The wrapper is created only when sxs returns non-null. While sxs keeps returning
                // null, each read queries it again and returns null.
                if (_surfaceFinish == null && sxs(pointer) != null)
                {
                    _surfaceFinish = new SurfaceFinish(sxs(pointer) );
                }
                return _surfaceFinish;
            }
        }
    }
}
