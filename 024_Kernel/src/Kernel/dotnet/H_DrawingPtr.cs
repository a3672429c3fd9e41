using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Owns a native drawing; Release frees it.
    /// </summary>
    public class H_DrawingPtr
    {
        protected unsafe H_Drawing* pointer;

        public unsafe H_DrawingPtr(H_Drawing* t)
        {
            pointer = t;
        }

        public virtual unsafe H_Drawing* ToPointer()
        {
            return pointer;
        }

        /// <summary>
        /// Frees what the drawing built for a report, and keeps the drawing.
        /// </summary>
        public virtual unsafe void ReleaseComponents()
        {
            if (pointer != null)
            {
                Module1.Drawing_ReleaseComponents(pointer);
            }
        }

        public virtual unsafe void Release()
        {
            if (pointer != null)
            {
                Module1.Drawing_Release(pointer);
                pointer = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(H_DrawingPtr another)
        {
            return pointer == another.ToPointer();
        }
    }
}
