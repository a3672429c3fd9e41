using System;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// A failure of the graphics back end: a device, buffer or GL call that did not work.
    /// </summary>
    public class GraphicsException : Exception
    {
        public GraphicsException(string message)
            : base(message)
        {
        }

        public GraphicsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
