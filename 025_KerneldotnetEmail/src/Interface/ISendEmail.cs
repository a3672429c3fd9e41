/*
 * Contract for sending an EmailMessage and exposing its send log as a memory stream.
 */
using System.IO;
using Kernel.dotnet.Email.Model;

namespace Kernel.dotnet.Email.Interface
{
    public interface ISendEmail
    {
        void SendEmail(EmailMessage emailMsg);
        MemoryStream LogMemoryStream { get; set; }
    }
}
