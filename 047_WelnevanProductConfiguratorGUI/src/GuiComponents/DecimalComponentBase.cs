/*
 * Extends a parameter-bound component with one integer, Decimal, which is set in the constructor
 * and read-only from outside. Duplication copies the base data first and then Decimal from the
 * original, which must be a DecimalComponentBase or the cast throws.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class DecimalComponentBase : ParameterComponent
    {
        public int Decimal
        {
            get;
            private set;
        }

        public DecimalComponentBase()
        {
        }

        public DecimalComponentBase(NamedParameterIndex parameterRef, int x, int y, int width, int height, int decimalValue)
            : base(parameterRef, x, y, width, height)
        {
            Decimal = decimalValue;
        }

        #region Duplication

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (DecimalComponentBase)original;
            Decimal = source.Decimal;
        }

        #endregion
    }
}
