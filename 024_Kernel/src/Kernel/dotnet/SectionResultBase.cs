using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native minimum and maximum values of a section without owning it.
    /// </summary>
    public class SectionResultBase
    {
        protected unsafe H_SectionMinMaxValues* pointer;

        public unsafe SectionResultBase(H_SectionMinMaxValues* t)
        {
            pointer = t;
        }

        public virtual unsafe H_SectionMinMaxValues* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(SectionResultBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
