using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native end information of a length part without owning it.
    /// </summary>
    public class EndInfoBase
    {
        protected unsafe H_EndInformation* pointer;

        public unsafe EndInfoBase(H_EndInformation* t)
        {
            pointer = t;
        }

        public virtual unsafe H_EndInformation* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(EndInfoBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
