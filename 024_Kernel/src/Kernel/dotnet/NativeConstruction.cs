/*
 * Wraps a raw H_Construction pointer for managed code. The constructor stores the pointer,
 * ToPointer returns it, and PointersAreEquals compares two wrappers by address alone.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    # region Construction class
    public class NativeConstruction
    {
        #region Fields
        unsafe protected H_Construction* pointer;
        #endregion

        #region Constructors

        unsafe public NativeConstruction(H_Construction* t)
        {
            this.pointer = t;
        }
        unsafe public virtual H_Construction* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeConstruction another)
        {
            // Two wrappers around the same native object compare equal. another must not be null.
            return (((this.pointer == another.ToPointer())) ? true : false);
        }
        #endregion
    }
    #endregion
}
