/*
 * Formats a DrawingException by writing its message, then writing the message read through the
 * DrawingException type again on its own line when that message is non-empty.
 */
using System.Text;
using Welnevan.ProductConfigurator.Drawing;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class FunctionalityExceptionFormatter : ExceptionMessageFormatter
    {
        /// <summary>
        /// ExceptionMessageMap registers a separate instance, not this shared one.
        /// </summary>
        public static readonly FunctionalityExceptionFormatter Instance = new FunctionalityExceptionFormatter();

        public override string GetMessage(System.Exception exception)
        {
            var castedException = exception as DrawingException;

            var builder = new StringBuilder();

            builder.AppendLine(exception.Message);

            if (!string.IsNullOrEmpty(castedException.Message))
            {
                builder.AppendLine(castedException.Message);
            }

            return builder.ToString();
        }
    }
}
