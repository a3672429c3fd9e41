/*
 * Read-only wrapper over a native currency; two format settings are read through Module1 on each
 * access.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 128, DefaultLabel = "Currency")]
    public class Currency : Kernel.dotnet.CurrencyHandle
    {
        public unsafe Currency(H_Currency* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 131, DefaultLabel = "Numbers after decimal")]
        public unsafe int NumbersAfterDecimal
        {
            get
            {
                return *Module1.ssc(pointer);
            }
        }

        [ContextProperty(TranslateID = 132, DefaultLabel = "Is symbol prefix?")]
        public unsafe bool IsSymbolPrefix
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // True only when the chained Module1.ssd then Module1.sse call returns exactly 1;
                // 0, 2 or any other value gives false.
                return Module1.sse(Module1.ssd(pointer)) == 1;
            }
        }
    }
}
