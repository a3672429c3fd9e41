/*
 * Holds a raw native length-article pointer for interop. Equality compares pointer addresses, so
 * two wrappers match only when they wrap the same native object.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class LengthArticleBase
    {
        protected unsafe H_LengthArticle* pointer;

        public unsafe LengthArticleBase(H_LengthArticle* t)
        {
            pointer = t;
        }

        public virtual unsafe H_LengthArticle* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(LengthArticleBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
