/*
 * Keeps a raw H_ArticleAdditionalTimes pointer for managed wrappers. Release hands it to
 * Module1.delete with size 48, with no type-specific call first, and then nulls the field.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    public class ArticleAdditionalTimeHandle
    {
        protected unsafe H_ArticleAdditionalTimes* pointer;

        public unsafe ArticleAdditionalTimeHandle(H_ArticleAdditionalTimes* t)
        {
            pointer = t;
        }

        public virtual unsafe H_ArticleAdditionalTimes* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            Module1.delete((void*)pointer, 48uL);
            pointer = null;
        }

        /// <summary>
        /// True only when both handles point at the same native block; passing a null handle throws
        /// NullReferenceException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(ArticleAdditionalTimeHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
