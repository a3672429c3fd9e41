using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native edge information of an infill without owning it.
    /// </summary>
    public class EdgeInfoBase
    {
        protected unsafe H_InfillEdgeInfo* pointer;

        public unsafe EdgeInfoBase(H_InfillEdgeInfo* t)
        {
            pointer = t;
        }

        public virtual unsafe H_InfillEdgeInfo* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(EdgeInfoBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
