/*
 * Holds a native treatment-information pointer for the wrapper subclass. It has no Release, and
 * PointersAreEquals reports whether two wrappers share one native address.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class TreatmentInformationBase
    {
        protected unsafe H_TreatmentInformation* pointer;
        
        public unsafe TreatmentInformationBase(H_TreatmentInformation* t)
        {
            pointer = t;
        }
        public virtual unsafe H_TreatmentInformation* ToPointer()
        {
            return pointer;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(TreatmentInformationBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
