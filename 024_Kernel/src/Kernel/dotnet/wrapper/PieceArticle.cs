/*
 * Exposes a native piece article's code, packaging, quantities, weight and surface finish to the
 * context system. Getters read the native object on each call. The exception is the surface finish
 * wrapper, which is built once and kept.
 */
using Kernel.dotnet.context;
using Kernel.dotnet;
using System;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 564, DefaultLabel = "Piece Article")]
    public partial class PieceArticle : PieceArticleNative
    {
        public unsafe PieceArticle(H_PieceArticle* t) : base(t)
        {
        }

        private SurfaceFinish _surfaceFinish;

        [ContextProperty(TranslateID = 2, DefaultLabel = "Code")]
        public String ID
        {
            get
            {
                unsafe
                {
                    // The article code is read from a native wide string and copied into a managed
                    // string.
                    return new String(WN_StdWString.CStr(WN_PieceArticle.GetArticleCode(pointer)));
                }
            }
        }

        [ContextProperty(TranslateID = 565, DefaultLabel = "Package Unit")]
        public int PackageUnit
        {
            get
            {
                unsafe
                {
                    return WN_PieceArticle.GetPackageUnit(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public int Quantity
        {
            get
            {
                unsafe
                {
                    // Returns the rounded count from native code; ExactQuantity below gives the
                    // unrounded value, and the two can differ.
                    return WN_PieceArticle.GetRoundQuantity(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 566, DefaultLabel = "Exact Quantity")]
        public double ExactQuantity
        {
            get
            {
                unsafe
                {
                    return WN_PieceArticle.GetExactQuantity(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 567, DefaultLabel = "Weight Per Unit")]
        public double WeightPerUnit
        {
            get
            {
                unsafe
                {
                    return WN_PieceArticle.GetWeightPerUnit(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 71, DefaultLabel = "Surface Finish")]
        public SurfaceFinish SurfaceFinish
        {
            get
            {
                if (_surfaceFinish == null)
                {
                    unsafe
                    {
                        // Wraps the native surface finish pointer on first read; later reads
                        // return the same wrapper.
                        _surfaceFinish = new SurfaceFinish(WN_PieceArticle.GetSurfaceFinish(pointer));
                    }
                }
                return _surfaceFinish;
            }
        }
    }
}
