// Licence tools stand-in (stubs/LicenseTools): the seat server's TCP listener on this machine (127.0.0.1).
// Each message is a 4-byte little-endian length followed by that many bytes, both ways.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LicenseTools
{
    public class SocketManager
    {
        private static SocketManager _instance;
        private readonly List<Socket> _clients = new List<Socket>();
        private Socket _listener;

        public static SocketManager Instance => _instance ?? (_instance = new SocketManager());

        public event Action<Socket, byte[]> OnDataReceived;
        public event Action<Socket> OnClientConnected;
        public event Action<Socket> OnClientDisconnected;

        public bool IsSocketRunning { get; private set; }
        public bool ManualClose { get; private set; }
        public Exception LastError { get; private set; }

        /// <summary>Listens on 127.0.0.1:<paramref name="port"/> until <see cref="Stop"/> or a failure;
        /// returns true only when stopped by <see cref="Stop"/>.</summary>
        public bool StartListening(int port)
        {
            ManualClose = false;
            LastError = null;
            try
            {
                _listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _listener.Bind(new IPEndPoint(IPAddress.Loopback, port));
                _listener.Listen(16);
                IsSocketRunning = true;
                while (true)
                {
                    Socket client = _listener.Accept();
                    lock (_clients) _clients.Add(client);
                    OnClientConnected?.Invoke(client);
                    new Thread(() => receive(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception ex)
            {
                if (!ManualClose) LastError = ex;
            }
            finally
            {
                IsSocketRunning = false;
                _listener?.Close();
            }
            return ManualClose;
        }

        public void Stop()
        {
            ManualClose = true;
            _listener?.Close();
            lock (_clients)
            {
                foreach (var c in _clients) c.Close();
                _clients.Clear();
            }
        }

        public void Send(byte[] data, Socket client)
        {
            client.Send(BitConverter.GetBytes(data.Length));
            client.Send(data);
        }

        private void receive(Socket client)
        {
            try
            {
                byte[] length;
                while ((length = read(client, 4)) != null)
                {
                    byte[] data = read(client, BitConverter.ToInt32(length, 0));
                    if (data == null) break;
                    OnDataReceived?.Invoke(client, data);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            lock (_clients) _clients.Remove(client);
            OnClientDisconnected?.Invoke(client);
        }

        private static byte[] read(Socket client, int count)
        {
            var buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = client.Receive(buffer, done, count - done, SocketFlags.None);
                if (n == 0) return null;
                done += n;
            }
            return buffer;
        }
    }
}
