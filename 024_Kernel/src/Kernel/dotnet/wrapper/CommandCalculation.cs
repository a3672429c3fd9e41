/*
 * Command wrapper for a construction calculation: it keeps the base command pointer and offers a
 * private accessor that views that pointer as the calculation type.
 */
namespace Kernel.dotnet.wrapper
{
	using System.Collections.Generic;

	[ContextClass(TranslateID = 53, DefaultLabel = "Command Calculation")]
	public unsafe class CommandCalculation : Command
	{
		public unsafe CommandCalculation(H_ConstructionCommand* t) : base(t)
		{
		}

        #region AutoCG
        private List<CostHour> _costsHours = null;

      

        #region Pointeur
        private H_ConstructionCalculation* CommandCalculationPointer()
        {
            return (H_ConstructionCalculation*)pointer;
        }
        #endregion Pointeur
        #endregion
    }
}
