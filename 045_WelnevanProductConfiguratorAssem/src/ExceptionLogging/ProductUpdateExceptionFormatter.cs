/*
 * Replaces a product update failure's message with the fixed CultureData.ProductUpdateError text;
 * inner exceptions still follow after it.
 */
using Welnevan.ProductConfigurator.Exceptions;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    internal class ProductUpdateExceptionFormatter : ExceptionMessageFormatter
    {
        public override string GetMessage(System.Exception exception)
        {
            return CultureData.ProductUpdateError;
        }
    }
}
