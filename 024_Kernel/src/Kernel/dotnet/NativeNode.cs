/*
 * Holds a raw H_Node pointer for managed code. Callers can read the pointer back, compare wrappers
 * by address, or free the native object through Release.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    # region Node class
    public class NativeNode
    {
        #region fields
        unsafe protected H_Node* pointer;
        #endregion

        #region Constructor
        unsafe public NativeNode(H_Node* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_Node* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Release
        unsafe public virtual void Release()
        {
            // Module1.spm runs before Module1.delete, and both are skipped when the pointer is
            // null. Clearing the field afterwards makes repeated calls do nothing, and ToPointer
            // then returns null.
            H_Node* p = this.pointer;
            if (p != null)
            {
                Module1.spm(p);

                Module1.delete(p, 221UL);
            }
            this.pointer = null;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeNode another)
        {
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
    #endregion
}
