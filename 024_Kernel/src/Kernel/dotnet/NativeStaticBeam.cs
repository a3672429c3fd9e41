/*
 * Wraps a raw H_StaticBeam pointer for managed code. The constructor stores the pointer, ToPointer
 * returns it, and PointersAreEquals compares two wrappers by address alone.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class NativeStaticBeam
    {
        #region fields
        unsafe protected H_StaticBeam* pointer;
        #endregion

        #region Constructor
        unsafe public NativeStaticBeam(H_StaticBeam* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_StaticBeam* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeStaticBeam another)
        {
            // Equality is by address only. Passing null for another throws NullReferenceException.
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
}
