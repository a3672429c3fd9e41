using System;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class ExceptionMessageFormatter
    {
        public virtual string GetMessage(System.Exception exception)
        {
            return exception.Message;
        }

        public virtual bool AppendChildMessage
        {
            get { return true; }
        }

        public virtual bool WriteWordCause
        {
            get { return true; }
        }
    }
}
