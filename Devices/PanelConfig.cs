/*
 * Lazily created singleton that connects a UCPP client to the panel, tracks the connection in
 * isConnected and keeps panel property subscriptions alive. Construction wires the client events
 * (value updates, connection status) and the PanelDeviceState events (new subscriptions, property
 * creation) before any connection is made. ConnectToPCU connects once and resubscribes.
 * ReconnectToPCU starts a worker thread that retries Connect until it succeeds, then resubscribes,
 * on the UI dispatcher when one is set. Incoming values are routed by id into PanelDeviceState,
 * and a disconnect clears the provider's connection unless a retry loop is running.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using CplClient;
using Devices.CplParameters;
using Devices.UcppDotNet;
using LogNut;
using System;
using System.Windows;
using System.Threading;

namespace Devices
{
    public class PanelConfig
    {
        #region Variables

        #region Global Variables

        /// <summary>
        /// The g_ fields hold the last client, IP and port passed to InitConnection.
        /// WaitTillPanelPresent retries with them, so ReconnectToPCU relies on an earlier
        /// ConnectToPCU having set them.
        /// </summary>
        UCPPClientDotNet g_Client = null;
        string g_IP = "";
        ushort g_Port = 0;

        #endregion

        #region Private Variable

        private UCPPProviderClass ucppProvider;
        private UCPPClientDotNet client;
        private PanelDeviceState state;
        private PCUConfigClass pcuConfig;

        private delegate void ReconnectCallBack();
        /// <summary>
        /// When this is null, the reconnect steps run on whichever thread calls them.
        /// </summary>
        private Dispatcher dispatcherUIThread;
        #endregion

        #region Public Variables

        public PanelDeviceState State
        {
            get { return state; }
        }

        public IProperty IsConnected
        {
            get { return isConnected; }
        }

        public PCUConfigClass PcuConfig
        {
            get { return pcuConfig; }
        }

        public Dispatcher DispatcherUIThread
        {
            get { return dispatcherUIThread; }
            set
            {
                dispatcherUIThread = value;
            }
        }

        /// <summary>
        /// A new thread is created for each reconnect request.
        /// </summary>
        protected Thread waitTillPanelPresentThread;
        /// <summary>
        /// True from the start of a retry loop until Reconnect finishes. OnConnStatus reads it to
        /// skip ClearConnection while retrying.
        /// </summary>
        private bool isTryingToConnect = false;
        
        #endregion

        #region Static Variables

        private static PanelConfig instance = null;

        public static PanelConfig Instance
        {
            get
            {
                if (instance == null)
                    instance = new PanelConfig();
                return instance;
            }
        }
        /// <summary>
        /// Starts false and is changed only by OnConnStatus and by a failed ConnectToPCU.
        /// </summary>
        DeviceProperty isConnected = new DeviceProperty("isConnected", false);
        #endregion

        #endregion

        #region Constructors
        
        private PanelConfig()
        {
            Initialize();

        }

        #endregion

        #region Methods

        #region Initialize Methods
        /// <summary>
        /// Classes go first so that, once the state raises AddSubscription, ucppProvider is already
        /// set for OnAddSubscription.
        /// </summary>
        void Initialize()
        {
            InitClasses();

            InitState();
        }

        void InitClasses()
        {
            try
            {
                // The same provider instance that OnConnStatus clears on disconnect.
                ucppProvider = UCPPProviderFactory.PanelConfigInstance;

                client = new UCPPClientDotNet();
                // Handlers are attached before any Connect call, so the first status and value
                // callbacks reach this class.
                client.UpdateState += OnUpdateState;
                client.ConnStatus += OnConnStatus;

                pcuConfig = new PCUConfigClass(ucppProvider);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void InitState()
        {
            state = new PanelDeviceState();
            state.AddSubscription += OnAddSubscription;
            state.AddPanelProperty += OnAddPanelProperty;
        }

        #endregion

        #region Connect/Disconnect Methods

        private bool InitConnection(string ip, ushort p_Port)
        {
            g_Client = client;
            g_IP = ip;
            g_Port = p_Port;

            bool isSuccess = ucppProvider.Connect(g_IP, g_Port, g_Client);
            return isSuccess;
        }

        /// <summary>
        /// Disconnects without disposing, so the provider can be reused for the next connect. It
        /// does nothing while isConnected is false.
        /// </summary>
        private void DeinitConnection()
        {
            if ((bool)IsConnected.Property)
                ucppProvider.Disconnect();
        }

        /// <summary>
        /// Unlike DeinitConnection, this also disposes the provider. Both do nothing while
        /// isConnected is false.
        /// </summary>
        public void Disconnect()
        {
            if ((bool)IsConnected.Property)
            {
                ucppProvider.Disconnect();
                ucppProvider.Dispose();
            }
        }

        #endregion

        #region Panel Connection Methods
        public void ConnectToPCU(string panelIp, ushort panelPort)
        {
            try
            {
                // Any existing connection is dropped before the new address is used.
                if ((bool)isConnected.Property)
                {
                    DeinitConnection();
                }

                bool isSuccess = InitConnection(panelIp, panelPort);

                // A failed connect only marks the state disconnected and does not retry;
                // Resubscribe still runs in both cases.
                if (!isSuccess)
                {
                    isConnected.ModifyProperty(false);
                }

                // Re-sends every known SID, so properties created before connecting also get
                // subscribed.
                Resubscribe();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
            
        }

        /// <summary>
        /// Queues CallReconnectThread when called from a thread other than the UI thread. With
        /// no dispatcher, or when called on the UI thread, it is called directly.
        /// </summary>
        private void InvokeCallReconnectThreadDispatcher()
        {
            try
            {
                if (dispatcherUIThread != null && !dispatcherUIThread.CheckAccess())
                {
                    dispatcherUIThread.BeginInvoke(DispatcherPriority.Send, new ReconnectCallBack(CallReconnectThread));
                }
                else
                {
                    CallReconnectThread();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void CallReconnectThread()
        {
            try
            {
                // A default Thread is a foreground thread, so the retry loop keeps the process
                // alive until Connect succeeds.
                waitTillPanelPresentThread = new Thread(TryToConnect);
                waitTillPanelPresentThread.Start();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Returns as soon as the worker thread is started or queued; the connect itself happens on
        /// that thread.
        /// </summary>
        public void ReconnectToPCU()
        {
            try
            {
                //if connected then disconnect, it will take care automatically when first time it will try to connect because we are sending callback coonect status as false
                if ((bool)isConnected.Property)
                {
                    DeinitConnection();
                }

                ReinitConnection();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void ReinitConnection()
        {
            InvokeCallReconnectThreadDispatcher();
        }

        /// <summary>
        /// Runs on the worker thread. If the wait loop throws, the exception is logged there and
        /// the reconnect dispatch below still runs.
        /// </summary>
        private void TryToConnect()
        {
            try
            {
                isTryingToConnect = true;
                WaitTillPanelPresent();
                InvokeReconnectDispatcher();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Calls Connect repeatedly with no delay until it returns true. An exception ends the
        /// loop, is logged, and returns to TryToConnect.
        /// </summary>
        private void WaitTillPanelPresent()
        {
            try
            {
                bool isSuccess = false; //first time put it as false so thatit will enter the while loop
                while (!isSuccess)
                {
                    isSuccess = ucppProvider.Connect(g_IP, g_Port, g_Client);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Called from the worker thread, where CheckAccess is false, so with a dispatcher
        /// Reconnect is queued on the UI thread. Without a dispatcher it runs on the worker thread.
        /// If this is reached on the dispatcher's own thread, nothing runs.
        /// </summary>
        private void InvokeReconnectDispatcher()
        {
            try
            {
                if (dispatcherUIThread != null)
                {
                    if (!dispatcherUIThread.CheckAccess())
                    {
                        dispatcherUIThread.BeginInvoke(DispatcherPriority.Send, new ReconnectCallBack(Reconnect));

                    }
                }
                else
                {
                    Reconnect();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void Reconnect()
        {
            try
            {
                Resubscribe();
                // Cleared only after Resubscribe succeeds; if Resubscribe throws, the flag stays
                // true and later disconnects skip ClearConnection.
                isTryingToConnect = false;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
            
        }

        #endregion

        #region UCPPProvide Related Events
        private void OnUpdateState(ParameterValueDotNet e)
        {
            try
            {
                // Only ids the state already knows get a value; unknown ids are still logged
                // below.
                PanelDeviceProperty property = state.GetPropertyToWrite(e.ID);

                if (property != null)
                {
                    property.SetProperty(e.Value);
                }

                LogManager.Log(string.Format("PanelConfig SID: id={0}, value={1}", e.ID, e.Value));
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void OnConnStatus(EConnStatusDotNet e)
        {
            try
            {
                switch (e)
                {
                    case EConnStatusDotNet.kConnected:
                        isConnected.ModifyProperty(true);
                        LogManager.Log("Panel Config Connection Status: Connected");
                        break;
                    case EConnStatusDotNet.kDisconnected:
                        isConnected.ModifyProperty(false);
                        // Skipped during a retry loop, so the provider's connection is not cleared
                        // while Connect is being retried.
                        if(!isTryingToConnect)
                            UCPPProviderFactory.PanelConfigInstance.ClearConnection();
                        LogManager.Log("Panel Config Connection Status: Disconnected");
                        break;
                    default:
                        LogManager.Log("Panel Config Connection Status: UnKnown");
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion

        #region PanelConfig Methods

        private void OnAddSubscription(string sid)
        {
            try
            {
                ucppProvider.Subscribe(sid);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Factory used by PanelDeviceState to create a property for a new SID.
        /// </summary>
        private PanelDeviceProperty OnAddPanelProperty(string sid)
        {
            PanelDeviceProperty property = new PanelDeviceProperty(sid);
            return property;
        }

        /// <summary>
        /// Subscribes every property the state holds, whether or not it was subscribed before.
        /// </summary>
        private void Resubscribe()
        {
            List<PanelDeviceProperty> sidList = state.GetAllProperties();

            foreach (PanelDeviceProperty panelDevicePropery in sidList)
            {
                ucppProvider.Subscribe(panelDevicePropery.SID);
            }
        }
        #endregion

        #region Reset Methods

        /* Used to reboot the panel*/
        public void Reset()
        {
            // The reboot call carries a single MODE parameter set to "OS".
            ParameterListDotNet eventData = new ParameterListDotNet();
            eventData.AddString("MODE", "OS");

            ucppProvider.CallFunctionId("PANEL.SYSTEM.REBOOT", eventData);
        }

        #endregion

        #endregion
    }
}
