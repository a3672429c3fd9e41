/*
 * Wraps a raw pointer to a native edge type. PointersAreEquals compares addresses only and throws
 * on a null argument.
 */
namespace Kernel.dotnet
{
    public class EdgeTypeHandle
    {
        protected unsafe HP_EdgeType* pointer;

        public unsafe EdgeTypeHandle(HP_EdgeType* t)
        {
            pointer = t;
        }

        public virtual unsafe HP_EdgeType* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe bool PointersAreEquals(EdgeTypeHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
