/*
 * Read-only wrapper over a native calculation coefficient. Numbers come straight from Module1
 * calls, text and price go through two chained calls, and a managed Currency reference, when set,
 * is released separately through ReleaseComponents.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 42, DefaultLabel = "Calculation Coefficient")]
    public class CalculationCoefficient : Kernel.dotnet.CalculationCoefficientHandle
    {
        public unsafe CalculationCoefficient(H_CalculationCoefficient* t) : base(t)
        {
        }

        /// <summary>
        /// Released by ReleaseComponents only when non-null; the base Release does not touch it.
        /// </summary>
        private Currency _currency;

        [ContextProperty(TranslateID = 45, DefaultLabel = "Alternative")]
        public unsafe string Alternative
        {
            get
            {
                return new string(Module1.slu(Module1.slq(pointer)));
            }
        }

        [ContextProperty(TranslateID = 46, DefaultLabel = "Coefficient")]
        public unsafe double Coefficient
        {
            get
            {
                return Module1.slp(pointer);
            }
        }

        [ContextProperty(TranslateID = 47, DefaultLabel = "Margin Coefficient")]
        public unsafe double MarginCoefficient
        {
            get
            {
                return Module1.slo(pointer);
            }
        }

        [ContextProperty(TranslateID = 48, DefaultLabel = "Price Value")]
        public unsafe double PriceValue
        {
            get
            {
                // Two calls: Module1.slm on the pointer, then Module1.sln on its result, returned
                // as a double.
                return Module1.sln(Module1.slm(pointer));
            }
        }

        [ContextProperty(TranslateID = 49, DefaultLabel = "Is Discount")]
        public unsafe bool IsDiscount
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Any nonzero result from Module1.sll, not only 1, gives true.
                return Module1.sll(pointer) != 0;
            }
        }

        /// <summary>
        /// Frees only the Currency; this object's own native block is freed by the inherited
        /// Release.
        /// </summary>
        public virtual void ReleaseComponents()
        {
            Currency currency = _currency;
            if (currency != null)
            {
                currency.Release();
            }
        }
    }
}
