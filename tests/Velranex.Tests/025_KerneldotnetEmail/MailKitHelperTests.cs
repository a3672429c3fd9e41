/*
 * Tests MailKitHelper against SmtpListener, an in-process SMTP server on a free loopback port that
 * serves one connection in a background task. Each test starts the listener, sends through a
 * helper configured for that port without encryption, and waits for the task. It then checks the
 * commands the server saw, the message parsed back with MimeKit, and the helper's log in
 * LogMemoryStream. One test sends a full message with a copy recipient and an attachment; the
 * other has the server refuse the recipient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Kernel.dotnet.Email.Model;
using Kernel.dotnet.Email.ViewModel.Helper;
using MimeKit;
using Xunit;

namespace Velranex.Tests.Email
{
    public class MailKitHelperTests
    {
        /// <summary>A one-message SMTP listener on 127.0.0.1 that keeps what it receives.</summary>
        private sealed class SmtpListener
        {
            /// <summary>
            /// Port 0 lets the system choose a free port; Port reads the chosen one from
            /// LocalEndpoint once the listener has started.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Lines in the order received. Index 1 is the MAIL FROM command that follows EHLO.
            /// </summary>
            public readonly List<string> Commands = new List<string>();
            public string Data;
            /// <summary>
            /// Sent in reply to every RCPT command. A test sets a 550 code to have the recipient
            /// refused.
            /// </summary>
            public string RcptReply = "250 OK";
            public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

            /// <summary>
            /// Starts listening before returning, so the port is open before the client connects.
            /// The task accepts one client, answers each line, and ends after QUIT or when the
            /// client closes.
            /// </summary>
            public Task Start()
            {
                _listener.Start();
                return Task.Run(() =>
                {
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        // AutoFlush sends each reply at once. NewLine is CRLF, the line ending
                        // SMTP uses.
                        StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        writer.WriteLine("220 test ESMTP");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            Commands.Add(line);
                            string verb = line.Split(' ')[0].ToUpperInvariant();
                            // A multi-line reply: "250-" continues it and "250 " ends it,
                            // advertising 8BITMIME.
                            if (verb == "EHLO") { writer.WriteLine("250-test"); writer.WriteLine("250 8BITMIME"); }
                            else if (verb == "RCPT") writer.WriteLine(RcptReply);
                            else if (verb == "DATA")
                            {
                                writer.WriteLine("354 go on");
                                StringBuilder data = new StringBuilder();
                                while ((line = reader.ReadLine()) != ".") data.Append(line).Append("\r\n");
                                Data = data.ToString();
                                writer.WriteLine("250 queued");
                            }
                            else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                            else writer.WriteLine("250 OK");
                        }
                    }
                    // Stops after the one client so the port is released.
                    _listener.Stop();
                });
            }
        }

        private static SmtpConfiguration Config(int port)
        {
            // Encryption method 0 and an empty password; TimeOutLimit is 10000.
            return new SmtpConfiguration { Host = "127.0.0.1", Port = port, UserName = "office@example.org", Password = "", EncryptionMethode = 0, TimeOutLimit = 10000 };
        }

        [Fact]
        public void SendsTheMessageWithAddressesSubjectAndAttachment()
        {
            string attachment = Path.Combine(Path.GetTempPath(), "offer" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(attachment, "offer 4711");
            SmtpListener server = new SmtpListener();
            Task serving = server.Start();

            MailKitHelper helper = new MailKitHelper(Config(server.Port));
            helper.SendEmail(new EmailMessage
            {
                Sender = "office@example.org",
                ToAddresses = new List<string> { "client@example.org" },
                CcAddresses = new List<string> { "boss@example.org" },
                Title = "Offer 4711",
                Body = "Please find the offer attached.",
                AttachmentsPaths = new List<string> { attachment }
            });
            // Waits up to 10 seconds; false would mean the session never reached QUIT or a close.
            Assert.True(serving.Wait(10000));

            Assert.Contains("MAIL FROM:<office@example.org>", server.Commands[1]);
            Assert.Contains(server.Commands, c => c.StartsWith("RCPT TO:<client@example.org>"));
            Assert.Contains(server.Commands, c => c.StartsWith("RCPT TO:<boss@example.org>"));
            // Parses the raw DATA text the server kept; the test message is plain ASCII.
            MimeMessage received = MimeMessage.Load(new MemoryStream(Encoding.ASCII.GetBytes(server.Data)));
            Assert.Equal("Offer 4711", received.Subject);
            Assert.Equal("client@example.org", received.To.Mailboxes.Single().Address);
            Assert.Equal("boss@example.org", received.Cc.Mailboxes.Single().Address);
            Assert.Equal("Please find the offer attached.", received.TextBody.Trim());
            MimePart part = (MimePart)received.Attachments.Single();
            Assert.Equal(Path.GetFileName(attachment), part.FileName);
            MemoryStream content = new MemoryStream();
            part.Content.DecodeTo(content);
            Assert.Equal("offer 4711", Encoding.ASCII.GetString(content.ToArray()));
            // The helper's log records protocol steps as well as the outcome.
            Assert.Contains("Checking server capabilities", Encoding.UTF8.GetString(helper.LogMemoryStream.ToArray()));
        }

        [Fact]
        public void RejectedRecipientIsReportedAndLogged()
        {
            SmtpListener server = new SmtpListener { RcptReply = "550 5.1.1 no such user" };
            Task serving = server.Start();

            MailKitHelper helper = new MailKitHelper(Config(server.Port));
            // Assert.Throws requires exactly the base Exception type, not a subclass.
            Exception e = Assert.Throws<Exception>(() => helper.SendEmail(new EmailMessage
            {
                Sender = "office@example.org",
                ToAddresses = new List<string> { "nobody@example.org" },
                Title = "t",
                Body = "b"
            }));
            // Lets the server finish before the log is read; the result is not asserted.
            serving.Wait(10000);

            Assert.Equal("Recipient not accepted: nobody@example.org", e.Message);
            string log = Encoding.UTF8.GetString(helper.LogMemoryStream.ToArray());
            // The log holds the server's reply text without the 550 code, the status name, and the
            // refused RCPT command.
            Assert.Contains("Error sending message: 5.1.1 no such user", log);
            Assert.Contains("StatusCode: MailboxUnavailable", log);
            Assert.Contains("RCPT TO:<nobody@example.org>", log);
        }
    }
}
