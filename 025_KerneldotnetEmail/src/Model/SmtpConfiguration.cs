namespace Kernel.dotnet.Email.Model
{
    /// <summary>
    /// SMTP server settings for MailKitHelper. EncryptionMethode follows the numbering of
    /// MailKit's SecureSocketOptions; TimeOutLimit is in milliseconds.
    /// </summary>
    public class SmtpConfiguration
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Sender { get; set; }
        public int EncryptionMethode { get; set; }
        public int TimeOutLimit { get; set; }
    }
}
