using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native glass configuration without owning it.
    /// </summary>
    public class cgq
    {
        protected unsafe H_GlassConfiguration* pointer;

        public unsafe cgq(H_GlassConfiguration* t)
        {
            pointer = t;
        }

        public virtual unsafe H_GlassConfiguration* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(cgq another)
        {
            return pointer == another.ToPointer();
        }
    }
}
