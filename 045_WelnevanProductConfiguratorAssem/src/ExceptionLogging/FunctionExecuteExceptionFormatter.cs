/*
 * Replaces a function execution failure with a fixed English line and drops its own message; inner
 * exceptions still follow after " cause:".
 */
using System.Text;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class FunctionExecuteExceptionFormatter : ExceptionMessageFormatter
    {
        public override string GetMessage(System.Exception exception)
        {
            var builder = new StringBuilder();

            builder.AppendLine("Error executing function");

            return builder.ToString();
        }
    }
}
