using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Holds a raw native change pointer. It does not free the pointer on its own; nothing is
    /// released until Release is called.
    /// </summary>
    public class ChangeHandle
    {
        protected unsafe HP_Change* pointer;

        public unsafe ChangeHandle(HP_Change* t)
        {
            this.pointer = t;
        }

        /// <summary>
        /// <para>Holt einen Pointer, in den alle Modifikationen geschrieben sind.</para>
        /// </summary>
        public virtual unsafe HP_Change* ToPointer()
        {
            return this.pointer;
        }

        /// <summary>
        /// Methode zur Freigabe des Pointers
        /// </summary>
        public virtual unsafe void Release()
        {
            // Resetting the pointer to null after freeing makes a second Release do nothing, which
            // avoids a double free.
            if (this.pointer != null)
            {
                // The object is torn down before its memory is freed. Reversing the order would
                // run the teardown on memory that is already freed.
                DllAccess.HP_Change_DeConstruct(this.pointer);
                DllAccess.HP_Change_Free(this.pointer);
                this.pointer = (HP_Change*)0;
            }
        }

        /// <summary>
        /// <para>Überprüft, ob die Pointer auf dasselbe Element zeigen.</para>
        /// </summary>
        [return:MarshalAs(UnmanagedType.Bool)]
        public virtual unsafe bool PointersAreEquals(ChangeHandle another)
        {
            return this.pointer == (another.ToPointer());
        }
    }
}
