/*
 * Replaces a product creation failure's message with the fixed CultureData.ProductCreationError
 * text; inner exceptions still follow after it.
 */
using Welnevan.ProductConfigurator.Exceptions;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    internal class ProductCreationExceptionFormatter : ExceptionMessageFormatter
    {
        public override string GetMessage(System.Exception exception)
        {
            return CultureData.ProductCreationError;
        }
    }
}
