/*
 * Turns an exception and its chain of inner exceptions into one text. A dictionary maps exception
 * types to formatters. GetMessage walks the chain, and for each exception it finds a formatter by
 * checking the exception's type and then its base types. Each formatter supplies that exception's
 * text. It also decides whether the walk continues and whether a " cause:" line goes before the
 * next message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.ProductConfigurator.Drawing;
using Welnevan.ProductConfigurator.Exceptions;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.Reporting;
using Welnevan.H3D;
using Welnevan.RubyScripting;
using Microsoft.Scripting;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    /// <summary>
    /// Provides a method to retrieve a message representing an exception and any inner exceptions.
    /// </summary>
    /// <remarks>
    /// This class is a singleton. Instead of creating your own, use method GetMessage of the Instance.
    /// </remarks>
    public class ExceptionMessageMap
    {
        /// <summary>
        /// Add throws if a type is already present, while the indexer assignments below overwrite
        /// silently. A repeated key in the first group would therefore fail during construction.
        /// </summary>
        public ExceptionMessageMap()
        {
            _messages.Add(typeof(CompilationErrorException),new CompilationErrorExceptionFormatter());
            _messages.Add(typeof(DrawingException), new FunctionalityExceptionFormatter());
            _messages.Add(typeof(MissingMethodException), new MissingMethodExceptionFormatter());
            _messages.Add(typeof(ScriptExecuteException),new ScriptExecuteExceptionFormatter());
            _messages.Add(typeof(MemberAccessInScriptException), new ScriptExecuteExceptionFormatter());
            _messages.Add(typeof(FunctionExecuteException), new FunctionExecuteExceptionFormatter());
            _messages.Add(typeof(SyntaxErrorException), new SyntaxExceptionFormatter());

            _messages[typeof(XmlException)] = new ExceptionMessageFormatter();
            _messages[typeof(ProfilesXmlLoadingException)] = new ExceptionMessageFormatter();
            _messages[typeof(ResourceProfileException)] = new ExceptionMessageFormatter();
            _messages[typeof(ScriptProfileInstatiationException)] = new ExceptionMessageFormatter();
            _messages[typeof(ConversionFailedException)] = new ConversionFailedExceptionFormatter();
            _messages[typeof(ProductUpdateException)] = new ProductUpdateExceptionFormatter();
            _messages[typeof(ProductCreationException)] = new ProductCreationExceptionFormatter();
            _messages[typeof(ReportException)] = new ExceptionMessageFormatter();

            _messages[typeof(MaterialCBException)] = new ExceptionMessageFormatter();
            _messages[typeof(H3DSerializationException)] = new ExceptionMessageFormatter();
            _messages[typeof(LibraryLoadException)] = new ExceptionMessageFormatter();
            _messages[typeof(InvalidLibraryException)] = new ExceptionMessageFormatter();
        }

        /// <summary>
        /// The shared instance is built when the class is first used, so the table is filled once.
        /// </summary>
        public static ExceptionMessageMap Instance = new ExceptionMessageMap();

        /// <summary>
        /// Example: a ProductUpdateException wrapping an XmlException gives the ProductUpdateError
        /// text, a newline, " cause:", a newline, then the XML message and a final newline. Types
        /// with no entry fall back to the plain message.
        /// </summary>
        public string GetMessage(System.Exception exception)
        {
            StringBuilder message = new StringBuilder();
            while (exception != null)
            {
                ExceptionMessageFormatter formatter = GetMessageFormatter(exception);
                if (formatter == null)
                    formatter = new ExceptionMessageFormatter();

                message.Append(formatter.GetMessage(exception));

                // Breaking here also skips the trailing newline, so the text ends with this
                // formatter's output.
                if (!formatter.AppendChildMessage)
                    break;

                exception = exception.InnerException;

                if (exception != null)
                {
                    // The cause marker is only written when another exception follows, so the last
                    // message never gets a dangling " cause:".
                    if (formatter.WriteWordCause == true)
                    {
                        message.Append(Environment.NewLine);
                        message.Append(" cause:");
                    }
                }

                message.Append(Environment.NewLine);
            }

            return message.ToString();
        }

        /// <summary>
        /// Walks from the runtime type up through its base types and returns the first registered
        /// formatter. An unregistered subclass of DrawingException therefore uses the
        /// DrawingException formatter.
        /// </summary>
        private ExceptionMessageFormatter GetMessageFormatter(System.Exception exception)
        {
            ExceptionMessageFormatter resultTyp = null;
            Type type = exception.GetType();

            // The walk stops before System.Exception itself, so a plain Exception, or a type with
            // no registered ancestor, gives null.
            while (type != typeof(System.Exception))
            {
                if (_messages.TryGetValue(type, out resultTyp))
                {
                    return resultTyp;
                }
                type = type.BaseType;
            }

            return null;
        }

        /// <summary>
        /// Keys are exact types; lookups of derived types are resolved by GetMessageFormatter's
        /// base-type walk.
        /// </summary>
        private Dictionary<Type,ExceptionMessageFormatter> _messages = new Dictionary<Type,ExceptionMessageFormatter>();
    }
}
