/*
 * Keeps a raw H_BeamLoadCase pointer. Release, only when the pointer is non-null, first calls
 * Module1.slb and then frees a 48-byte block; it clears the field in every case.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    public class BeamLoadCaseHandle
    {
        protected unsafe H_BeamLoadCase* pointer;

        public unsafe BeamLoadCaseHandle(H_BeamLoadCase* t)
        {
            pointer = t;
        }

        public virtual unsafe H_BeamLoadCase* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            H_BeamLoadCase* ptr = pointer;
            if (ptr != null)
            {
                Module1.slb(ptr);
                Module1.delete((void*)ptr, 48uL);
            }
            pointer = null;
        }

        /// <summary>
        /// Identity check on the native address, so two released handles both hold null and compare
        /// equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(BeamLoadCaseHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
