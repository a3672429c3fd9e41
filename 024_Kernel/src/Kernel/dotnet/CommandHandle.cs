/*
 * Keeps a raw H_ConstructionCommand pointer for Command and its subclasses. Unlike the other
 * handles it declares no Release, so it frees nothing, and equality compares raw addresses.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    public class CommandHandle
    {
        protected unsafe H_ConstructionCommand* pointer;

        public unsafe CommandHandle(H_ConstructionCommand* t)
        {
            pointer = t;
        }

        public virtual unsafe H_ConstructionCommand* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(CommandHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
