using System;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// A render system, device or renderer could not be set up.
    /// </summary>
    public class GraphicsInitializationFailedException : Exception
    {
        public GraphicsInitializationFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
