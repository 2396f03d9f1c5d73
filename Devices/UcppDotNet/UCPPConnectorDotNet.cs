/*
 * Wraps a native UCPPConnector and raises a managed Connection event when a connection arrives.
 * OnReceiveConnection wraps each incoming native connection pointer in a new UCPPConnectionDotNet
 * and passes it to the subscribed handlers.
 */
using System;
using System.Runtime.CompilerServices;

using UCPPConnection_t = global::UCPPConnection;
using UCPPConnector_t = global::UCPPConnector;

namespace Devices.UcppDotNet
{
    public class UCPPConnectorDotNet
    {

        public delegate void ConnectionHandler(UCPPConnectionDotNet e);

        private ConnectionHandler connectionHandler;

        /// <summary>
        /// Occurs when a connection request has been received.
        /// </summary>
        public event ConnectionHandler Connection
        {
            // The synchronized accessors lock the instance, so concurrent add and remove calls
            // cannot lose a combined delegate.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.connectionHandler = (ConnectionHandler)Delegate.Combine(this.connectionHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.connectionHandler = (ConnectionHandler)Delegate.Remove(this.connectionHandler, value);
            }
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="value0">value0</param>
        protected void raise_Connection(UCPPConnectionDotNet value0)
        {
            // Reading the field once into a local keeps a concurrent remove from nulling it
            // between the check and the call.
            ConnectionHandler connection = this.connectionHandler;
            if (connection != null)
            {
                connection(value0);
            }
        }

        private unsafe UCPPConnector_t* ucppConnector;

        internal unsafe UCPPConnector_t* GetUCPPConnector() {
            return this.ucppConnector;
        }

        private unsafe void OnReceiveConnection(UCPPConnection_t* connection)
        {
            // The wrapper only stores the pointer. A new one is made on every call, even when
            // there are no subscribers.
            var connectionDotNet = new UCPPConnectionDotNet(connection);
            ConnectionHandler handler = this.connectionHandler;
            if (handler != null)
            {
                handler(connectionDotNet);
            }
        }
    }
}
