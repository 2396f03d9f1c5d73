/*
 * Keeps per-device property mirrors up to date from a CPL subscription. IssueBase<T> creates one
 * subscription per instance and keeps a dictionary of items keyed by E_DID. It also tracks
 * CurrentSuite from the global surface's WhatSuiteAmI change notifications. Each derived class
 * attaches a Receive handler to that subscription and adds an item per DID on CreateParam or
 * Subscribe. It registers that DID's parameter ids once, then routes each incoming e.Value into
 * the matching DeviceProperty of the item for e.DID. Unsubscribe drops the whole subscription and
 * clears every item's IsSubscribed flag, so a later Subscribe registers again.
 */
using CplClient;
using Devices.CplParameters;
using LogNut;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using Devices.CPLClientDotNet;
using CPLSubscription = CplClient.CPLSubscription;
using EventNameEventArgs = CplClient.EventNameEventArgs;

namespace Devices
{
    #region Issue
    /// <summary>
    /// Holds one CPL subscription and its per-DID items of type T. The derived classes here keep
    /// their items in dictionary.
    /// </summary>
    public class IssueBase<T>
    {
        #region Variables

        /// <summary>
        /// Stays null if CreateSubscription throws in the constructor. That is why derived
        /// constructors check it before attaching their Receive handler.
        /// </summary>
        protected CPLSubscription issueSub;
        
        protected E_SubscribeFlags flag;

        protected ObservableCollection<T> itemList;

        /// <summary>
        /// Holds at most one item per DID, because every add is guarded by ContainsKey. The
        /// DictionaryList setter can replace it, after which Subscribe and the Receive handlers
        /// work on the new instance.
        /// </summary>
        protected Dictionary<E_DID, T> dictionary;
        #endregion

        #region Properties
        
        /// <summary>
        /// Written only by OnWhatSuiteAmIPropertyChanged, so it holds the enum's zero value until
        /// the first WhatSuiteAmI notification arrives.
        /// </summary>
        public CplClient.E_SuiteIDType CurrentSuite
        {
            get;
            private set;
        }

        public E_SubscribeFlags Flags
        {
            get { return flag; }
        }

        public Dictionary<E_DID, T> DictionaryList
        {
            get { return dictionary; }
            set { dictionary = value; }
        }
        #endregion

        /// <summary>
        /// Every failure is logged and swallowed, so a constructed object may be only partly set
        /// up. The collections are created before the event hook. If WhatSuiteAmI is not an
        /// INotifyPropertyChanged, the as-cast yields null and the += throws, but the subscription
        /// and collections already exist; only suite tracking is lost.
        /// </summary>
        public IssueBase()
        {
            try
            {
                this.issueSub = CPLProvider.Instance.CreateSubscription();
                this.itemList = new ObservableCollection<T>();
                this.dictionary = new Dictionary<E_DID, T>();
              
                INotifyPropertyChanged notify = Frame.Instance.Surface_Global.WhatSuiteAmI as INotifyPropertyChanged;
                notify.PropertyChanged += OnWhatSuiteAmIPropertyChanged;
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Forwards one parameter registration to the shared subscription. Errors are logged, not
        /// rethrown, so the caller gets no sign of failure.
        /// </summary>
        public virtual void Subscribe(E_PID pid, E_DID did, E_SubscribeFlags flag)
        {
            try
            {
                this.issueSub.Subscribe(pid, did, flag);
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Drops every parameter registered on issueSub in one call. Derived overrides call this
        /// first and then reset their own IsSubscribed flags.
        /// </summary>
        public virtual  void Unsubscribe()
        {
            try
            {
                issueSub.Unsubscribe();
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    
        /// <summary>
        /// Ignores which property changed and re-reads WhatSuiteAmI.Property on every notification.
        /// Enum.ToObject turns the integer into E_SuiteIDType and also accepts integers that match
        /// no named member. Unlike the other members here, a failure is rethrown after logging, so
        /// it reaches whoever raised PropertyChanged.
        /// </summary>
        protected virtual void OnWhatSuiteAmIPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (Frame.Instance.Surface_Global != null && Frame.Instance.Surface_Global.WhatSuiteAmI.Property != null)
                {
                    this.CurrentSuite = (E_SuiteIDType)(System.Enum.ToObject(typeof(E_SuiteIDType),
                                    (int)Frame.Instance.Surface_Global.WhatSuiteAmI.Property));
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
                throw;
            }           
        }
    }

    /// <summary>
    /// Mirrors six per-DID parameters into SubLevelParamItem objects. Its Subscribe registers only
    /// the timeline delegate and EMEM copy delegate parameters, while the Receive handler updates
    /// whichever of the six arrives.
    /// </summary>
    public class SubLevelParam : IssueBase<SubLevelParam.SubLevelParamItem>
    {
        #region Contruction methods

        private CPLSubscription.ReceiveEventHandler cplIssueEventHandler = null;
        
        /// <summary>
        /// Attaches the Receive handler only when the base constructor managed to create issueSub;
        /// otherwise the object exists but never receives updates.
        /// </summary>
        internal SubLevelParam()
            : base()
        {
            try
            {
                if (this.issueSub != null)
                {
                    cplIssueEventHandler = new CPLSubscription.ReceiveEventHandler(SubLevelParam_ReceiveIssueEvent);
                    this.issueSub.Receive += cplIssueEventHandler;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Adds an item without subscribing it, and a repeated DID is ignored. Because it grows the
        /// dictionary, calling it before Subscribe changes the flag Subscribe chooses.
        /// </summary>
        public void CreateParam(E_DID DID)
        {
            if (!dictionary.ContainsKey(DID))
            {
                dictionary.Add(DID, new SubLevelParamItem(DID));
            }
        }

        public void Subscribe(E_DID DID)
        {
            try
            {
                // The program-level parameters DID is computed on each call. Under the Hammer
                // suite that DID is rejected before any item is created, so it is neither stored
                // nor subscribed.
                E_DID parmsdid = (E_DID)CPLDeviceIdEncoder.Encode(eMatchDefEmem.Parameters, eEMemLevel.Program);
                if (CurrentSuite == E_SuiteIDType.Hammer && DID == parmsdid)
                {
                    return;
                }
                if (!dictionary.ContainsKey(DID))
                {
                    dictionary.Add(DID, new SubLevelParamItem( DID));
                }
                if (!dictionary[DID].IsSubscribed)
                {

                    // The timeline delegate uses Instant only when this DID's item is the sole
                    // dictionary entry, and ForChanges otherwise. For example, on an empty
                    // dictionary Subscribe(A) uses Instant, then Subscribe(B) sees Count 2 and
                    // uses ForChanges. After Unsubscribe, Subscribe(A) also gets ForChanges, since
                    // items are kept.
                    if (dictionary.Count == 1)
                    {
                        this.issueSub.Subscribe(E_PID.Trigger_Delegate_Is_Timeline,
                                                DID,
                                                E_SubscribeFlags.Instant);
                    }
                    else
                    {
                        this.issueSub.Subscribe(E_PID.Trigger_Delegate_Is_Timeline,
                                               DID,
                                               E_SubscribeFlags.ForChanges);
                    }
                    
                   // The copy delegate parameter is always registered ForChanges, whatever the
                   // dictionary size.
                   this.issueSub.Subscribe(E_PID.EMEM_Is_EMEM_Copy_Delegate,
                                                DID,
                                                E_SubscribeFlags.ForChanges);
                    // Set only after both registrations return. If either throws, the flag stays
                    // false and a later call repeats both registrations.
                    dictionary[DID].IsSubscribed = true;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public override void Unsubscribe()
        {
            try
            {
                // The base call logs its own failures, so the flags below are reset even when the
                // CPL unsubscribe failed.
                base.Unsubscribe();

                // Items are kept and only their flags are cleared, so property values and the
                // dictionary count survive an unsubscribe.
                foreach (KeyValuePair<E_DID, SubLevelParamItem> kvp in dictionary)
                {
                    SubLevelParamItem item = kvp.Value;
                    item.IsSubscribed = false;
                }     
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

       
        /// <summary>
        /// Routes each update by PID to the matching property of the item for e.DID. An update for
        /// a DID with no item makes the indexer throw KeyNotFoundException, which is logged and
        /// dropped. PIDs that are not listed are ignored. The cast back to DeviceProperty relies on
        /// the item's setters having stored DeviceProperty instances.
        /// </summary>
        private void SubLevelParam_ReceiveIssueEvent(object sender, EventNameEventArgs e)
        {
            try
            {
                E_PID pid = e.PID;
                switch (pid)
                {
                    case E_PID.Trigger_Delegate_Is_Timeline:
                        (dictionary[e.DID].TimelineDelegate as DeviceProperty).ModifyProperty(e.Value);
                        break;
                   
                        
                    case E_PID.Selected_EMEM_Is_Registered:
                        (dictionary[e.DID].CurRegValid as DeviceProperty).ModifyProperty(e.Value);
                        break;

                    case E_PID.EMEM_Runtime_Of_Interest:
                        (dictionary[e.DID].TimeCursorTime as DeviceProperty).ModifyProperty(e.Value);
                        break;
                        
                    case E_PID.EMEM_Number_For_Viewing:
                        (dictionary[e.DID].CurRegNum as DeviceProperty).ModifyProperty(e.Value);
                        break;
                        
                    case E_PID.Trigger_Timeline_Forced_Duration_On:
                        (dictionary[e.DID].ForcedDurationOn as DeviceProperty).ModifyProperty(e.Value);
                        break;

                    case E_PID.EMEM_Is_EMEM_Copy_Delegate:
                        (dictionary[e.DID].EmemCopyDelegate as DeviceProperty).ModifyProperty(e.Value);
                        break;
                    
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion
        
        /// <summary>
        /// Per-DID bundle of six DeviceProperty objects, each created for its own PID and this
        /// item's DID.
        /// </summary>
        public class SubLevelParamItem
        {
            #region properties


            private DeviceProperty timelineDelegate = null;

            private DeviceProperty curRegValid = null;

            private DeviceProperty timeCursorTime = null;

            private DeviceProperty curRegNum = null;

            private DeviceProperty forcedDurationOn = null;

            private DeviceProperty ememCopyDelegate = null;

            private bool isSubscribed;

            private E_DID did;
           

            /// <summary>
            /// Each IProperty setter stores the value as DeviceProperty, so assigning any other
            /// IProperty implementation stores null.
            /// </summary>
            public IProperty TimelineDelegate
            {
                get { return timelineDelegate; }
                set { timelineDelegate = value as DeviceProperty; }
            }

            public IProperty CurRegValid
            {
                get {return curRegValid ; }
                set { curRegValid= value as DeviceProperty; }
            }

            public IProperty TimeCursorTime
            {
                get { return timeCursorTime ; }
                set { timeCursorTime= value as DeviceProperty; }
            }

            public IProperty CurRegNum
            {
                get { return curRegNum ; }
                set { curRegNum= value as DeviceProperty; }
            }

            public IProperty ForcedDurationOn
            {
                get {return forcedDurationOn ; }
                set { forcedDurationOn= value as DeviceProperty; }
            }

            public IProperty EmemCopyDelegate
            {
                get { return ememCopyDelegate; }
                set { ememCopyDelegate = value as DeviceProperty; }
            }

            /// <summary>
            /// Set by SubLevelParam.Subscribe and cleared by its Unsubscribe, it records whether
            /// this DID's registrations are active.
            /// </summary>
            public bool IsSubscribed
            {
                get { return isSubscribed; }
                set { isSubscribed = value; }
            }

            public E_DID DID
            {
                get { return did; }
            }
       
            #endregion

            /// <summary>
            /// Disposes the six properties in turn. The class does not declare IDisposable, so this
            /// runs only when called explicitly. An exception from one Dispose stops the rest.
            /// </summary>
            public void Dispose()
            {
                timelineDelegate.Dispose();
                curRegValid.Dispose();
                timeCursorTime.Dispose();
                curRegNum.Dispose();
                forcedDurationOn.Dispose();
                ememCopyDelegate.Dispose();
            }
            #region Contruction methods

            /// <summary>
            /// Creates all six properties up front, so the Receive handler finds a target for each
            /// of its PIDs.
            /// </summary>
            internal SubLevelParamItem(E_DID DID)
                
            {
                TimeCursorTime = new DeviceProperty(E_PID.EMEM_Runtime_Of_Interest, DID);
                TimelineDelegate = new DeviceProperty(E_PID.Trigger_Delegate_Is_Timeline, DID); 
                CurRegValid = new DeviceProperty(E_PID.Selected_EMEM_Is_Registered, DID);
                CurRegNum = new DeviceProperty(E_PID.EMEM_Number_For_Viewing, DID);
                ForcedDurationOn = new DeviceProperty(E_PID.Trigger_Timeline_Forced_Duration_On, DID);
                EmemCopyDelegate = new DeviceProperty(E_PID.EMEM_Is_EMEM_Copy_Delegate, DID); 
                this.did = DID;
            }
            #endregion
        }
        
    }

    /// <summary>
    /// Same subscribe-and-route pattern as SubLevelParam, reduced to the single group-right-props
    /// enable mask parameter per DID.
    /// </summary>
    public class SubLevelEnableParam : IssueBase<SubLevelEnableParam.SubLevelEnableParamItem>
    {
        #region Contruction methods

        private CPLSubscription.ReceiveEventHandler cplIssueEventHandler = null;
        
        internal SubLevelEnableParam()
            : base()
        {
            try
            {
                if (this.issueSub != null)
                {
                    cplIssueEventHandler = new CPLSubscription.ReceiveEventHandler(SubLevelEnableParam_ReceiveIssueEvent);
                    this.issueSub.Receive += cplIssueEventHandler;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Adds an item without subscribing it and ignores duplicates. A pre-created item makes
        /// Subscribe choose ForChanges for every DID.
        /// </summary>
        public void CreateParam(E_DID DID)
        {
            if (!dictionary.ContainsKey(DID))
            {
                dictionary.Add(DID, new SubLevelEnableParamItem(DID));
            }
        }

        /// <summary>
        /// There is no suite-based exclusion here. The DID gets Instant only while its item is the
        /// only entry, and ForChanges otherwise. The flag is set only after the registration
        /// returns without throwing.
        /// </summary>
        public void Subscribe(E_DID DID)
        {
            try
            {
                if (!dictionary.ContainsKey(DID))
                {
                    dictionary.Add(DID, new SubLevelEnableParamItem(DID));
                }
            
                if (!dictionary[DID].IsSubscribed)
                {
                    if (dictionary.Count == 1)
                    {
                        this.issueSub.Subscribe(E_PID.EMEM_Group_Right_Props_Enable_Mask,
                                                DID,
                                                E_SubscribeFlags.Instant);
                    }
                    else
                    {
                        this.issueSub.Subscribe(E_PID.EMEM_Group_Right_Props_Enable_Mask,
                                               DID,
                                               E_SubscribeFlags.ForChanges);
                    }  
                    dictionary[DID].IsSubscribed = true;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public override void Unsubscribe()
        {
            try
            {
                // Flags are reset even when the base unsubscribe fails, because the base logs and
                // swallows its exceptions.
                base.Unsubscribe();

                foreach (KeyValuePair<E_DID, SubLevelEnableParamItem> kvp in dictionary)
                {
                    SubLevelEnableParamItem item = kvp.Value;
                    item.IsSubscribed = false;
                }     
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

       
        /// <summary>
        /// Handles only the enable mask PID. An update for an unknown DID fails the dictionary
        /// lookup and is logged.
        /// </summary>
        private void SubLevelEnableParam_ReceiveIssueEvent(object sender, EventNameEventArgs e)
        {
            try
            {
                E_PID pid = e.PID;
                switch (pid)
                {
                    case E_PID.EMEM_Group_Right_Props_Enable_Mask:
                        (dictionary[e.DID].EmemEnableGroup as DeviceProperty).ModifyProperty(e.Value);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion
        
        /// <summary>
        /// Holds the enable mask property for one DID. Dispose runs only when called explicitly,
        /// because the class does not declare IDisposable.
        /// </summary>
        public class SubLevelEnableParamItem
        {
            #region properties


            private DeviceProperty ememEnableGroup = null;
            
            private bool isSubscribed;

            private E_DID did;

            public IProperty EmemEnableGroup
            {
                get { return ememEnableGroup; }
                set { ememEnableGroup = value as DeviceProperty; }
            }


            public bool IsSubscribed
            {
                get { return isSubscribed; }
                set { isSubscribed = value; }
            }

            public E_DID DID
            {
                get { return did; }
            }

            #endregion

            public void Dispose()
            {
                ememEnableGroup.Dispose();
            }

            #region Contruction methods

            internal SubLevelEnableParamItem( E_DID DID)
            {
                EmemEnableGroup = new DeviceProperty(E_PID.EMEM_Group_Right_Props_Enable_Mask, DID);
                
                this.did = DID; 
            }
            #endregion
        }
        
    }

    /// <summary>
    /// Same pattern as SubLevelEnableParam, applied to the EMEM group level parameter.
    /// </summary>
    public class SubLevelDefineParam : IssueBase<SubLevelDefineParam.SubLevelDefineParamItem>
    {
        #region Contruction methods

        private CPLSubscription.ReceiveEventHandler cplIssueEventHandler = null;
        
        internal SubLevelDefineParam()
            : base()
        {
            try
            {
                if (this.issueSub != null)
                {
                    cplIssueEventHandler = new CPLSubscription.ReceiveEventHandler(SubLevelDefineParam_ReceiveIssueEvent);
                    this.issueSub.Receive += cplIssueEventHandler;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public void CreateParam(E_DID DID)
        {
            if (!dictionary.ContainsKey(DID))
            {
                dictionary.Add(DID, new SubLevelDefineParamItem(DID));
            }
        }

        /// <summary>
        /// Creates the item if needed, then registers the group level once per DID: Instant when it
        /// is the only item, ForChanges otherwise.
        /// </summary>
        public void Subscribe(E_DID DID)
        {
            try
            {
                if (!dictionary.ContainsKey(DID))
                {
                    dictionary.Add(DID, new SubLevelDefineParamItem(DID));
                }
                if (!dictionary[DID].IsSubscribed)
                {
                    if (dictionary.Count == 1)
                    {
                        this.issueSub.Subscribe(E_PID.EMEM_Group_Level,
                                                DID,
                                                E_SubscribeFlags.Instant);
                    }
                    else
                    {
                        this.issueSub.Subscribe(E_PID.EMEM_Group_Level,
                                               DID,
                                               E_SubscribeFlags.ForChanges);
                    }
                    dictionary[DID].IsSubscribed = true;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public override void Unsubscribe()
        {
            try
            {
                base.Unsubscribe();

                foreach (KeyValuePair<E_DID, SubLevelDefineParamItem> kvp in dictionary)
                {
                    SubLevelDefineParamItem item = kvp.Value;
                    item.IsSubscribed = false;
                }     
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

       
        /// <summary>
        /// Writes group level updates into the item's EMemLevel. Unknown DIDs end in a logged
        /// KeyNotFoundException, and other PIDs are ignored.
        /// </summary>
        private void SubLevelDefineParam_ReceiveIssueEvent(object sender, EventNameEventArgs e)
        {
            try
            {
                E_PID pid = e.PID;
                switch (pid)
                {
                    case E_PID.EMEM_Group_Level:
                        (dictionary[e.DID].EMemLevel as DeviceProperty).ModifyProperty(e.Value);
                        break;

                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion
        
        public class SubLevelDefineParamItem
        {

            #region properties


            private DeviceProperty eMemLevel = null;
            
            private bool isSubscribed;

            private E_DID did;
           

            public IProperty EMemLevel
            {
                get { return eMemLevel; }
                set { eMemLevel = value as DeviceProperty; }
            }


            public bool IsSubscribed
            {
                get { return isSubscribed; }
                set { isSubscribed = value; }
            }

            public E_DID DID
            {
                get { return did; }
            }
           
            #endregion

            public void Dispose()
            {
                eMemLevel.Dispose();
            }
            #region Contruction methods

            /// <summary>
            /// The property is created with the group level PID, the same PID the handler routes to
            /// EMemLevel.
            /// </summary>
            internal SubLevelDefineParamItem(E_DID DID)
                
            {
                EMemLevel = new DeviceProperty(E_PID.EMEM_Group_Level, DID);
                
                this.did = DID; 
            }
            #endregion
        }
        
    }


    #endregion

}
