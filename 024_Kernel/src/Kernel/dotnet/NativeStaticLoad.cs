/*
 * Wraps a raw H_StaticLoad pointer for managed code. The constructor stores the pointer, ToPointer
 * returns it, and PointersAreEquals compares two wrappers by address alone.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class NativeStaticLoad
    {
        #region fields
        unsafe protected H_StaticLoad* pointer;
        #endregion

        #region Constructor
        unsafe public NativeStaticLoad(H_StaticLoad* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_StaticLoad* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeStaticLoad another)
        {
            // Equality is by address only. Passing null for another throws NullReferenceException.
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
}
