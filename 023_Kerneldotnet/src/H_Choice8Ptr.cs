/*
 * Wraps a native H_Choice8 pointer. Choice8Handle stores the pointer, hands it out, compares it by
 * address and frees it, and H_Choice8Ptr.Create builds a new native object from a database id
 * handle. Nothing here frees the native memory on its own, so Release has to be called once the
 * wrapper is no longer needed.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class Choice8Handle
    {
        protected unsafe H_Choice8* pointer;

        public unsafe Choice8Handle(H_Choice8* t)
        {
            this.pointer = t;
        }

        /// <summary>
        /// <para>Holt einen Pointer, in den alle Modifikationen geschrieben sind.</para>
        /// </summary>
        public virtual unsafe H_Choice8* ToPointer()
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
                // The native destructor runs before the memory is freed, and the pointer is then
                // nulled, so a second Release call does nothing.
                DllAccess.H_Choice8_DeConstruct(this.pointer);
                DllAccess.H_Choice8_Free(this.pointer);
                this.pointer = (H_Choice8*)0;
            }
        }

        /// <summary>
        /// <para>Überprüft, ob die Pointer auf dasselbe Element zeigen.</para>
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        public virtual unsafe bool PointersAreEquals(Choice8Handle another)
        {
            return this.pointer == (another.ToPointer());
        }
    }
    public class H_Choice8Ptr : Choice8Handle
    {
        public unsafe H_Choice8Ptr(H_Choice8* t) : base(t)
        {
        }

        public static unsafe H_Choice8Ptr Create(H_DbIdPtr dbId)
        {
            H_Choice8* pChoice8 = DllAccess.H_Choice8_Create(dbId.ToPointer());
            return new H_Choice8Ptr(pChoice8);
        }
    }
}
