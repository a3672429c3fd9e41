/*
 * Wraps a raw H_UCombination pointer for managed code. The constructor stores the pointer,
 * ToPointer returns it, and PointersAreEquals compares two wrappers by address alone.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class NativeCombination
    {
        #region fields
        unsafe protected H_UCombination* pointer;
        #endregion

        #region Constructor
        unsafe public NativeCombination(H_UCombination* t)
        {
            this.pointer = t;
        }
        #endregion

        #region Virtuals
        unsafe public virtual H_UCombination* ToPointer()
        {
            return pointer;
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool PointersAreEquals(NativeCombination another)
        {
            // Compares addresses, not contents. A null another throws NullReferenceException.
            return ((this.pointer == another.ToPointer()) ? true : false);
        }
        #endregion
    }
}
