/*
 * Abstract base for the two article ends. Subclasses supply Phi and Delta from native code, while
 * the two ortho flags come from int fields held in this managed object.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 17, DefaultLabel = "Article End")]
    public abstract partial class ArticleEnd : Kernel.dotnet.ArticleEndHandle
    {
        public unsafe ArticleEnd(H_ArticleEnd* t) : base(t)
        {
        }

        /// <summary>
        /// Stored as int; the getters below treat any nonzero value, such as 1 or -1, as true.
        /// </summary>
        private int _isOrthoPhi;
        private int _isOrthoDelta;

        [ContextProperty(TranslateID = 20, DefaultLabel = "Phi")]
        public abstract double Phi
        {
            get;
        }

        [ContextProperty(TranslateID = 21, DefaultLabel = "Delta")]
        public abstract double Delta
        {
            get;
        }

        [ContextProperty(TranslateID = 18, DefaultLabel = "Is Ortho Phi")]
        public bool IsOrthoPhi
        {
            // MarshalAs U1 makes the bool marshal as a single byte when it crosses to native code.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _isOrthoPhi != 0;
            }
        }

        [ContextProperty(TranslateID = 19, DefaultLabel = "Is Ortho Delta")]
        public bool IsOrthoDelta
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _isOrthoDelta != 0;
            }
        }
    }
}
