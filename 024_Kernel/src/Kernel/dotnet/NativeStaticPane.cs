/*
 * Holds a raw H_StaticPane pointer for managed code. Callers can read the pointer back, compare
 * wrappers by address, or free the native object through Release.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class NativeStaticPane
    {
        #region fields
        unsafe protected H_StaticPane* pointer;
        #endregion

        #region Constructor
        unsafe public NativeStaticPane(H_StaticPane* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_StaticPane* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Release
        unsafe public virtual void Release()
        {
            // Module1.spj runs before Module1.delete, and both are skipped when the pointer is
            // null. Clearing the field afterwards makes repeated calls do nothing, and ToPointer
            // then returns null.
            H_StaticPane* p = this.pointer;
            if (p != null)
            {
                Module1.spj(p);

                Module1.delete(p, 136UL);
            }
            this.pointer = null;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeStaticPane another)
        {
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
}
