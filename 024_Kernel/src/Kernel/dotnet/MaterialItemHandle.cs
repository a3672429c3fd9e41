/*
 * Keeps a native material pointer that is never freed here; two handles count as equal when they
 * hold the same address, whatever the material's contents.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native EPD material without owning it.
    /// </summary>
    public class MaterialItemHandle
    {
        protected unsafe H_MaterialItem* pointer;

        public unsafe MaterialItemHandle(H_MaterialItem* t)
        {
            pointer = t;
        }

        public virtual unsafe H_MaterialItem* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(MaterialItemHandle another)
        {
            // another must not be null, since ToPointer is called on it.
            return pointer == another.ToPointer();
        }
    }
}
