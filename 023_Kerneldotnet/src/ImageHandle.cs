using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Owns a native image pointer until Release frees it. Each release step runs at most once,
    /// because the pointer is set to null afterwards.
    /// </summary>
    public class ImageHandle
    {
        protected unsafe H_Image* pointer;

        public unsafe ImageHandle(H_Image* t)
        {
            this.pointer = t;
        }

        /// <summary>
        /// <para>Holt einen Pointer, in den alle Modifikationen geschrieben sind.</para>
        /// </summary>
        public virtual unsafe H_Image* ToPointer()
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
                // Teardown runs before freeing, and the null reset makes a repeated Release
                // harmless.
                DllAccess.HP_Image_DeConstruct(this.pointer);
                DllAccess.HP_Image_Free(this.pointer);
                this.pointer = (H_Image*)0;
            }
        }

        /// <summary>
        /// <para>Überprüft, ob die Pointer auf dasselbe Element zeigen.</para>
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        public virtual unsafe bool PointersAreEquals(ImageHandle another)
        {
            return this.pointer == (another.ToPointer());
        }
    }
}
