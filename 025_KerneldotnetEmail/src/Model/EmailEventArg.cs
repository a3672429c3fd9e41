/*
 * Event data that carries one EmailMessage to handlers of an email-related event.
 */
using System;

namespace Kernel.dotnet.Email.Model
{
    public class EmailEventArg : EventArgs
    {
        public EmailMessage EmailMsg { get; set; }
    }

}
