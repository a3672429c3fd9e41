/*
 * Keeps a raw H_ArticleEnd pointer for the ArticleEnd wrappers. Release hands it to Module1.delete
 * with size 24 and then clears it, and equality compares raw addresses.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    public class ArticleEndHandle
    {
        protected unsafe H_ArticleEnd* pointer;

        public unsafe ArticleEndHandle(H_ArticleEnd* t)
        {
            pointer = t;
        }

        public virtual unsafe H_ArticleEnd* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            Module1.delete((void*)pointer, 24uL);
            pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(ArticleEndHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
