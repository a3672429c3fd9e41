/*
 * Wraps a raw H_StaticsObject pointer for managed code. The constructor stores the pointer,
 * ToPointer returns it, and PointersAreEquals compares two wrappers by address alone.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class NativeStaticsObject
    {
        #region fields
        unsafe protected H_StaticsObject* pointer;
        #endregion

        #region Constructor
        unsafe public NativeStaticsObject(H_StaticsObject* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_StaticsObject* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeStaticsObject another)
        {
            // Two wrappers around the same native object compare equal. another must not be null.
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
}
