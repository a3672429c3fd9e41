/*
 * Formats a scripting syntax error as its plain message; inner exceptions follow after " cause:".
 */
using Microsoft.Scripting;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class SyntaxExceptionFormatter : ExceptionMessageFormatter
    {
        public override string GetMessage(System.Exception exception)
        {
            return (exception as SyntaxErrorException).Message;
        }
    }
}
