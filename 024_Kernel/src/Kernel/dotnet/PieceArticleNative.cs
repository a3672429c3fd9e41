/*
 * Holds a raw native piece article pointer for the PieceArticle wrapper. Release destroys and
 * frees the native article only when the pointer is set, then nulls it, so a second call does
 * nothing; equality compares addresses.
 */
namespace Kernel.dotnet
{
    public class PieceArticleNative
    {
        protected unsafe H_PieceArticle* pointer;

        public unsafe PieceArticleNative(H_PieceArticle* t)
        {
            pointer = t;
        }

        public virtual unsafe H_PieceArticle* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            if (pointer != null)
            {
                WN_PieceArticle.Destroy(pointer);
                HN_Memory.Delete(pointer, 640);
            }
            pointer = null;
        }

        public virtual unsafe bool PointersAreEquals(PieceArticleNative another)
        {
            return pointer == another.ToPointer();
        }
    }
}
