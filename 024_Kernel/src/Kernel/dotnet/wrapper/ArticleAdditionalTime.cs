/*
 * Read-only wrapper over a native additional-time record; each property calls Module1 on the
 * handle's pointer when it is read.
 */
using System;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 12, DefaultLabel = "Article Additional Time")]
    public class ArticleAdditionalTime : Kernel.dotnet.ArticleAdditionalTimeHandle
    {
        public unsafe ArticleAdditionalTime(H_ArticleAdditionalTimes* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 13, DefaultLabel = "Cost Type")]
        public unsafe string CostType
        {
            get
            {
                // The result of Module1.six goes to Module1.siy, and new string copies what siy
                // returns, so each read yields a fresh string.
                return new string(Module1.siy(Module1.six(pointer)));
            }
        }

        [ContextProperty(TranslateID = 14, DefaultLabel = "Number")]
        public unsafe int Number
        {
            get
            {
                // Module1.siw yields a pointer whose int target is read at the time of the call,
                // not cached.
                return *Module1.siw(pointer);
            }
        }

        [ContextProperty(TranslateID = 15, DefaultLabel = "Time per piece")]
        public unsafe double TimePerPiece
        {
            get
            {
                // TimePerPiece and TimePerMeter come back from sit and siu as doubles, with no
                // conversion here.
                return Module1.sit(pointer);
            }
        }

        [ContextProperty(TranslateID = 16, DefaultLabel = "Time per meter")]
        public unsafe double TimePerMeter
        {
            get
            {
                return Module1.siu(pointer);
            }
        }
    }
}
