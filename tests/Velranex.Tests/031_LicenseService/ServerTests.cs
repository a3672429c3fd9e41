/*
 * Runs the licence server once per test class through an xUnit class fixture, on a free loopback
 * port with a licence folder of its own. Ask talks to it as a client would: it sends a four-byte
 * length and an XML-serialized WSRequest, then reads a four-byte length and exactly that many
 * bytes of WSResponse. Every test shares the one server and its log, so a test notes the log's
 * length before acting and searches only the lines after it. The tests cover a refused activation,
 * a client reset mid-connection, a restart and an unreadable licence file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using LicenseService;
using LicenseTools;
using LicenseWeb.Enums;
using LicenseWeb.Models;
using Xunit;

namespace Velranex.Tests.LicenseServiceTests
{
    /// <summary>The seat server for the class, started as its Program starts it (its log kept here), on a free port of
    /// 127.0.0.1 and a licence folder of its own.</summary>
    public sealed class SeatServer : IDisposable
    {
        public readonly Server Server;
        public readonly List<string> Log = new List<string>();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "seats" + Guid.NewGuid().ToString("N"));

        public SeatServer()
        {
            // Port 0 lets the system pick a free port. The probe is stopped so the server can bind
            // that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Both keys are set before the instance is taken and started.
            ConfigurationTools.Instance.SetConfigurationKey("SERVER_PORT", port.ToString());
            ConfigurationTools.Instance.SetConfigurationKey("LICENSES_DIRECTORY", Folder);
            Server = Server.Instance;
            // Log is locked here and wherever the tests read it, since the server may log while a
            // test is reading.
            Server.OnLog = (message, important) => { lock (Log) Log.Add(message); };
            Server.Start();
            // Waits at most 100 times 50 ms, five seconds in all, and goes on even if the server
            // never reports running.
            for (int i = 0; i < 100 && !Server.IsRunning(); i++) Thread.Sleep(50);
        }

        public WSResponse Ask(WSRequest request)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                // A ten-second receive timeout makes a silent server fail the test with a
                // SocketException instead of hanging it.
                socket.ReceiveTimeout = 10000;
                socket.Connect(IPAddress.Loopback, Server.Port);
                var data = new MemoryStream();
                new XmlSerializer(typeof(WSRequest)).Serialize(data, request);
                // BitConverter writes the length in the machine's byte order, the same order used
                // below to read the reply's length.
                socket.Send(BitConverter.GetBytes((int)data.Length));
                socket.Send(data.ToArray());
                byte[] answer = new byte[BitConverter.ToInt32(Read(socket, 4), 0)];
                answer = Read(socket, answer.Length);
                return (WSResponse)new XmlSerializer(typeof(WSResponse)).Deserialize(new MemoryStream(answer));
            }
        }

        private static byte[] Read(Socket socket, int count)
        {
            var buffer = new byte[count];
            // Receive may return fewer bytes than asked, so it is repeated until count bytes have
            // arrived.
            for (int done = 0; done < count;) done += socket.Receive(buffer, done, count - done, SocketFlags.None);
            return buffer;
        }

        public void Dispose() => Server.Stop();
    }

    public class ServerTests : IClassFixture<SeatServer>
    {
        private readonly SeatServer _seats;

        public ServerTests(SeatServer seats) => _seats = seats;

        [Fact]
        public void SeatActivationIsRefusedAndNoSeatIsCounted()
        {
            WSResponse response = _seats.Ask(new WSRequest { RequestID = 1, ProductReference = "12", SerialKey = "ABCD-EFGH" });

            Assert.Equal((int)eResult.LicenseInvalidSerialKey, response.Result);
            Assert.Empty(_seats.Server.GetClients());
            Assert.False(File.Exists(Path.Combine(_seats.Folder, "license_server_12.lic")));
        }

        [Fact]
        public void AClientWhoseConnectionIsResetLeavesTheServerAnsweringTheNext()
        {
            int seen;
            using (var waiting = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                // While the server logs the waiting client, the next one connects and resets its connection
                // before the server reaches it.
                lock (_seats.Log)
                {
                    seen = _seats.Log.Count;
                    waiting.Connect(IPAddress.Loopback, _seats.Server.Port);
                    using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                    {
                        socket.Connect(IPAddress.Loopback, _seats.Server.Port);
                        // A linger of zero seconds makes disposing the socket reset the connection
                        // instead of closing it normally.
                        socket.LingerState = new LingerOption(true, 0);
                    }
                }
                bool removed = false;
                for (int i = 0; i < 100 && !removed; i++)
                {
                    Thread.Sleep(50);
                    // Among the lines after seen, looks for the removal line at or after the first
                    // line ending in disconnected.
                    lock (_seats.Log) removed = _seats.Log.Skip(seen).SkipWhile(line => !line.EndsWith(" disconnected")).Contains("Removing client from list: True");
                }

                Assert.True(removed);

                WSResponse response = _seats.Ask(new WSRequest { RequestID = 1, ProductReference = "12", SerialKey = "IJKL-MNOP" });

                Assert.Equal((int)eResult.LicenseInvalidSerialKey, response.Result);
                Assert.Equal("IJKL-MNOP", response.SerialKey);
            }
        }

        [Fact]
        public void AfterARestartEachClientIsTakenInOnce()
        {
            _seats.Server.Stop();
            for (int i = 0; i < 100 && _seats.Server.IsRunning(); i++) Thread.Sleep(50);
            _seats.Server.Start();
            for (int i = 0; i < 100 && !_seats.Server.IsRunning(); i++) Thread.Sleep(50);
            int seen;
            lock (_seats.Log) seen = _seats.Log.Count;

            WSResponse response = _seats.Ask(new WSRequest { RequestID = 1, ProductReference = "12", SerialKey = "QRST-UVWX" });

            Assert.Equal((int)eResult.LicenseInvalidSerialKey, response.Result);
            // One connection after the restart must log exactly one New client line.
            lock (_seats.Log) Assert.Single(_seats.Log.Skip(seen), line => line.StartsWith("New client"));
        }

        [Fact]
        public void UnreadableLicenceFileIsDeletedAndTheSeatRefused()
        {
            string file = Path.Combine(_seats.Folder, "license_server_7.lic");
            File.WriteAllText(file, "not a licence");

            // The request carries no serial key. The product's licence file is unreadable, so the
            // server must delete it and refuse the seat without counting a client.
            WSResponse response = _seats.Ask(new WSRequest { RequestID = 2, ProductReference = "7" });

            Assert.Equal((int)eResult.LicenseFileCorrupted, response.Result);
            Assert.False(File.Exists(file));
            Assert.Empty(_seats.Server.GetClients());
        }
    }
}
