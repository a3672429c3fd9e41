using System;

namespace Kernel.dotnet
{
    /// <summary>
    /// Ideal order length settings of a profile group, reached through a length part.
    /// </summary>
    public class HN_ProfileGroupIdealOrderLengthPtr : ProfileGroupIdealOrderHandle
    {
        public unsafe HN_ProfileGroupIdealOrderLengthPtr(IntPtr t) : base((H_ProfileGroupIdealOrderLength*)t.ToPointer())
        {
        }
    }
}
