using System.Net.Sockets;

namespace LicenseService
{
    /// <summary>
    /// A client connected to the seat server: its socket, and the product it holds a seat on once one is given.
    /// </summary>
    public class Client
    {
        public Socket Socket;
        public bool SeatTaken;
        public int ProductIdUsing;
        public string Account;
    }
}
