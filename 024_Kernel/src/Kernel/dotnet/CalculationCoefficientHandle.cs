/*
 * Keeps a raw H_CalculationCoefficient pointer for the CalculationCoefficient wrapper. Release
 * calls Module1.slg and frees 520 bytes only when the pointer is set, then nulls it, so repeating
 * Release does nothing.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    public class CalculationCoefficientHandle
    {
        protected unsafe H_CalculationCoefficient* pointer;

        public unsafe CalculationCoefficientHandle(H_CalculationCoefficient* t)
        {
            pointer = t;
        }

        public virtual unsafe H_CalculationCoefficient* ToPointer()
        {
            return pointer;
        }

        /// <summary>
        /// Frees only this handle's own block; the Currency held by the derived wrapper is released
        /// through its ReleaseComponents.
        /// </summary>
        public virtual unsafe void Release()
        {
            H_CalculationCoefficient* ptr = pointer;
            if (ptr != null)
            {
                Module1.slg(ptr);
                Module1.delete((void*)ptr, 520uL);
            }
            pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(CalculationCoefficientHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
