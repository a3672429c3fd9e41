/*
 * Holds a raw pointer to a native variable expression list, set at construction. PointersAreEquals
 * compares addresses, so two handles over the same list count as equal.
 */
namespace Kernel.dotnet
{
    public class VariableExpressionListHandle
    {
        protected unsafe H_VariableExpressionList* pointer;

        public unsafe VariableExpressionListHandle(H_VariableExpressionList* t)
        {
            pointer = t;
        }

        public virtual unsafe H_VariableExpressionList* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe bool PointersAreEquals(VariableExpressionListHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
