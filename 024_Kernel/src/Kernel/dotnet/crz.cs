using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native EPD material without owning it.
    /// </summary>
    public class crz
    {
        protected unsafe H_MaterialItem* pointer;

        public unsafe crz(H_MaterialItem* t)
        {
            pointer = t;
        }

        public virtual unsafe H_MaterialItem* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(crz another)
        {
            return pointer == another.ToPointer();
        }
    }
}
