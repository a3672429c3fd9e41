using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native wind and snow result of a zone without owning it.
    /// </summary>
    public class ZoneResultBase
    {
        protected unsafe H_WindAndSnowResultsZone* pointer;

        public unsafe ZoneResultBase(H_WindAndSnowResultsZone* t)
        {
            pointer = t;
        }

        public virtual unsafe H_WindAndSnowResultsZone* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(ZoneResultBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
