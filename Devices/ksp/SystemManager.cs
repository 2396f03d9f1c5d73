/*
 * Tracks switcher-wide state over CPL: which MEBank values are assigned, whether the soft panel
 * option is licensed, the system model, and the aux bus delegation button mappings. The
 * constructor reads the model and aux bus count from Frame.Instance and then subscribes; CPL
 * callbacks update the shared fields and raise StateChanged with System, Config or Initialize. The
 * SystemModel setter derives IsEnchilada, which picks the mapping dictionary that button updates
 * land in and how customizeBusses fills MEBkgdBus.bussArray. validMEs is locked on every access,
 * while the mapping dictionaries are handed out and written without a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CplClient;
using System.ComponentModel;
using Devices.CPLClientDotNet;
using CPLClient = CplClient.CPLClient;
using CPLListSubscription = CplClient.CPLListSubscription;
using CPLSubscription = CplClient.CPLSubscription;
using EventNameEventArgs = CplClient.EventNameEventArgs;
using ResourceAllocateItemEventArgs = CplClient.ResourceAllocateItemEventArgs;
using SoftwareOptItemMisEventArgs = CplClient.SoftwareOptItemMisEventArgs;

namespace Devices.ksp
{
    public class SystemManager
    {
        #region delegates/events

        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        public event StateChangeEvent StateChanged;

        #endregion

        #region private members

        private E_VideoFrameRate videoFrameRate;
        private int auxBusCount;
        /// <summary>
        /// Shared with the CPL resource-allocation handler; every read and write locks on the list
        /// itself.
        /// </summary>
        private List<MEBank> validMEs;
        private bool isLicensed;
        private bool isEnchilada;
        private E_SystemModel systemModel;
        private CPLClient client;

        private CPLListSubscription subList;
        private CPLSubscription sub;

        /// <summary>
        /// Keyed by the button number taken from bits 8–11 of the DID, so keys fall in 0 to 15.
        /// This dictionary is filled when IsEnchilada is false, and kfAuxDelegationButtonMappings
        /// when it is true.
        /// </summary>
        Dictionary<int, DelegationBus> auxDelegationButtonMappings;
        Dictionary<int, KFrameDelegationBus> kfAuxDelegationButtonMappings;

        #endregion

        #region constructror

        public SystemManager(CPLClient client)
        {
            videoFrameRate = (E_VideoFrameRate)999;
            validMEs = new List<MEBank>();

            this.client = client;
            sub = null;
            subList = null;
            isLicensed = false;

            // Assigning through the property rather than the field also sets IsEnchilada before
            // Subscribe runs.
            SystemModel = Frame.Instance.SystemModel;

            auxBusCount = Frame.Instance.NumberOfAuxBusses;

            auxDelegationButtonMappings = new Dictionary<int, DelegationBus>();
            kfAuxDelegationButtonMappings = new Dictionary<int, KFrameDelegationBus>();

            Subscribe();
        }

        #endregion

        #region private methods

        /// <summary>
        /// The int button is cast straight to eAuxBusDelegationButton, so callers pass values from
        /// that enum's range, as the loop in Subscribe does.
        /// </summary>
        private static E_DID GetAuxDelegateButtonMappingDID(int button)
        {
            E_DID did = (E_DID) CPLDeviceIdEncoder.Encode(
                E_CrossbarTypes.eAuxBusDelegation, (eAuxBusDelegationButton)button, 
                eAuxBusDelegSection.eSrcIdMapping);

            return did;
        }

        #endregion

        #region public properties

        public E_VideoFrameRate VideoFrameRate { get { return videoFrameRate; } }

        public int AuxBusCount { get { return auxBusCount; } }

        /// <summary>
        /// Returns a snapshot copied under the lock, so callers can iterate it while CPL callbacks
        /// add or remove entries; changes to the copy don't reach validMEs.
        /// </summary>
        public List<MEBank> ValidMEs
        {
            get
            {
                lock (validMEs)
                {
                    return new List<MEBank>(validMEs);
                }
            }
        }

        public bool IsLicensed { get { return isLicensed; } }

        public bool IsEnchilada { get { return isEnchilada; } set { isEnchilada = value; } }

        /// <summary>
        /// Returns the live dictionary, not a copy; sub_Receive writes to it without a lock.
        /// </summary>
        public Dictionary<int, DelegationBus> AuxDelegationButtonMappings
        {
            get { return auxDelegationButtonMappings; }
        }

        public Dictionary<int, KFrameDelegationBus> KFAuxDelegationButtonMappings
        { 
            get { return kfAuxDelegationButtonMappings; }
        }

        public E_SystemModel SystemModel
        {
            get
            {
                return this.systemModel;
            }

            // IsEnchilada becomes true only for eMCS7112 and eMCS7111, and false for every other
            // model.
            set
            {
                this.systemModel = value;
                if ((this.systemModel == E_SystemModel.eMCS7112 ) ||(this.systemModel == E_SystemModel.eMCS7111 ))
                    IsEnchilada = true;
                else
                    IsEnchilada = false;
            }
        }


        #endregion

        #region public methods

        public void Subscribe()
        {
            try
            {
                if (client != null)
                {
                    sub = client.CreateSubscription();
                    subList = client.CreateListSubscription();
                    sub.Receive += new CPLSubscription.ReceiveEventHandler(sub_Receive);
                    subList.ReceiveResourceAllocateEvent += new CPLListSubscription.ReceiveResourceAllocateEventHandler(subList_ReceiveResourceAllocateEvent);
                    // Each list handler is attached before the Subscribe call whose items it
                    // handles.
                    subList.Subscribe(E_LID.eToggleControl,
                                      (ushort)(1),
                                      E_DID.TojamSwitcher_Global,
                                      E_SubscribeFlags.SSUB_RECUR_LIST);
                    subList.ReceiveSoftwareOptMisEvent += new CPLListSubscription.ReceiveSoftwareOptMisEventHandler(subList_ReceiveSoftwareOptEvent);
                    subList.Subscribe(E_LID.kLIDSoftwareOptions, (ushort)1, E_DID.kDIDSystemSwitcher1, E_SubscribeFlags.SSUB_RECUR_LIST);

                    CplParameters.DeviceProperty systemModel = Frame.Instance.SystemSwitcher_Global.SystemModel as CplParameters.DeviceProperty;
                    systemModel.PropertyChanged += new PropertyChangedEventHandler(OnSystemModelChanged);
                    // Opens one periodic subscription for each aux delegation button from Row0Col0
                    // to Row1Col6 inclusive, and all of them report through sub_Receive.
                    for (int button = (int)eAuxBusDelegationButton.Row0Col0; button <= (int)eAuxBusDelegationButton.Row1Col6; button++)
                    {
                        sub.Subscribe(E_PID.AuxBusDelegationTable, GetAuxDelegateButtonMappingDID(button), E_SubscribeFlags.SSUB_RECUR_PERIOD);
                    }
                }
            }
            catch (Exception exc) { LogNut.LogManager.LogException(exc); }
        }

        public void Unsubscribe()
        {
            try
            {
                // If Subscribe never created sub, this throws, the exception is logged and nothing
                // else is undone.
                sub.Unsubscribe();
                subList.Unsubscribe();
                // Removing a freshly created delegate works because delegates with the same target
                // and method compare equal.
                sub.Receive -= new CPLSubscription.ReceiveEventHandler(sub_Receive);
                subList.ReceiveResourceAllocateEvent -= new CPLListSubscription.ReceiveResourceAllocateEventHandler(subList_ReceiveResourceAllocateEvent);
                subList.ReceiveSoftwareOptMisEvent -= new CPLListSubscription.ReceiveSoftwareOptMisEventHandler(subList_ReceiveSoftwareOptEvent);
                CplParameters.DeviceProperty systemModel = Frame.Instance.SystemSwitcher_Global.SystemModel as CplParameters.DeviceProperty;
                systemModel.PropertyChanged -= new PropertyChangedEventHandler(OnSystemModelChanged);
                sub = null;
                subList = null;
            }
            catch (Exception exc) { LogNut.LogManager.LogException(exc); }
        }

        /// <summary>
        /// Checks under the same lock the resource-allocation handler takes.
        /// </summary>
        public bool IsMEPresent(MEBank me)
        {
            lock (validMEs)
            {
                return validMEs.Contains(me);
            }
        }

        /// <summary>
        /// Starts with the identity mapping bus N to N. On non-Enchilada models, U1 is then folded
        /// onto C and U2 onto D.
        /// </summary>
        public void customizeBusses()
        {
            // set default settings
            for (MEBackgroundBus index = MEBackgroundBus.A; index < MEBackgroundBus.MAX; index++)
                MEBkgdBus.bussArray[(int)index] = (int)index;

            // Runs after the identity pass, so repeated calls give the same table for the current
            // IsEnchilada. MEBkgdBus.bussArray is reached through the type, so every reader sees
            // the change.
            if (!this.IsEnchilada)
            {
                MEBkgdBus.bussArray[(int)MEBackgroundBus.U1] = (int)MEBackgroundBus.C;
                MEBkgdBus.bussArray[(int)MEBackgroundBus.U2] = (int)MEBackgroundBus.D;
            }
        }
        #endregion

        #region cpl handlers

        /// <summary>
        /// Only AuxBusDelegationTable values are processed, but StateChanged(System) fires for
        /// every received value, after the Config event that ProcessAuxDelegateButtonMapping
        /// raises.
        /// </summary>
        private void sub_Receive(object sender, EventNameEventArgs e)
        {
            try
            {
                switch (e.PID)
                {
                    case E_PID.AuxBusDelegationTable:
                        ProcessAuxDelegateButtonMapping(e.DID, e.Value);
                        break;
                }

                if (StateChanged != null)
                    StateChanged(this, CPLStateEventType.System);
            }
            catch (Exception exc) { LogNut.LogManager.LogException(exc); }
        }

        /// <summary>
        /// isLicensed is only ever set to true here; a later item with SoftPanelEnabled false
        /// leaves it true. Null args, null items and a zero ItemHandle are ignored.
        /// </summary>
        private void subList_ReceiveSoftwareOptEvent(object sender, SoftwareOptItemMisEventArgs e)
        {
            if (e != null)
            {
                if (e.Item != null)
                {
                    if (e.Item.ItemHandle != 0)
                    {
                        if (Convert.ToBoolean(e.Item.SoftPanelEnabled) == true)
                        {
                            isLicensed = true;
                        }
                    }
                }
            }
        }

        private void subList_ReceiveResourceAllocateEvent(object sender, ResourceAllocateItemEventArgs e)
        {
            try
            {
                if (e.Item.ItemHandle != 0)
                {
                    // Accepts a MeId between the smallest and largest MEBank values, which are
                    // recomputed on each event; an ID inside that range that isn't a defined
                    // member still passes.
                    if ((e.Item.MeId >= (int)Enum.GetValues(typeof(MEBank)).Cast<MEBank>().Min()) 
                        && (e.Item.MeId <= (int)Enum.GetValues(typeof(MEBank)).Cast<MEBank>().Max()))
                    {
                        // A non-zero Assigned adds the bank once and a zero Assigned removes it if
                        // present, so repeated reports leave at most one entry per bank.
                        if (e.Item.Assigned != 0)
                        {
                            lock (validMEs)
                            {
                                if (!validMEs.Contains((MEBank)e.Item.MeId))
                                    validMEs.Add((MEBank)e.Item.MeId);
                            }
                        }
                        else
                        {
                            lock (validMEs)
                            {
                                if (validMEs.Contains((MEBank)e.Item.MeId))
                                    validMEs.Remove((MEBank)e.Item.MeId);
                            }
                        }

                        if (StateChanged != null)
                            StateChanged(this, CPLStateEventType.System);
                    }

                    // Runs even when MeId failed the range check: a NEW or MODIFY item with
                    // NewDataHandle zero raises Initialize, after any System event above.
                    if (StateChanged != null)
                    {
                        if ((e.Status == E_ListItemStatusStates.CPL_ITEM_NEW) || (e.Status == E_ListItemStatusStates.CPL_ITEM_MODIFY))
                        {
                            if (e.Item.NewDataHandle == 0)
                                StateChanged(this, CPLStateEventType.Initialize);
                        }
                    }
                }
            }
            catch (Exception exc) { LogNut.LogManager.LogException(exc); }
        }

        #endregion

        #region cpl state change handling
        private void OnSystemModelChanged(object sender, PropertyChangedEventArgs e)
        {
            IProperty propSender = sender as IProperty;
            // The sender is taken as an IProperty and Enum.ToObject turns its raw value into
            // E_SystemModel; a null value leaves the model unchanged.
            if (propSender.Property != null)
                {
                E_SystemModel systemModel = (E_SystemModel)(Enum.ToObject(typeof(E_SystemModel), propSender.Property));
                switch (systemModel)
                {
                    case E_SystemModel.eMCS7104:
                    case E_SystemModel.eMCS7108:
                    case E_SystemModel.eMCS7111:
                    case E_SystemModel.eMCS7112:
                        this.SystemModel = systemModel;
                        LogNut.LogManager.Log(string.Format("System model set to {0}", this.SystemModel.ToString()));
                        break;
                    // Any other value falls back to eMCS7112, which also sets IsEnchilada to true;
                    // neither branch raises StateChanged or reruns customizeBusses.
                    default:
                        this.SystemModel = E_SystemModel.eMCS7112;
                        LogNut.LogManager.Log("System model set to default value of " + this.SystemModel.ToString());
                        break;
                }
            }
        }

        private void ProcessAuxDelegateButtonMapping(E_DID DID, object value)
        {
            // Takes bits 8–11 of the DID as the button key; for example, DID 0x00000A23 gives
            // (0xA23 & 0xF00) >> 8 = 10.
            int mapping = (((int)DID) & 0x00000F00) >> 8;

            // The dictionary is chosen by IsEnchilada at the time the value arrives, so a later
            // model change doesn't move earlier entries.
            if (IsEnchilada)
            {
                int val;
                // A value that doesn't parse as an int is skipped silently here, while Int32.Parse
                // in the other branch throws and the exception is logged; both branches add or
                // overwrite by key.
                if (int.TryParse(value.ToString(), out val))
                {
                    KFrameDelegationBus del = (KFrameDelegationBus)val;
                    if (KFAuxDelegationButtonMappings.ContainsKey(mapping))
                        KFAuxDelegationButtonMappings[mapping] = del;
                    else
                        KFAuxDelegationButtonMappings.Add(mapping, del);
                }

            }
            else
            {
                try
                {
                    DelegationBus del = (DelegationBus)(Int32.Parse(value.ToString()));

                    if (auxDelegationButtonMappings.ContainsKey(mapping))
                        auxDelegationButtonMappings[mapping] = del;
                    else
                        auxDelegationButtonMappings.Add(mapping, del);

                }
                catch (Exception exc) { LogNut.LogManager.LogException(exc); }
            }

            // Config is raised even when parsing failed and nothing was stored.
            if (StateChanged != null)
                StateChanged(this, CPLStateEventType.Config);
        }
        #endregion
    }
}
