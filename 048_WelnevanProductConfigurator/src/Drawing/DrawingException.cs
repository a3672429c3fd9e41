/*
 * Exception for drawing errors that carries only a message.
 */
using System;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingException : Exception
    {
        public DrawingException(string message) : base(message)
        {
        }
    }
}
