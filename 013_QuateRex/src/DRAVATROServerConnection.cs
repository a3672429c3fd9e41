using System;
using System.Linq;
using System.Windows;
using System.ServiceModel;
using QuateRex.MireVan;

namespace QuateRex
{
    public class DRAVATROServerConnection
    {
        /// <summary>
        /// private members
        /// </summary>
        private HBSAPIClient m_client;
        private bool m_subscribed;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public DRAVATROServerConnection()
        {
            m_client = null;
        }

        /// <summary>
        /// Retrieves DRAVATRO Service Client
        /// </summary>
        public HBSAPIClient DRAVATROServiceClient
        {
            // Each read checks the session and may create a new client, so the returned instance
            // can differ between reads and can be null if connecting failed.
            get
            {
                // try to connect
                ConnectToDRAVATROServer();

                return m_client;
            }
        }

        /// <summary>
        /// Connects to DRAVATRO WCF Service
        /// </summary>
        public bool ConnectToDRAVATROServer()
        {
            bool session_connected = true;
            if (m_client != null)
            {
                // A client in any state other than Opened is discarded without closing and
                // replaced with a new one.
                if (m_client.State != CommunicationState.Opened)
                {
                    session_connected = false;
                    m_client = null;
                }
                else if (!m_subscribed)
                {
                    // The subscription failed last time: this client is released and a new one
                    // subscribes below.
                    m_client.Abort();
                    m_client = null;
                }
            }

            if (null == m_client)
            {
                session_connected = false;
                try
                {
                    // Every new session gets its own callback object, bound to the "NamedPipe"
                    // endpoint configuration.
                    InstanceContext context = new InstanceContext(new RevitAPIImp());
                    m_client = new HBSAPIClient(context, "NamedPipe");
                    // MaxValue on both channels means a call never times out, so a service that
                    // stops answering blocks the caller indefinitely.
                    m_client.InnerChannel.OperationTimeout = System.TimeSpan.MaxValue;
                    m_client.InnerDuplexChannel.OperationTimeout = System.TimeSpan.MaxValue;
                    // Returns true only when the subscription succeeds; a failed or throwing
                    // subscribe keeps the client for this call, and the next call releases it
                    // and subscribes again.
                    m_subscribed = false;
                    session_connected = m_subscribed = m_client.Subscribe();
                }
                catch (System.Exception)
                {
                }
            }

            // Returns true only when an already Opened client was reused or a fresh subscription
            // succeeded.
            return session_connected;
        }

        /// <summary>
        /// Disconnects from DRAVATRO WCF service
        /// </summary>
        public void DisconnectFromDRAVATROServer()
        {
            if (m_client != null)
            {
                // Unsubscribes before Close so the service stops calling back before the channel
                // goes away.
                try
                {
                    m_client.Unsubscribe();

                    m_client.Close();
                }
                catch (System.Exception)
                {
                    m_client.Abort();
                }
                m_client = null;
            }
        }
    }
}
