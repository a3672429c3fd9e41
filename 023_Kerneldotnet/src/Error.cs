using System.Drawing;

namespace Kernel.dotnet
{
    /// <summary>
    /// Severity of an entry of an error list.
    /// </summary>
    public enum ErrorType
    {
        ERROR,
        WARNING,
        MESSAGE,
        // The severities under the kernel's names, as the framework editor (002) reads them.
        HETError = ERROR,
        HETWarning = WARNING,
        HETFatalError
    }

    /// <summary>
    /// One entry of a kernel error list: its severity, the object it is about and its text, with
    /// the icon a list shows for it.
    /// </summary>
    public class Error
    {
        public ErrorType Type { get; set; }

        public ObjectId OId { get; set; }

        public string Message { get; set; }

        public Image Icon { get; set; }

        public Error(ErrorType type, ObjectId oid, string message)
        {
            Type = type;
            OId = oid;
            Message = message;
        }
    }
}
