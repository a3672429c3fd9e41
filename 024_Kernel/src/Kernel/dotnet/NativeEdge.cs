/*
 * Holds a raw H_Edge pointer for managed code. Callers can read the pointer back, compare wrappers
 * by address, or free the native object through Release.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class NativeEdge
    {
        #region fields
        unsafe protected H_Edge* pointer;
        #endregion

        #region Constructor
        unsafe public NativeEdge(H_Edge* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_Edge* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Release
        unsafe public virtual void Release()
        {
            // Module1.spl runs first and Module1.delete second, and both run only when the pointer
            // is non-null. The field is then cleared, so a second Release does nothing and
            // ToPointer returns null.
            H_Edge* p = this.pointer;
            if (p != null)
            {
                Module1.spl(p);

                Module1.delete(p, 1138UL);
            }
            this.pointer = null;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeEdge another)
        {
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
}
