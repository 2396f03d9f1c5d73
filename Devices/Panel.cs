/*
 * Keeps one process-wide link to the control panel. The instance is created on first read, builds
 * a UCPP client and two property stores, and wires the stores' events back to itself: adding a
 * property creates a PanelDeviceProperty for the SID, and a subscription request is passed to the
 * provider. ConnectToPanel opens the provider connection with that client and then resubscribes
 * State's properties. Panel values come back through OnUpdateState, and status reports through
 * OnConnStatus, which keeps isConnected current.
 */
using System;
using System.Collections.Generic;
using Devices.UcppDotNet;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Singleton that holds the operational UCPP link to the control panel. Properties in State are
    /// subscribed on the panel as soon as they are added; properties in StateList are subscribed by
    /// the device layer through SubscribeSID. A value from the panel is written into the property of
    /// State or StateList that holds its SID.
    /// </summary>
    public class Panel
    {
        #region Variables

        #region Private Variable

        /// <summary>
        /// Taken from UCPPProviderFactory.PanelInstance, so it is the same provider object that
        /// OnConnStatus clears on disconnect.
        /// </summary>
        private UCPPProviderClass ucppProvider;
        private UCPPClientDotNet client;
        private PanelDeviceState state;
        private PanelDeviceStateList stateList;
        private string panelIP = "";
        /// <summary>
        /// Set only from the provider's status callbacks, not from the result of Connect;
        /// ConnectToPanel reads it to decide whether to disconnect first.
        /// </summary>
        private bool isConnected = false;

        #endregion

        #region Public Variables

        public PanelDeviceState State
        {
            get { return state; }
        }

        public PanelDeviceStateList StateList
        {
            get { return stateList; }
        }

        /// <summary>
        /// The address given to the last ConnectToPanel; empty before the first one.
        /// </summary>
        public string PanelIP
        {
            get { return panelIP; }
        }

        #endregion

        #region Static Variables

        private static Panel instance = null;

        public static Panel Instance
        {
            get
            {
                if (instance == null)
                    instance = new Panel();
                return instance;
            }
        }

        #endregion

        #endregion

        #region Constructors

        private Panel()
        {
            // InitClasses runs first so the provider and client exist before the stores' handlers
            // can call them. If InitClasses throws, the exception is only logged, and later calls
            // that use the null provider fail inside their own try blocks and are logged there.
            InitClasses();

            InitState();
        }

        #endregion

        #region Methods

        #region Initialize Methods

        void InitClasses()
        {
            try
            {
                ucppProvider = UCPPProviderFactory.PanelInstance;

                client = new UCPPClientDotNet();
                // Both handlers are attached before the client is handed to Connect, so no state
                // or status raised by the connection is missed.
                client.UpdateState += OnUpdateState;
                client.ConnStatus += OnConnStatus;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void InitState()
        {
            state = new PanelDeviceState();
            // Both stores share the same two handlers, so subscriptions from State and StateList
            // reach the same provider.
            state.AddSubscription += OnAddSubscription;
            state.AddPanelProperty += OnAddPanelProperty;

            stateList = new PanelDeviceStateList();
            stateList.AddSubscription += OnAddSubscription;
            stateList.AddPanelProperty += OnAddPanelProperty;
        }

        #endregion

        #region Panel Connection Methods

        /// <summary>
        /// Drops an existing connection first, then connects and subscribes every property State
        /// holds. Subscriptions made before the connection wait in the provider until it is up.
        /// </summary>
        public void ConnectToPanel(string panelIp, ushort panelPort)
        {
            try
            {
                // A second ConnectToPanel with the panel reported connected first drops the old
                // link; if the status is disconnected or unknown, Connect is called directly.
                if (isConnected)
                {
                    ucppProvider.Disconnect();
                }

                // Stored before Connect, so PanelIP holds the requested address even when Connect
                // throws.
                panelIP = panelIp;
                ucppProvider.Connect(panelIp, panelPort, client);

                // Only State's properties are resubscribed here; StateList entries depend on
                // SubscribeSID.
                Resubscribe();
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
                // State is searched first, so when both stores hold the SID, only State's property
                // is written.
                PanelDeviceProperty property = state.GetPropertyToWrite(e.ID) ?? stateList.GetPropertyToWrite(e.ID);

                if (property != null)
                {
                    property.SetProperty(e.Value);
                }

                // The value is logged whether or not a matching property was found.
                LogManager.Log(string.Format("Panel SID: id={0}, value={1}", e.ID, e.Value));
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
                        isConnected = true;
                        LogManager.Log("Panel Connection Status: Connected");
                        break;
                    case EConnStatusDotNet.kDisconnected:
                        isConnected = false;
                        // The next Connect then builds a fresh connection.
                        UCPPProviderFactory.PanelInstance.ClearConnection();
                        LogManager.Log("Panel Connection Status: Disconnected");
                        break;
                    default:
                        LogManager.Log("Panel Connection Status: UnKnown");
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        #endregion

        #region Panel Methods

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

        private PanelDeviceProperty OnAddPanelProperty(string sid)
        {
            PanelDeviceProperty property = new PanelDeviceProperty(sid);
            return property;
        }

        private void Resubscribe()
        {
            // Calls the provider directly rather than through OnAddSubscription, so a failing
            // Subscribe throws to ConnectToPanel's catch and the remaining SIDs are skipped.
            List<PanelDeviceProperty> sidList = state.GetAllProperties();

            foreach (PanelDeviceProperty panelDeviceProperty in sidList)
            {
                ucppProvider.Subscribe(panelDeviceProperty.SID);
            }
        }

        #endregion

        #endregion
    }
}
