/*
 * Keeps a raw H_BeamLoad pointer for subclasses and compares wrappers by the address they hold,
 * never by the load's values.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native beam load without owning it.
    /// </summary>
    public class BeamLoadHandle
    {
        protected unsafe H_BeamLoad* pointer;

        public unsafe BeamLoadHandle(H_BeamLoad* t)
        {
            pointer = t;
        }

        public virtual unsafe H_BeamLoad* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(BeamLoadHandle another)
        {
            // A null another throws NullReferenceException here.
            return pointer == another.ToPointer();
        }
    }
}
