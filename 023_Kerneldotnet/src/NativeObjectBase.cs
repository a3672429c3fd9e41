/*
 * Keeps a raw H_CrossSectionDimensionConfig pointer for subclasses, which may override ToPointer,
 * and compares wrappers by address.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native cross-section dimension configuration without owning it.
    /// </summary>
    public class NativeObjectBase
    {
        protected unsafe H_CrossSectionDimensionConfig* pointer;

        public unsafe NativeObjectBase(H_CrossSectionDimensionConfig* t)
        {
            pointer = t;
        }

        public virtual unsafe H_CrossSectionDimensionConfig* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(NativeObjectBase another)
        {
            // Uses the other wrapper's ToPointer but this field directly, so an override counts
            // only on the other side.
            return pointer == another.ToPointer();
        }
    }
}
