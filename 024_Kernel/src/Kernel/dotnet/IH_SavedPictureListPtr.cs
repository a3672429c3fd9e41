/*
 * Holds the address of a native saved-picture list and frees it through Module1 on Release.
 * ToPointer hands out the same address. Equality compares addresses only, never the list contents.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Owns a native list of saved pictures of a drawing; Release frees it.
    /// </summary>
    public class IH_SavedPictureListPtr
    {
        protected unsafe IH_SavedPictureList* pointer;

        public unsafe IH_SavedPictureListPtr(IH_SavedPictureList* t)
        {
            pointer = t;
        }

        public virtual unsafe IH_SavedPictureList* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            // Nulling the pointer after the free makes a second Release do nothing, so the list is
            // freed at most once; after that, ToPointer returns null.
            if (pointer != null)
            {
                Module1.SavedPictureList_Release(pointer);
                pointer = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(IH_SavedPictureListPtr another)
        {
            return pointer == another.ToPointer();
        }
    }
}
