using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

using Devices.CplParameters;

namespace Devices.ksp
{
    #region CPLManager
    /// <summary>
    /// Keeps the switcher state managers and collapses their change notifications into a queue that
    /// the panel polls with GetNextEvent. Everything except the queue stays null until Initialise
    /// succeeds.
    /// </summary>
    public class CPLManager
    {
        #region Fields

        public const int LocalPort = 6100;
        public const int RemotePort = 5000;
        private const string ApplicationName = "KSP";

        private CplClient.CPLClient client;

        SystemManager systemMgr;
        EMEMManager ememMgr;
        MacroManager macroMgr;
        SourceManager sourceMgr;
        Dictionary<MEBank, MEManager> meMgrs;
        Dictionary<DelegationBus, AuxBusManager> auxBusMgr;
        Dictionary<KFrameDelegationBus, AuxBusManager> kfAuxBusMgrs;

        bool connected;
        Queue<CPLStateEventType> eventQueue;

        #endregion

        #region Construction

        /// <summary>
        /// Only the queue exists after construction, so GetNextEvent can be polled before
        /// Initialise.
        /// </summary>
        public CPLManager()
        {
            client = null;

            systemMgr = null;
            ememMgr = null;
            macroMgr = null;
            sourceMgr = null;
            meMgrs = null;
            auxBusMgr = null;
            kfAuxBusMgrs = null;

            connected = false;
            eventQueue = new Queue<CPLStateEventType>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The state of the system component.
        /// </summary>
        public SystemManager ManagerSystem
        {
            get
            {
                return systemMgr;
            }
        }

        /// <summary>
        /// The state of the EMEM component.
        /// </summary>
        public EMEMManager ManagerEMEM
        {
            get
            {
                return ememMgr;
            }
        }

        /// <summary>
        /// The state of the macro component.
        /// </summary>
        public MacroManager ManagerMacro
        {
            get
            {
                return macroMgr;
            }
        }

        /// <summary>
        /// The state of the source component.
        /// </summary>
        public SourceManager ManagerSource
        {
            get
            {
                return sourceMgr;
            }
        }

        /// <summary>
        /// If the component is connected.
        /// </summary>
        public bool Connected
        {
            get
            {
                return connected;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the CPLClient and loads it's data into the system.
        /// </summary>
        /// <returns>If the load was successful</returns>
        public bool Initialise()
        {
            try
            {
                // connected is set before CreateStateObjects because that method refuses to build
                // anything unless it is true.
                client = CplClient.CPLProvider.Instance;
                connected = true;

                CreateStateObjects();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }

            // Reports true once the provider instance was obtained. A failure inside
            // CreateStateObjects is only logged and does not change the result.
            return connected;
        }

        /// <summary>
        /// Stops the CPLClient it's from updating and retrieving data.
        /// </summary>
        public void Deinitialise()
        {
            // Does nothing when not connected, so calling it twice is harmless.
            if (connected)
            {
                DestroyStateObjects();
                client = null;
                connected = false;
            }
        }

        /// <summary>
        /// Returns an enumeration of an event that occurred.
        /// </summary>
        /// <remarks>
        /// You need to call this often to avoid queue over flow.
        /// </remarks>
        /// <returns>An enumeration that defines the event that occurred.</returns>
        public CPLStateEventType GetNextEvent()
        {
            // Returns None when nothing is queued. Callers can poll until None to drain every
            // pending event.
            if (eventQueue.Count > 0)
            {
                lock (eventQueue)
                {
                    return eventQueue.Dequeue();
                }
            }
            return CPLStateEventType.None;
        }

        /// <summary>
        /// Returns null for a bank with no manager.
        /// </summary>
        public MEManager GetMEManager(MEBank me)
        {
            if (meMgrs.ContainsKey(me))
            {
                return meMgrs[me];
            }
            return null;
        }

        public AuxBusManager GetAuxBusManager(DelegationBus bus)
        {
            if (auxBusMgr.ContainsKey(bus))
            {
                return auxBusMgr[bus];
            }
            return null;
        }

        public AuxBusManager GetKFAuxBusManager(KFrameDelegationBus bus)
        {
            if (kfAuxBusMgrs.ContainsKey(bus))
            {
                return kfAuxBusMgrs[bus];
            }
            return null;
        }

        public AuxBusManager GetAuxBusManager(KFrameDelegationBus bus)
        {
            if (kfAuxBusMgrs.ContainsKey(bus))
            {
                return kfAuxBusMgrs[bus];
            }
            return null;
        }

        #endregion

        #region Methods - Internal

        /// <summary>
        /// Shared handler for every state manager. Initialize is handled here and never queued.
        /// Every other type goes to the queue for the caller.
        /// </summary>
        void StateObject_StateChanged(object sender, CPLStateEventType type)
        {
            if (type == CPLStateEventType.Initialize)
            {
                // Runs on each Initialize event. ME and aux managers are added only for banks and
                // buses not yet present, so repeated runs do not duplicate them.
                CreateMEandAUXObjects(); // Create the ME and AUXBus Objects incase they where missed during startup.
            }
            else
            {
                AddEventToQueue(type);
            }
        }

        /// <summary>
        /// systemMgr must be built first, because its IsEnchilada flag picks which aux dictionary
        /// exists. Only one of kfAuxBusMgrs and auxBusMgr is created here; CreateMEandAUXObjects
        /// creates the other if the model the frame reports later changes IsEnchilada.
        /// </summary>
        void CreateStateObjects()
        {
            // Exceptions are logged and swallowed, so managers created before a failure remain in
            // place.
            try
            {
                if (connected && (client != null))
                {
                    // Go Ahead and Create these Objects.
                    systemMgr = new SystemManager(CplClient.CPLProvider.Instance);
                    systemMgr.StateChanged += StateObject_StateChanged;

                    ememMgr = new EMEMManager();
                    ememMgr.StateChanged += StateObject_StateChanged;

                    macroMgr = new MacroManager();
                    macroMgr.StateChanged += StateObject_StateChanged;

                    sourceMgr = new SourceManager(client);
                    sourceMgr.StateChanged += StateObject_StateChanged;

                    // Created empty here. It is filled only when an Initialize event arrives.
                    meMgrs = new Dictionary<MEBank, MEManager>();

                    // Initialize this object incase it is an Enchilada Switcher
                    if (systemMgr.IsEnchilada)
                    {
                        kfAuxBusMgrs = new Dictionary<KFrameDelegationBus, AuxBusManager>();
                    }
                    else
                    {
                        auxBusMgr = new Dictionary<DelegationBus, AuxBusManager>();
                    }
                }
                else
                {
                    LogNut.LogManager.LogError("Client not connected or client object is null.");
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Needs CreateStateObjects to have run first. meMgrs being non-null is the sign that it
        /// did. Until this method runs, the ME and aux dictionaries stay empty.
        /// </summary>
        void CreateMEandAUXObjects()
        {
            try
            {
                if (connected && (client != null) && (meMgrs != null))
                {
                    // Build a complete list of me managers.
                    foreach (MEBank me in systemMgr.ValidMEs)
                    {
                        bool need2Add = true;
                        // A bank counts as present when an existing manager reports the same ME.
                        // That is checked by scanning the values, not by dictionary key.
                        foreach (MEManager m in meMgrs.Values)
                        {
                            if (m.ME == me)
                            {
                                need2Add = false;
                                break;
                            }
                        }
                        if (need2Add)
                        {
                            MEManager meMgr = new MEManager(me);
                            meMgr.StateChanged += StateObject_StateChanged;
                            meMgrs.Add(me, meMgr);
                        }
                    }

                    if (systemMgr.IsEnchilada)
                    {
                        // The frame reports its model after start, so the dictionary follows the model now known.
                        if (kfAuxBusMgrs == null)
                            kfAuxBusMgrs = new Dictionary<KFrameDelegationBus, AuxBusManager>();
                        if (kfAuxBusMgrs != null)
                        {
                            // Walks the enum from AUX1 to eDPMBUSLAST inclusive with ++. This relies on
                            // those enum values being contiguous.
                            for (KFrameDelegationBus i = KFrameDelegationBus.AUX1; i <= KFrameDelegationBus.eDPMBUSLAST; ++i)
                            {
                                if (kfAuxBusMgrs.ContainsKey(i))
                                    continue;
                                AuxBusManager auxBusMgr = new AuxBusManager(i);
                                auxBusMgr.StateChanged += StateObject_StateChanged;
                                kfAuxBusMgrs.Add(i, auxBusMgr);
                            }
                        }
                    }
                    else
                    {
                        if (auxBusMgr == null)
                            auxBusMgr = new Dictionary<DelegationBus, AuxBusManager>();
                        if (auxBusMgr != null)
                        {
                            // Create all AuxBusses a Classic KFrame supports.
                            for (DelegationBus i = DelegationBus.AUX1; i <= DelegationBus.eDPMBUSLAST; ++i)
                            {
                                if (this.auxBusMgr.ContainsKey(i))
                                    continue;
                                AuxBusManager auxBusMgr = new AuxBusManager(i);
                                auxBusMgr.StateChanged += StateObject_StateChanged;
                                this.auxBusMgr.Add(i, auxBusMgr);
                            }
                        }
                    }
                }
                else
                {
                    LogNut.LogManager.LogError("Client not connected or client object is null.");
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Each manager is unsubscribed before its reference is dropped. The system manager goes
        /// last, after the ME and aux managers.
        /// </summary>
        void DestroyStateObjects()
        {
            try
            {
                if (connected)
                {
                    if (ememMgr != null)
                    {
                        ememMgr.Unsubscribe();
                        ememMgr = null;
                    }
                    if (macroMgr != null)
                    {
                        macroMgr.Unsubscribe();
                        macroMgr = null;
                    }
                    if (sourceMgr != null)
                    {
                        sourceMgr.Unsubscribe();
                        sourceMgr = null;
                    }
                    if (meMgrs != null)
                    {
                        foreach (MEManager me in meMgrs.Values)
                        {
                            me.Unsubscribe();
                        }
                        meMgrs = null;
                    }
                    if (auxBusMgr != null)
                    {
                        foreach (AuxBusManager auxBus in auxBusMgr.Values)
                        {
                            auxBus.Unsubscribe();
                        }
                        auxBusMgr = null;
                    }
                    if (kfAuxBusMgrs != null)
                    {
                        foreach (AuxBusManager auxBus in kfAuxBusMgrs.Values)
                        {
                            auxBus.Unsubscribe();
                        }
                        kfAuxBusMgrs = null;
                    }
                    if (systemMgr != null)
                    {
                        systemMgr.Unsubscribe();
                        systemMgr = null;
                    }
                }
                else
                {
                    LogNut.LogManager.LogError("Client not connected or client object is null.");
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// An event type already waiting is not queued again, so the queue holds at most one entry
        /// per CPLStateEventType value. Repeated changes merge into one notification, placed where
        /// the first one arrived.
        /// </summary>
        void AddEventToQueue(CPLStateEventType type)
        {
            // State managers raise events from their own handlers while the panel dequeues, so the
            // lock serialises writers against each other and against Dequeue.
            lock (eventQueue)
            {
                if (!eventQueue.Contains(type))
                {
                    eventQueue.Enqueue(type);
                }
            }
        }

        #endregion
    }
    #endregion
}
