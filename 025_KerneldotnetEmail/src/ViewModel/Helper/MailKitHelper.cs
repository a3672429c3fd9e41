/*
 * Sends one EmailMessage over SMTP with MailKit and collects a text log in LogMemoryStream. The
 * public SendEmail connects with the stored SmtpConfiguration and authenticates when a password is
 * set. It then logs the server's capabilities, builds a MimeMessage, sends it and disconnects.
 * Failures from each step are wrapped or logged, then rethrown to the caller. Two logs share
 * LogMemoryStream: lines written through _logStreamWriter, and the MailKit protocol transcript of
 * each send, copied in afterwards.
 */
using Kernel.dotnet.Email.Interface;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using System;
using System.IO;
using System.Net.Security;
using Kernel.dotnet.Email.Model;

namespace Kernel.dotnet.Email.ViewModel.Helper
{
    public class MailKitHelper : ISendEmail
    {
        private readonly SmtpConfiguration _configuration;
        public MemoryStream LogMemoryStream { get; set; }
        /// <summary>
        /// Writes into the stream that LogMemoryStream held at construction, so assigning a new
        /// LogMemoryStream later does not redirect it.
        /// </summary>
        public StreamWriter _logStreamWriter;
        private string _logPath = $"{Environment.CurrentDirectory}\\mail_logs";

        public MailKitHelper(SmtpConfiguration configuration)
        {
            _configuration = configuration;
            LogMemoryStream = new MemoryStream();
            _logStreamWriter = new StreamWriter(LogMemoryStream);
            // AutoFlush pushes each WriteLine into the memory stream at once, so readers of
            // LogMemoryStream see the text without flushing, and it lands ahead of the protocol
            // bytes that SendEmail appends.
            _logStreamWriter.AutoFlush = true;
        }

        /// <summary>
        /// Uses local time to the second, so two names taken within the same second are equal.
        /// </summary>
        public string GetNewLogName => $"mail_error_{DateTime.Now:yyyyMMdd_HHmmss}.log";


        private MimeMessage CreateMailKitMessage(EmailMessage email)
        {
            // The body is plain text only; each attachment path is read as a file when added, so a
            // missing file throws here.
            var builderMessage = new BodyBuilder
            {
                TextBody = email.Body
            };

            //Attachments
            if (email?.AttachmentsPaths != null)
                foreach (var path in email.AttachmentsPaths)
                    builderMessage.Attachments.Add(path);

            var mailKitMessage = new MimeMessage();

            // Null recipient lists are skipped; each address is parsed and a malformed one throws,
            // which happens after the connection is already open because this runs late in
            // SendEmail.
            if (email?.ToAddresses != null)
                foreach (var address in email?.ToAddresses)
                    mailKitMessage.To.Add(MailboxAddress.Parse(address));

            if (email?.CcAddresses != null)
                foreach (var address in email?.CcAddresses)
                    mailKitMessage.Cc.Add(MailboxAddress.Parse(address));

            // The sender string fills the Sender header.
            mailKitMessage.Sender = MailboxAddress.Parse(email.Sender);
            mailKitMessage.Subject = email.Title;
            mailKitMessage.Body = builderMessage.ToMessageBody();
            return mailKitMessage;
        }

        private void Authentificate(SmtpConfiguration smtpConfig, SmtpClient client)
        {
            // If the server does not advertise AUTH, nothing is sent and no error is raised; each
            // MailKit failure is wrapped in an Exception that names the cause and keeps the
            // original as inner exception.
            if (client.Capabilities.HasFlag(SmtpCapabilities.Authentication))
                try
                {
                    client.Authenticate(smtpConfig.UserName, smtpConfig.Password);
                }
                catch (AuthenticationException e)
                {
                    throw new Exception($"Invalid user name or password. {e.Message} user: {smtpConfig.UserName}",e);
                }
                catch (SmtpCommandException e)
                {
                    throw new Exception($"Error trying to authenticate: {e.Message} StatusCode: {e.StatusCode}",e);
                }
                catch (SmtpProtocolException e)
                {
                    throw new Exception($"Protocol error while trying to authenticate: {e.Message}",e);
                }
        }

        private void LogServerCapabilities(SmtpClient client)
        {
            _logStreamWriter.WriteLine("Checking server capabilities");
            // A line is written only for a capability the server advertised; SendEmail calls this
            // after authentication.
            if (client.Capabilities.HasFlag(SmtpCapabilities.Authentication))
            {
                var authMechanisms = string.Join(", ", client.AuthenticationMechanisms);

                _logStreamWriter.WriteLine(
                    "The SMTP server supports the following SASL mechanisms: {0}", authMechanisms);
            }

            if (client.Capabilities.HasFlag(SmtpCapabilities.Size))
            {
                _logStreamWriter.WriteLine("The SMTP server has a size restriction on messages: {0}.",
                    client.MaxSize);
            }

            if (client.Capabilities.HasFlag(SmtpCapabilities.Dsn))
                _logStreamWriter.WriteLine("The SMTP server supports delivery-status notifications.");

            if (client.Capabilities.HasFlag(SmtpCapabilities.EightBitMime))
                _logStreamWriter.WriteLine("The SMTP server supports Content-Transfer-Encoding: 8bit");

            if (client.Capabilities.HasFlag(SmtpCapabilities.BinaryMime))
                _logStreamWriter.WriteLine("The SMTP server supports Content-Transfer-Encoding: binary");

            if (client.Capabilities.HasFlag(SmtpCapabilities.UTF8))
                _logStreamWriter.WriteLine("The SMTP server supports UTF-8 in message headers.");
        }
        private void MakeSmtpConnection(SmtpConfiguration smtpConfig, SmtpClient client)
        {
            try
            {
                // Certificates are accepted only when TLS reports no policy errors.
                client.ServerCertificateValidationCallback = (s, c, h, e) => e == SslPolicyErrors.None;
                // The configured value is cast directly, so its number must match a
                // SecureSocketOptions member.
                var option = (SecureSocketOptions) smtpConfig.EncryptionMethode; 
                // MailKit reads Timeout in milliseconds.
                client.Timeout = smtpConfig.TimeOutLimit;
                client.Connect(smtpConfig.Host, smtpConfig.Port, option);
            }
            catch (SmtpCommandException e)
            {
                throw new Exception($"Connection fail {smtpConfig.Host}:{smtpConfig.Port} Ssl option:{smtpConfig.EncryptionMethode} Status code {e.StatusCode}",e);
            }
            catch (SmtpProtocolException e)
            {
                throw new Exception($"Connection fail - Protocol error while trying to connect: {e.Message}", e);
            }
        }
        private void SendEmail(SmtpClient client,MimeMessage message)
        {
            try
            {
                client.Send(message);
            }
            catch (SmtpCommandException e)
            {
                _logStreamWriter.WriteLine("Error sending message: {0}", e.Message);
                _logStreamWriter.WriteLine("\tStatusCode: {0}", e.StatusCode);

                // Recipient, sender and message rejections become Exceptions naming the mailbox;
                // any other command error is rethrown unchanged after the status lines are logged,
                // and exceptions of other types pass through untouched.
                switch (e.ErrorCode)
                {
                    case SmtpErrorCode.RecipientNotAccepted:
                        throw new Exception($"Recipient not accepted: {e.Mailbox}",e);
                    case SmtpErrorCode.SenderNotAccepted:
                        throw new Exception($"Sender not accepted: {e.Mailbox}",e);
                    case SmtpErrorCode.MessageNotAccepted:
                        throw new Exception($"Message not accepted", e);
                    default:
                        throw;
                }
            }
        }

        public void SendEmail(EmailMessage emailMsg)
        {
            // Holds the MailKit protocol transcript of this send only; a fresh stream on each call
            // keeps earlier sends out of it.
            MemoryStream stream = new MemoryStream();
            using (var logger = new ProtocolLogger(stream)) 
            using (var client = new SmtpClient(logger))
            {
                try
                {
                    MakeSmtpConnection(_configuration, client);
                    // Authentication is attempted only when a password is configured.
                    if (!string.IsNullOrEmpty(_configuration.Password))
                    {
                        Authentificate(_configuration, client);
                    }

                    LogServerCapabilities(client);

                    var mailKitMessage = CreateMailKitMessage(emailMsg);
                    SendEmail(client, mailKitMessage);

                    // Skipped when any earlier step throws; the client is then disposed by its
                    // using block.
                    client.Disconnect(true);
                }
                catch (Exception e)
                {
                    // The message and stack trace go to the writer log before the original
                    // exception is rethrown.
                    _logStreamWriter.WriteLine($"{e.Message}");
                    _logStreamWriter.WriteLine(
                        $"{_logStreamWriter.NewLine}{_logStreamWriter.NewLine} ===================== {e.StackTrace}");
                    throw;
                }
                finally
                {
                    // Runs on success and on failure, inside the using blocks, so the transcript
                    // is copied before the logger is disposed; WriteTo copies the whole stream
                    // whatever its position, appending after the writer lines.
                    stream.WriteTo(LogMemoryStream);
                }
            }
        }
        /// <summary>
        /// Closing the writer also closes LogMemoryStream, after which it can no longer be read or
        /// written.
        /// </summary>
        ~MailKitHelper()
        {
            _logStreamWriter.Flush();
            _logStreamWriter.Close();
        }
    }
}
