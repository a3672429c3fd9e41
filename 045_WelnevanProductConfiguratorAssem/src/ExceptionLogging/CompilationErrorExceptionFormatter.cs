/*
 * Formats a script compilation error as its message, plus a line giving the row and column when a
 * position is known.
 */
using System.Text;
using Welnevan.RubyScripting;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class CompilationErrorExceptionFormatter : ExceptionMessageFormatter
    {
        public override string GetMessage(System.Exception exception)
        {
            var castedException = exception as CompilationErrorException;

            var builder = new StringBuilder();

            builder.AppendLine(exception.Message);

            if (castedException.Row != 0 && castedException.Colum != -2)
            {
                // A row of 0 or a column of -2 skips this line; the printed column is the stored
                // one minus 2, so a stored 7 prints as column 5.
                builder.AppendLine(string.Format(CultureData.InterpreterErrorMsgAtLine + " : {0}, column: {1}", 
                    castedException.Row, castedException.Colum - 2));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returning false stops ExceptionMessageMap from writing " cause:" before the inner
        /// exception's message.
        /// </summary>
        public override bool WriteWordCause
        {
            get { return false; }
        }
    }
}
