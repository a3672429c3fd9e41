/*
 * Contributes no text of its own, but the map still adds the newline, the " cause:" marker and the
 * inner messages.
 */
namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class SilentExceptionMessageFormatter : ExceptionMessageFormatter
    {
        public override string GetMessage(System.Exception exception)
        {
            return "";
        }
    }
}
