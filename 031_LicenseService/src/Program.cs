using System;

namespace LicenseService
{
    /// <summary>
    /// Start of the licence seat server: runs Server on this machine (127.0.0.1) on the port of the SERVER_PORT
    /// setting in LicenseService.exe.config, and logs to the console until Enter is pressed.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Server.Instance.OnLog = (message, important) => Console.WriteLine(message);
            Server.Instance.Start();
            Console.ReadLine();
            Server.Instance.Stop();
        }
    }
}
