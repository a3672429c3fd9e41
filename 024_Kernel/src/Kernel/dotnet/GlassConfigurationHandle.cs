/*
 * Keeps a raw H_GlassConfiguration pointer without freeing it; PointersAreEquals is true only when
 * both wrappers give the same address.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native glass configuration without owning it.
    /// </summary>
    public class GlassConfigurationHandle
    {
        protected unsafe H_GlassConfiguration* pointer;

        public unsafe GlassConfigurationHandle(H_GlassConfiguration* t)
        {
            pointer = t;
        }

        public virtual unsafe H_GlassConfiguration* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(GlassConfigurationHandle another)
        {
            // Compares this field with the other's ToPointer result; a null argument throws.
            return pointer == another.ToPointer();
        }
    }
}
