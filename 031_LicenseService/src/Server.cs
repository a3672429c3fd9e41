/*
 * Runs a network license server that serves per-product seats to clients connecting over TCP. At
 * startup it loads encrypted license files from a directory and starts listening through
 * SocketManager. For each client request it checks the license with the web service through
 * WebManager, and falls back to the cached file when the service cannot be reached. Seat counts
 * per product live in _nbSeatsUsed and connected clients in _clients. The socket event handlers
 * and the worker threads started for each request all change them, always taking _lockNbSeatsUsed
 * before locking _clients when both are needed. Start must run before requests arrive, because
 * every license path is built from Path.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using LicenseTools;
using LicenseWeb;
using LicenseWeb.Models;
using LicenseWeb.Enums;
using System.IO;
using System.Globalization;
using System.Net;

namespace LicenseService
{
    public class Server
    {
        private static Server _instance;
        public static Server Instance
        {
            get
            {
                // The instance is created on the first read and reused afterwards, so the
                // configuration reads in the constructor happen at that first access.
                if (_instance == null)
                {
                    _instance = new Server();
                }

                return _instance;
            }
        }

        #region Variables

        /// <summary>
        /// Guards _nbSeatsUsed and the ProductInfo entries in it; wherever both locks are held it
        /// is taken before lock(_clients).
        /// </summary>
        private object _lockNbSeatsUsed = new object();
        /// <summary>
        /// Seat bookkeeping for one product: how many connected clients hold a seat, the seat
        /// maximum, and the license values last known for it.
        /// </summary>
        public class ProductInfo
        {
            public int ID;
            /// <summary>
            /// Starts at zero, goes up in checkAndAddSeat when a client is given a seat and goes
            /// down when that client disconnects.
            /// </summary>
            public int SeatsUsed;
            /// <summary>
            /// Comes from the file's AvailableSeats at startup or from the web service later; the
            /// seat check compares SeatsUsed with the response's AvailableSeats rather than this
            /// field, which the disconnect log shows.
            /// </summary>
            public uint MaxSeats;
            public LicenseWeb.Models.LicenseFile License;

            public ProductInfo(int id, uint max, LicenseWeb.Models.LicenseFile license)
            {
                ID = id;
                MaxSeats = max;
                License = license;
            }

            /// <summary>
            /// Starts from an empty LicenseFile filled from the response, so an entry created from
            /// a web service answer holds the same kind of values as one read from disk.
            /// </summary>
            public ProductInfo(int id, uint max, WSResponse response)
            {
                ID = id;
                MaxSeats = max;

                License = new LicenseWeb.Models.LicenseFile();
                UpdateWithResponse(response);
            }

            /// <summary>
            /// Builds a new entry with License.Clone() and the current seat count, so
            /// GetProductsSeats hands out objects other than the ones the server keeps updating.
            /// </summary>
            public ProductInfo Clone()
            {
                return new ProductInfo(ID, MaxSeats, this.License.Clone())
                {
                    SeatsUsed = SeatsUsed
                };
            }

            /// <summary>
            /// Copies the license fields the web service returns; IsOffline is left as it was.
            /// </summary>
            public void UpdateWithResponse(WSResponse response)
            {
                License.AutomaticallyRenewed = response.AutomaticallyRenewed;
                License.AvailableSeats = response.AvailableSeats;
                License.ExpirationDate = response.ExpirationDate;
                License.IsSpecial = response.IsSpecial;
                License.OfflineDateLimit = response.OfflineDateLimit;
                License.SerialKey = response.SerialKey;

                // The old module list is emptied first; a new list replaces it only when the
                // response has one, so a response with no modules leaves an empty list, or null if
                // there was none.
                License.ModulesActivated?.Clear();
                if (response.ModulesActivated != null)
                {
                    License.ModulesActivated = new List<int>();
                    foreach (int module in response.ModulesActivated)
                    {
                        License.ModulesActivated.Add(module);
                    }
                }
            }
        }
        /// <summary>
        /// Keyed by product ID; entries are added at startup for each readable license file and on
        /// the first accepted seat for a product, and nothing here removes them.
        /// </summary>
        private Dictionary<int, ProductInfo> _nbSeatsUsed = new Dictionary<int, ProductInfo>();
        /// <summary>
        /// Holds one entry per connected socket, added on connect and removed on disconnect; the
        /// list object is also the lock for itself.
        /// </summary>
        private List<Client> _clients = new List<Client>();
        /// <summary>
        /// Set by Stop and cleared by Start; while it is set, disconnect events leave seat counts
        /// and the client list untouched.
        /// </summary>
        private bool _isClosing;
        private object _lockFile = new object();
        /// <summary>
        /// Log sink taking a message and a flag; the code passes true for lifecycle, seat and error
        /// messages and false for step details, and nothing is logged while it is null.
        /// </summary>
        public Action<string, bool> OnLog;

        public int Port { get; private set; }
        /// <summary>
        /// Directory holding the license_server_&lt;id&gt;.lic files; it is set by Start.
        /// </summary>
        public string Path { get; private set; }

        #endregion

        #region Public

        /// <summary>
        /// Missing configuration keys fall back to the given defaults; int.Parse throws if a stored
        /// value is not an integer, and any nonzero value switches the development database and
        /// time-out flags on.
        /// </summary>
        public Server()
        {
            WebManager.BaseUrl = ConfigurationTools.Instance.GetConfigurationKey("WEB_SERVICE_BASE_ADDRESS", "https://licensing.example/api/");
            WebManager.UseDevelopmentDatabase = ((int.Parse(ConfigurationTools.Instance.GetConfigurationKey("USE_DEVELOPMENT_DATABASE", "0")) != 0) ? true : false);
            WebManager.UseTimeOutProperty = ((int.Parse(ConfigurationTools.Instance.GetConfigurationKey("USE_TIME_OUT", "1")) != 0) ? true : false);
            Port = int.Parse(ConfigurationTools.Instance.GetConfigurationKey("SERVER_PORT", "6688"));
        }

        /// <summary>
        /// Saves the port to configuration at once, but a running listener keeps its port; the new
        /// value is used the next time startSocket runs, including an automatic restart.
        /// </summary>
        public void SetPort(int port)
        {
            Port = port;
            ConfigurationTools.Instance.SetConfigurationKey("SERVER_PORT", port.ToString());
            ConfigurationTools.Instance.SaveConfigurationFile();
        }

        /// <summary>
        /// Order matters: set Path, make sure the directory exists, attach the socket handlers,
        /// load cached licenses, then start listening on a background thread, so the method returns
        /// without waiting for the listener.
        /// </summary>
        public void Start()
        {
            // An empty LICENSES_DIRECTORY value means the application data directory is used
            // instead.
            this.Path = ConfigurationTools.Instance.GetConfigurationKey("LICENSES_DIRECTORY", "");
            if (string.IsNullOrEmpty(Path))
            {
                this.Path = Utils.GetApplicationDataDirectory(false);
            }

            OnLog?.Invoke("Starting server..", true);

            // Create directory if it doesn't exists
            if (!Directory.Exists(Path))
            {
                OnLog?.Invoke($"Creating the license directory {Path}", false);
                Directory.CreateDirectory(Path);
            }

            // Set events
            SocketManager.Instance.OnDataReceived -= evReceivedDataFromClient;
            SocketManager.Instance.OnClientConnected -= evClientConnected;
            SocketManager.Instance.OnClientDisconnected -= evClientDisconnected;
            // The removals just above make a repeated Start after Stop leave one subscription per
            // handler; without them each event would be handled once per Start call.
            SocketManager.Instance.OnDataReceived += evReceivedDataFromClient;
            SocketManager.Instance.OnClientConnected += evClientConnected;
            SocketManager.Instance.OnClientDisconnected += evClientDisconnected;

            // Cleared before listening so that disconnects after a restart release seats again.
            _isClosing = false;
            // Files are loaded before the socket opens, so products with a readable file have a
            // seat entry before any client can connect.
            readLicenseFiles(this.Path);
            // Start listening
            startSocket();
        }

        /// <summary>
        /// Scans the directory for names such as license_server_12.lic, which gives product 12 with
        /// MaxSeats taken from the file's AvailableSeats. Products already in the dictionary are
        /// skipped, so a second Start keeps their seat counts. Reading a file may rewrite it with
        /// the per-machine key (see getLicenseFromEncryptedFile). Any exception ends the whole scan
        /// and is only logged.
        /// </summary>
        private void readLicenseFiles(string path)
        {
            try
            {
                System.Text.RegularExpressions.Regex checkRegex = new System.Text.RegularExpressions.Regex(@"license_server_(\d+).lic");
                string[] files = System.IO.Directory.GetFiles(path);
                foreach (var file in files)
                {
                    string fileName = System.IO.Path.GetFileName(file);
                    var match = checkRegex.Match(fileName);
                    if (match.Success)
                    {
                        // A digit run too long for an int throws OverflowException here, and the
                        // catch below then stops the scan.
                        int productID = int.Parse(match.Groups[1].Value);
                        if (!_nbSeatsUsed.ContainsKey(productID))
                        {
                            LicenseWeb.Models.LicenseFile xml = getLicenseFromEncryptedFile(file);
                            if (xml != null)
                            {
                                _nbSeatsUsed.Add(productID, new ProductInfo(productID, xml.AvailableSeats, xml));
                            }
                            else
                            {
                                OnLog?.Invoke($"Could not read '{file}'", true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex);
            }
        }

        public bool IsRunning()
        {
            return SocketManager.Instance.IsSocketRunning;
        }

        /// <summary>
        /// The copies are made under the seat lock, so the caller gets a consistent snapshot of
        /// counts and license values that later seat changes do not alter.
        /// </summary>
        public Dictionary<int, ProductInfo> GetProductsSeats()
        {
            Dictionary<int, ProductInfo> result = new Dictionary<int, ProductInfo>();
            lock(_lockNbSeatsUsed)
            {
                foreach (var item in _nbSeatsUsed)
                {
                    result.Add(item.Key, item.Value.Clone());
                }
            }

            return result;
        }
        /// <summary>
        /// Groups clients that hold a seat by their product ID, each shown as its address plus "
        /// (account)" when Account is set; clients without a seat are left out, so products with no
        /// seated client don't appear.
        /// </summary>
        public Dictionary<int, List<string>> GetClients()
        {
            Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();
            lock (_clients)
            {
                foreach (Client item in _clients)
                {
                    if (item.SeatTaken)
                    {
                        if (!result.ContainsKey(item.ProductIdUsing))
                        {
                            result.Add(item.ProductIdUsing, new List<string>());
                        }

                        string curString = ClientToString(item.Socket, true);
                        
                        if (!string.IsNullOrEmpty(item.Account))
                        {
                            curString += $" ({item.Account})";
                        }

                        result[item.ProductIdUsing].Add(curString);
                    }
                }
            }

            return result;
        }

        public void Stop()
        {
            // Set before the socket stops so that disconnect events raised by the shutdown skip
            // seat release.
            _isClosing = true;
            if (SocketManager.Instance.IsSocketRunning)
            {
                OnLog?.Invoke("Stopping server..", true);
                SocketManager.Instance.Stop();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs StartListening on a new thread; a false return means listening ended. If
        /// ManualClose is not set, it logs LastError, waits TRY_RECONNECTION_TIMEOUT milliseconds
        /// (10000 by default) and calls itself, which starts a fresh thread and reads the timeout
        /// and Port again.
        /// </summary>
        private void startSocket()
        {
            int timeoutReconnection = int.Parse(ConfigurationTools.Instance.GetConfigurationKey("TRY_RECONNECTION_TIMEOUT", "10000"));
            OnLog?.Invoke($"Starting network on {this.Port}..", true);
            Thread thread = new Thread(new ThreadStart(() =>
            {
                if (!SocketManager.Instance.StartListening(this.Port))
                {
                    if (!SocketManager.Instance.ManualClose)
                    {
                        OnLog?.Invoke("Network has crashed and is going to restart..", true);
                        if (SocketManager.Instance.LastError != null)
                        {
                            OnLog?.Invoke(SocketManager.Instance.LastError.Message, true);
                        }
                        Thread.Sleep(timeoutReconnection);
                        startSocket();
                    }
                }
            }));
            thread.Start();
        }

        /// <summary>
        /// Routes by state: if a license file exists for the product, useLicense runs whatever the
        /// RequestID. Otherwise RequestID 1 activates and RequestID 2 shuts the socket without a
        /// reply. Other IDs get no reply and the connection stays open. Any exception on this
        /// thread, such as a non-numeric ProductReference, shuts the socket and is logged.
        /// </summary>
        private void evReceivedDataFromClient(Socket client, byte[] data)
        {
            string clientIP = ClientToString(client, true);
            OnLog?.Invoke("Receiving data from " + clientIP, false);
            try
            {
                WSRequest request = new WSRequest(data);
                int productID = int.Parse(request.ProductReference);
                string filePath = getFilePath(productID);

                if (File.Exists(filePath))
                {
                    // Use existing license
                    useLicense(client, productID, filePath, request);
                }
                else if (request.RequestID == 1)
                {
                    // Activate this license
                    activateLicense(client, productID, request);
                }
                else if (request.RequestID == 2)
                {
                    // User is activating (screen is still visible), so the license doesn't exist, however we still need to know the app is reachable
                    // Send something empty and cut the connection
                    client.Shutdown(SocketShutdown.Both);
                }
            }
            catch (Exception ex)
            {
                // Send something empty and cut the connection
                client.Shutdown(SocketShutdown.Both);
                writeException(ex);
            }
        }

        /// <summary>
        /// Reads the cached file on the calling thread, then contacts the web service on a new
        /// thread so the receive handler returns at once. On that thread the steps run in order:
        /// seat check on OK, refresh (save, offline seat or delete), then reply.
        /// </summary>
        private void useLicense(Socket client, int productID, string filePath, WSRequest request)
        {
            OnLog?.Invoke($"Using license product ID {productID}..", true);

            // Reading license
            LicenseWeb.Models.LicenseFile xml = getLicenseFromEncryptedFile(filePath);
            if (xml != null)
            {
                OnLog?.Invoke($"License file found with the following serial key {maskSecret(xml.SerialKey)}", false);

                // ParseExact throws on any other format; since this still runs on the receive
                // thread, evReceivedDataFromClient's catch shuts the socket.
                System.DateTime expireDate = DateTime.ParseExact(xml.OfflineDateLimit, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                TimeSpan day = expireDate.Subtract(DateTime.Now);
                // TimeSpan.Days truncates toward zero: a limit 3 days 5 hours ahead gives 3, and
                // one 12 hours past gives 0, so -1 appears only a full day or more after the
                // limit.
                int days = (day.Days < 0 ? -1 : day.Days);

                // No more offline mode, we want to reach the web service
                if (days <= 10 && days >= 0)
                {
                    // WebManager.UseTimeOutProperty is static, so within the last ten days of the
                    // offline period this affects every later web call, and nothing in this class
                    // sets it back.
                    WebManager.UseTimeOutProperty = false;
                }

                Thread thread = new Thread(new ThreadStart(() =>
                {
                    OnLog?.Invoke("Using license on webservice..", false);
                    // The machine's computer IDs are joined into one string, and "network" is
                    // passed as the usage mode for every call from this server.
                    WSResponse response = WebManager.UseLicense(xml.SerialKey,
                                                      LicenseTools.Utils.ConcatStringList(LicenseTools.Utils.GetComputerIds()),
                                                      productID,
                                                      "network",
                                                      request.ExeVersion,
                                                      request.DatabaseVersion,
                                                      request.PatchNumber1,
                                                      request.PatchNumber2,
                                                      request.ExePlateform
                                                      );
                    OnLog?.Invoke("Using license on webservice done!", false);

                    if (response != null && response.Result == (int)LicenseWeb.Enums.eResult.OK)
                    {
                        // checkAndAddSeat may change response.Result to LicenseNoSeatAvailable;
                        // when it does, no branch in refreshSystemDependingOnResponse matches and
                        // the file is left unchanged.
                        checkAndAddSeat(client, response, productID);
                    }

                    // Passed by ref so a null response can be replaced by one built from the
                    // cached file, and that replacement is what gets sent.
                    refreshSystemDependingOnResponse(client, ref response, productID, xml);
                    sendBackWebServiceResponse(client, response, xml);
                }));
                thread.Start();
            }
            else
            {
                OnLog?.Invoke("License file is corrupted and must be deleted", true);
                // Deleting the file sends this product down the activation path (RequestID 1) on
                // its next request.
                deleteLicenseFile(productID);
                sendBackWebServiceResponse(client, new WSResponse()
                {
                    Result = (int)LicenseWeb.Enums.eResult.LicenseFileCorrupted
                }, null);
            }
        }

        /// <summary>
        /// Runs only when no license file exists. A missing serial key gets LicenseEmpty without
        /// any web call. Refresh gets no cached file, so when the service cannot be reached no
        /// offline seat is given and the client receives a bare ServerDown.
        /// </summary>
        private void activateLicense(Socket client, int productID, WSRequest request)
        {
            OnLog?.Invoke($"Activating license {maskSecret(request.SerialKey)}..", true);

            Thread thread = new Thread(new ThreadStart(() =>
            {
                WSResponse response = null;
                if (request.SerialKey != null)
                {
                    OnLog?.Invoke("Activating license on webservice..", false);
                    response = WebManager.ActivateLicense(request.SerialKey,
                                                    request.Firstname,
                                                    request.Lastname,
                                                    request.Email,
                                                    LicenseTools.Utils.ConcatStringList(LicenseTools.Utils.GetComputerIds()),
                                                    productID,
                                                    "network",
                                                    request.ExeVersion,
                                                    request.DatabaseVersion,
                                                    request.PatchNumber1,
                                                    request.PatchNumber2,
                                                    request.ExePlateform
                                                    );
                    OnLog?.Invoke("Activating license on webservice done!", false);

                    if (response != null && response.Result == (int)LicenseWeb.Enums.eResult.OK)
                    {
                        checkAndAddSeat(client, response, productID);
                    }

                    refreshSystemDependingOnResponse(client, ref response, productID, null);
                }
                else
                {
                    response = new WSResponse() { Result = (int)LicenseWeb.Enums.eResult.LicenseEmpty };
                }

                sendBackWebServiceResponse(client, response, null);
            }));
            thread.Start();
        }

        /// <summary>
        /// Creates or refreshes the product entry, then decides on a seat against this response's
        /// AvailableSeats. For example, with 5 available and 5 used the result becomes
        /// LicenseNoSeatAvailable; with 4 used the client is marked seated and the count becomes 5.
        /// The response object is changed in place, so the changed Result is what the client
        /// receives.
        /// </summary>
        private void checkAndAddSeat(Socket client, WSResponse response, int productId)
        {
            lock (_lockNbSeatsUsed)
            {
                if (!_nbSeatsUsed.ContainsKey(productId))
                {
                    OnLog?.Invoke($"Creating entry seats for product {productId} with {response.AvailableSeats} max seats", false);
                    _nbSeatsUsed.Add(productId, new ProductInfo(productId, response.AvailableSeats, response));
                }
                else
                {
                    _nbSeatsUsed[productId].MaxSeats = response.AvailableSeats;
                    _nbSeatsUsed[productId].UpdateWithResponse(response);
                }

                if (_nbSeatsUsed[productId].SeatsUsed >= response.AvailableSeats)
                {
                    response.Result = (int)eResult.LicenseNoSeatAvailable;
                }
                else
                {
                    // Taken inside the seat lock, the same order as in evClientDisconnected, so
                    // two threads can't each hold one lock while waiting for the other.
                    lock (_clients)
                    {
                        var client2 = _clients.Find(c => c.Socket == client);
                        // A socket no longer in the list, for example after it disconnected, is
                        // refused a seat even when seats are free.
                        if (client2 != default(Client))
                        {
                            client2.SeatTaken = true;
                            client2.ProductIdUsing = productId;
                            _nbSeatsUsed[productId].SeatsUsed++;
                        }
                        else
                        {
                            response.Result = (int)eResult.LicenseNoSeatAvailable;
                            OnLog?.Invoke($"Client {ClientToString(client)} not found to give him a seat!", true);
                        }
                    }
                }

                if (response.Result != (int)eResult.LicenseNoSeatAvailable)
                {
                    OnLog?.Invoke($"Seat taken : {_nbSeatsUsed[productId].SeatsUsed} on {response.AvailableSeats} for product {productId}", true);
                }
                else
                {
                    OnLog?.Invoke($"Max seats reached ! {_nbSeatsUsed[productId].SeatsUsed} on {response.AvailableSeats} for product {productId}", true);
                }
            }
        }

        /// <summary>
        /// Acts on the web service result. A null or ServerDown result with a cached file gives an
        /// offline seat, and a null response is first rebuilt from the file. OK saves the returned
        /// values to the encrypted file. Expired, disabled or blacklisted results delete the file.
        /// Any other result, including LicenseNoSeatAvailable, changes nothing.
        /// </summary>
        private void refreshSystemDependingOnResponse(Socket client, ref WSResponse response, int productId, LicenseFile xml)
        {
            // If response is null or the web service isn't reachable, check offline mode
            if (response == null)
            {
                OnLog?.Invoke("Web service is not reachable", false);
            }
            else
            {
                OnLog?.Invoke($"Web service has given a response : {(eResult)response.Result}", false);
            }

            if (response == null || response.Result == (int)eResult.ServerDown)
            {
                // It se the serial key is still activated in case the user can't reach the server (offline system)
                if (xml != null)
                {
                    OnLog?.Invoke("Accepting seat with offline mode", true);
                    if (response == null)
                    {
                        response = new WSResponse();
                        // xml is never null
                        xmlToResponse(xml, response);
                    }
                    // For a ServerDown answer from the service, the seat limit comes from that
                    // answer's own AvailableSeats, not from the cached file.
                    checkAndAddSeat(client, response, productId);
                }
            }
            else if (response.Result == (int)eResult.OK)
            {
                OnLog?.Invoke("Accepting seat with online mode", true);
                // ModulesActivated refers to the response's own list rather than a copy.
                LicenseFile licenseXml = new LicenseFile()
                {
                    AutomaticallyRenewed = response.AutomaticallyRenewed,
                    ExpirationDate = response.ExpirationDate,
                    ModulesActivated = response.ModulesActivated,
                    IsSpecial = response.IsSpecial,
                    SerialKey = response.SerialKey,
                    AvailableSeats = response.AvailableSeats,
                    OfflineDateLimit = response.OfflineDateLimit,
                    IsOffline = false
                };
                // The bool result is not checked; a failed save is only logged inside
                // saveLicenseToEncryptedFile.
                saveLicenseToEncryptedFile(licenseXml, productId);
            }
            else if (response.Result == (int)eResult.ProductExpired || response.Result == (int)eResult.ProductDisabled || response.Result == (int)eResult.LicenseBlacklisted || response.Result == (int)eResult.LicenseExpired)
            {
                deleteLicenseFile(productId);
            }
        }

        /// <summary>
        /// Replaces a null response with ServerDown. A ServerDown reply with a cached file carries
        /// that file's license values so the client still has them while offline. Send failures are
        /// only logged.
        /// </summary>
        private void sendBackWebServiceResponse(Socket client, WSResponse response, LicenseFile xmlFile)
        {
            if (response == null)
            {
                OnLog?.Invoke($"Send response to client ({ClientToString(client)}): [NULL]", true);
                response = new WSResponse()
                {
                    Result = (int)eResult.ServerDown
                };
            }
            else
            {
                OnLog?.Invoke($"Send response to client ({ClientToString(client)}): [{(eResult)response.Result}]", true);
            }

            // Save XML in case the web service is down so when we retest it, we have our values
            if (response.Result == (int)eResult.ServerDown && xmlFile != null)
            {
                xmlToResponse(xmlFile, response);
            }

            // Send now
            try
            {
                SocketManager.Instance.Send(response.Write(), client);
            }
            catch (Exception ex)
            {
                writeException(ex);
            }
        }

        /// <summary>
        /// Always sets Result to ServerDown, so data from the cached file always reaches the client
        /// marked that way; the module list is shared rather than copied.
        /// </summary>
        private void xmlToResponse(LicenseWeb.Models.LicenseFile xml, WSResponse response)
        {
            response.Result = (int)eResult.ServerDown;
            response.SerialKey = xml.SerialKey;
            response.AutomaticallyRenewed = xml.AutomaticallyRenewed;
            response.AvailableSeats = xml.AvailableSeats;
            response.ExpirationDate = xml.ExpirationDate;
            response.IsSpecial = xml.IsSpecial;
            response.ModulesActivated = xml.ModulesActivated;
            response.OfflineDateLimit = xml.OfflineDateLimit;
        }

        #region Socket events

        // Client connected
        private void evClientConnected(Socket client)
        {
            OnLog?.Invoke($"New client ({ClientToString(client)}) connected", true);
            lock (_clients)
            {
                // A new entry holds no seat; it gets one only when checkAndAddSeat accepts a
                // request from this socket.
                _clients.Add(new Client() { Socket = client });
                OnLog?.Invoke($"Clients list contains now {_clients.Count} clients", false);
            }
        }

        // Client has disconnected
        private void evClientDisconnected(Socket client)
        {
            // Do nothing as this is on a shutdown
            if (_isClosing)
            {
                OnLog?.Invoke("License Service is shuting down, do nothing..", false);
                return;
            }
            OnLog?.Invoke($"Client ({ClientToString(client)}) disconnected", true);

            // Both locks are taken in the same order as in checkAndAddSeat.
            lock (_lockNbSeatsUsed)
            lock (_clients)
            {
                var client2 = _clients.Find(c => c.Socket == client);
                if (client2 != default(Client))
                {
                    if (client2.SeatTaken)
                    {
                        // The product entry is sure to exist here, since a seat is only marked
                        // after checkAndAddSeat has added the entry under the same lock.
                        _nbSeatsUsed[client2.ProductIdUsing].SeatsUsed--;
                        OnLog?.Invoke($"Seat released : {_nbSeatsUsed[client2.ProductIdUsing].SeatsUsed} on {_nbSeatsUsed[client2.ProductIdUsing].MaxSeats} used for product {client2.ProductIdUsing}", true);
                    }
                    else
                    {
                        OnLog?.Invoke($"No seat used by the client", false);
                    }

                    // Logs the return value of Remove, which is true when the entry was found and
                    // removed.
                    OnLog?.Invoke($"Removing client from list: {_clients.Remove(client2)}", false);
                }
                else
                {
                    OnLog?.Invoke($"Client ({ClientToString(client)}) could not be found in the list..", true);
                }
            }
        }

        /// <summary>
        /// Migrates a file from the fixed key to the per-machine key: decrypt, delete, then encrypt
        /// again under computerId. Any failing step is logged and returns null. If encryption fails
        /// after the delete succeeded, the original file is already gone.
        /// </summary>
        private string decryptFileFromHardcodedKey(string filePath, string computerId)
        {
            string xmlString;
            string hardcodedKey = "<LEGACY_LICENSE_KEY>";
            try
            {
                OnLog?.Invoke("Decrypting license file with hardcoded key..", false);
                xmlString = SecurityTools.Decrypt(filePath, hardcodedKey);
            }
            catch (Exception ex)
            {
                writeException(ex);
                return null;
            }

            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex2)
            {
                writeException(ex2);
                return null;
            }

            try
            {
                OnLog?.Invoke("Re-encrypting license with dynamic key..", false);
                SecurityTools.Encrypt(xmlString, filePath, computerId);
            }
            catch (Exception ex3)
            {
                writeException(ex3);
                return null;
            }

            return xmlString;
        }
        #endregion
        #region File I/O

        /// <summary>
        /// Tries the first computer ID as the key; a decrypt exception leaves xmlString null and
        /// triggers the fixed-key migration. A missing file or a failed migration returns null,
        /// which callers read as unreadable or corrupted.
        /// </summary>
        private LicenseWeb.Models.LicenseFile getLicenseFromEncryptedFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            string xmlString = null;
            // Only the first entry of GetComputerIds is the key, matching
            // saveLicenseToEncryptedFile; the web calls instead send all IDs joined.
            string computerId = Utils.GetComputerIds()[0];

            // Decrypt file
            try
            {
                OnLog?.Invoke("Decrypting license file with dynamic key..", false);
                xmlString = SecurityTools.Decrypt(filePath, computerId);
            }
            catch (Exception ex)
            {
                writeException(ex);
            }

            // Perhaps the license file is in an old encryption
            if (xmlString == null)
            {
                // Try to decrypt it with the hardcoded key
                xmlString = decryptFileFromHardcodedKey(filePath, computerId);
                if (xmlString == null)
                {
                    return null;
                }
            }

            return LicenseTools.XMLTools.DeserializeString<LicenseWeb.Models.LicenseFile>(xmlString);
        }

        /// <summary>
        /// Creates an empty file first when none exists, then serializes and encrypts into it with
        /// the first computer ID. Each failure is logged and returns false; if serialization fails
        /// after the create, the empty file stays behind.
        /// </summary>
        private bool saveLicenseToEncryptedFile(LicenseWeb.Models.LicenseFile xml, int productId)
        {
            string filePath = getFilePath(productId);
            if (!File.Exists(filePath))
            {
                OnLog?.Invoke($"Creating new license file {filePath}", false);
                File.Create(filePath).Close();
            }

            // Convert xml to string            
            string xmlString = null;
            try
            {
                OnLog?.Invoke("Serializing XML..", false);
                xmlString = LicenseTools.XMLTools.SerializeResult<LicenseWeb.Models.LicenseFile>(xml);
            }
            catch (Exception ex)
            {
                writeException(ex);
                return false;
            }

            // Save to file encrypted
            string computerId = Utils.GetComputerIds()[0];

            // Encrypt file
            try
            {
                OnLog?.Invoke("Encrypting file..", false);
                SecurityTools.Encrypt(xmlString, filePath, computerId);
            }
            catch (Exception ex)
            {
                writeException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A missing file does nothing; delete errors are logged and not passed on.
        /// </summary>
        private void deleteLicenseFile(int productId)
        {
            // Delete license
            string filePath = getFilePath(productId);
            try
            {
                if (File.Exists(filePath))
                {
                    OnLog?.Invoke($"Deleting file {filePath}..", false);
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                writeException(ex);
            }
        }

        #endregion

        #endregion

        #region Internal

        public static string ClientToString(Socket client, bool includePort = true)
        {
            IPEndPoint endPoint;
            // Under Mono a socket whose connection was reset no longer knows its peer: it answers null, or
            // throws when the reset came before the server asked.
            try { endPoint = (IPEndPoint)client.RemoteEndPoint; }
            catch (SocketException) { endPoint = null; }
            // A peer that can't be resolved is shown as this fixed text instead of throwing.
            if (endPoint == null) return "unknown address";
            IPAddress ip = IPAddress.Parse(endPoint.Address.ToString());
            // Produces the address then the port, for example an IPv4 peer on port 51234 ends in
            // ":51234".
            return $"{ip}:{endPoint.Port}";
        }

        private string getFilePath(int productId)
        {
            // Builds the same name pattern that readLicenseFiles looks for, under Path.
            return System.IO.Path.Combine(Path, $"license_server_{productId}.lic");
        }

        private static string maskSecret(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Keeps only the last four characters: a 14-character key such as ABCD-1234-WXYZ
            // becomes ten asterisks plus WXYZ. Keys of four characters or fewer are fully masked,
            // and null or empty values come back unchanged.
            return value.Length <= 4 ? new string('*', value.Length) : new string('*', value.Length - 4) + value.Substring(value.Length - 4);
        }

        /// <summary>
        /// Logs the message and one level of inner exception only, with no stack trace and no
        /// deeper inner exceptions.
        /// </summary>
        private void writeException(Exception e)
        {
            OnLog?.Invoke("Exception thrown:", true);
            OnLog?.Invoke(e.Message, true);
            if (e.InnerException != null)
            {
                OnLog?.Invoke(e.InnerException.Message, true);
            }
        }

        #endregion
    }
}
