/*
 * Owns one UCPP connection and runs its requests as tasks on a message pump. SetMode, Subscribe,
 * UnSubscribe and CallFunctionId only enqueue tasks. ProcessMessage runs each task under
 * lockObject, after waiting until a Connect has succeeded. Connect, Disconnect and ClearConnection
 * open or close that wait gate and touch the connection under the same lock, so running a task and
 * changing the connection do not overlap.
 */
using LogNut;
using SwitcherMenuShared.Threading;
using System;
using System.Threading;
using Devices.UcppDotNet;

namespace Devices
{
    public class UCPPProviderClass : MessagePump<UcppTask, UccpTaskQueue> , IUCPPConnectionProvider
    {
        private UcppTaskFactory taskFactory;
        private UCPPConnectionDotNet connection;
        private ETransportDotNet connectionTransport;
        /// <summary>
        /// Stays closed until a Connect returns true. ProcessMessage blocks on it, so tasks queued
        /// while disconnected wait and then run in queue order.
        /// </summary>
        private ManualResetEvent connectedWaitEvent = new ManualResetEvent(false);
        private object lockObject = new object();

        public UCPPProviderClass(ETransportDotNet connectionTransport)
            : base(new UccpTaskQueue())
        {
            this.connectionTransport = connectionTransport;
            taskFactory = new UcppTaskFactory(this);
        }

        /// <summary>
        /// Exceptions from the connection reach the caller. The log line is written whenever no
        /// exception occurs, even when the connect returned false.
        /// </summary>
        public bool Connect(string host, ushort port, UCPPClientDotNet client)
        {
            bool result = false;

            try
            {
                lock (lockObject)
                {
                    result = Connection.Connect(host, port, client);
                }

                if (result)
                {
                    connectedWaitEvent.Set();
                }

                LogManager.Log(string.Format("Panel Connection: host={0}, port={1}", host, port));
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        public void SetMode()
        {
            MessageQueue.Add(taskFactory.GetUcppSetReliableModeTask());
        }

        public void Disconnect()
        {
            try
            {
                // The gate is closed before disconnecting so the pump stops starting new tasks. A
                // task already past WaitOne still runs once the lock is free.
                connectedWaitEvent.Reset();
                lock (lockObject)
                {
                    Connection.Disconnect();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public void ClearConnection()
        {
            try
            {
                connectedWaitEvent.Reset();
                lock (lockObject)
                {
                    // Drops the connection, and the next access of Connection creates a new one
                    // with the same transport.
                    connection = null;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public void Subscribe(string sid)
        {
            MessageQueue.Add(taskFactory.GetUcppSubscribeTask(sid));
        }

        public void UnSubscribe(string sid)
        {
            MessageQueue.Add(taskFactory.GetUcppUnsubscribeTask(sid));
        }

        public void CallFunctionId(string fid, UcppDotNet.ParameterListDotNet paramList)
        {
            MessageQueue.Add(taskFactory.GetUcppCallFunctionIdTask(fid, paramList));
        }

        /// <summary>
        /// Created on first use and again after ClearConnection.
        /// </summary>
        private UCPPConnectionDotNet Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = new UCPPConnectionDotNet(connectionTransport);
                }
                return connection;
            }
        }

        #region IUCPPConnectionProvider Members

        UCPPConnectionDotNet IUCPPConnectionProvider.Connection
        {
            get { return this.Connection; }
        }

        #endregion

        public override void ProcessMessage(UcppTask message)
        {
            connectedWaitEvent.WaitOne();

            lock (lockObject)
            {
                message.ProcessMessage();
            }
        }
    }
}
