using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Unlike the other handles, this one has no Release. Whoever created the native article must
    /// free it through another path.
    /// </summary>
    public class PieceArticleHandle
    {
        protected unsafe HP_PieceArticle* pointer;

        public unsafe PieceArticleHandle(HP_PieceArticle* t)
        {
            this.pointer = t;
        }

        /// <summary>
        /// <para>Holt einen Pointer, in den alle Modifikationen geschrieben sind.</para>
        /// </summary>
        public virtual unsafe HP_PieceArticle* ToPointer()
        {
            return this.pointer;
        }

        /// <summary>
        /// <para>Überprüft, ob die Pointer auf dasselbe Element zeigen.</para>
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        public virtual unsafe bool PointersAreEquals(PieceArticleHandle another)
        {
            return this.pointer == (another.ToPointer());
        }
    }
}
