using System.Collections.Generic;

namespace Kernel.dotnet.Email.Model
{
    /// <summary>
    /// One e-mail as the send dialog edits it: sender, recipients, subject, text and the paths of
    /// the files to attach. The dialog fills the address and attachment lists as List&lt;string&gt;.
    /// </summary>
    public class EmailMessage
    {
        public string Sender { get; set; }
        public IEnumerable<string> ToAddresses { get; set; }
        public IEnumerable<string> CcAddresses { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public IEnumerable<string> AttachmentsPaths { get; set; }
    }
}
