using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native wind and snow result of a direction without owning it.
    /// </summary>
    public class DirectionResultBase
    {
        protected unsafe H_WindAndSnowResultsDirection* pointer;

        public unsafe DirectionResultBase(H_WindAndSnowResultsDirection* t)
        {
            pointer = t;
        }

        public virtual unsafe H_WindAndSnowResultsDirection* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(DirectionResultBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
