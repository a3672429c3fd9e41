/*
 * Formats a conversion failure by its own message only and stops there, so no inner exceptions are
 * appended.
 */
namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class ConversionFailedExceptionFormatter : ExceptionMessageFormatter
    {
        public override bool AppendChildMessage
        {
            get { return false;}
        }
    }
}
