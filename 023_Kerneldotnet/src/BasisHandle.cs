using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Holds a raw native pointer with explicit release. The DeConstruct-then-Free order and the
    /// reset to null in Release follow the same pattern as ChangeHandle.
    /// </summary>
    public class BasisHandle
    {
        protected unsafe HP_Basis* pointer;

        public unsafe BasisHandle(HP_Basis* t)
        {
            this.pointer = t;
        }

        /// <summary>
        /// <para>Holt einen Pointer, in den alle Modifikationen geschrieben sind.</para>
        /// </summary>
        public virtual unsafe HP_Basis* ToPointer()
        {
            return this.pointer;
        }

        /// <summary>
        /// Methode zur Freigabe des Pointers
        /// </summary>
        public virtual unsafe void Release()
        {
            if (this.pointer != null)
            {
                // Teardown must come before freeing, and the pointer is set to null so a repeated
                // Release does nothing.
                DllAccess.HP_Basis_DeConstruct(this.pointer);
                DllAccess.HP_Basis_Free(this.pointer);
                this.pointer = (HP_Basis*)0;
            }
        }

        /// <summary>
        /// <para>Überprüft, ob die Pointer auf dasselbe Element zeigen.</para>
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        public virtual unsafe bool PointersAreEquals(BasisHandle another)
        {
            return this.pointer == (another.ToPointer());
        }
    }
}
