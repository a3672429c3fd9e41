/*
 * Keeps a raw H_CrossSectionDimensionConfigList pointer for subclasses and compares wrappers by
 * address, not by list contents.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native list of cross-section dimension configurations without owning it.
    /// </summary>
    public class NativeListBase
    {
        protected unsafe H_CrossSectionDimensionConfigList* pointer;

        public unsafe NativeListBase(H_CrossSectionDimensionConfigList* t)
        {
            pointer = t;
        }

        public virtual unsafe H_CrossSectionDimensionConfigList* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(NativeListBase another)
        {
            // The U1 attribute makes the bool one byte when marshalled; a null another throws
            // here.
            return pointer == another.ToPointer();
        }
    }
}
