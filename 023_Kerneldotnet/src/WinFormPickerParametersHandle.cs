using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Holds a native parameters pointer with no Release method, so this wrapper never frees it.
    /// </summary>
    public class WinFormPickerParametersHandle
    {
        protected unsafe IH_WinFormPickerParameters* pointer;

        public unsafe WinFormPickerParametersHandle(IH_WinFormPickerParameters* t)
        {
            this.pointer = t;
        }

        /// <summary>
        /// <para>Holt einen Pointer, in den alle Modifikationen geschrieben sind.</para>
        /// </summary>
        public virtual unsafe IH_WinFormPickerParameters* ToPointer()
        {
            return this.pointer;
        }

        /// <summary>
        /// <para>Überprüft, ob die Pointer auf dasselbe Element zeigen.</para>
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        public virtual unsafe bool PointersAreEquals(WinFormPickerParametersHandle another)
        {
            return this.pointer == (another.ToPointer());
        }
    }
}
