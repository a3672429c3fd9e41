/*
 * Holds a raw H_Variable pointer for managed code. Callers can read the pointer back, compare
 * wrappers by address, or free the native object through Release.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class NativeVariable
    {
        #region fields
        unsafe protected H_Variable* pointer;
        #endregion

        #region Constructor
        unsafe public NativeVariable(H_Variable* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_Variable* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Release
        unsafe public virtual void Release()
        {
            // Module1.sqy runs before Module1.delete, and both are skipped when the pointer is
            // null. Clearing the field afterwards makes repeated calls do nothing, and ToPointer
            // then returns null.
            H_Variable* p = this.pointer;
            if (p != null)
            {
                Module1.sqy(p);

                Module1.delete(p, 96UL);
            }
            this.pointer = null;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeVariable another)
        {
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
}
