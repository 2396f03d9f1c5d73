/*
 * Keeps a client-side copy of an engineering-source list received over a CPL list subscription and
 * republishes it as bindable items. Subscription events flow into OnReceivedEngSourceEvent. A
 * begin marker empties the raw cache, and new, modify and delete events edit it by item handle. An
 * end marker rebuilds the display list under DataLock and then calls OnListReady. The public
 * setters work the other way: they copy the cached raw item for an engineering source ID, change
 * fields on the copy and send it back as a modify request, so the display list reflects the cache
 * only as of the last end marker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CplClient;
using Devices.CplParameters;
using LogNut;
using Devices.CPLClientDotNet;
using EngSourceItem = CplClient.EngSourceItem;
using System.Windows;

namespace Devices
{
    public class ListEngSource : Devices.CplList.AsynchronousListBase<ListEngSource.EngSrcItem>
    {
        /// <summary>
        /// Cast to CplClient.E_LID in the constructor to pick which list the inherited subscription
        /// receives.
        /// </summary>
        private const int EngSourceListId = 16;

        /// <summary>
        /// Raw items as last reported by the subscription, matched by ItemHandle in Delete and
        /// Modify and by EngSourceID in GetEngSrcItem; emptied on each begin-list event.
        /// </summary>
        private List<CplClient.EngSourceItem> engSourceItemList = new List<CplClient.EngSourceItem>();
        /// <summary>
        /// Display items rebuilt from engSourceItemList on each end-list event; ItemList returns
        /// this same instance, so a caller holding it sees it cleared and refilled rather than
        /// replaced.
        /// </summary>
        private List<EngSrcItem> engProcessList = new List<EngSrcItem>();
        public override IEnumerable<EngSrcItem> ItemList
        {
            get { return engProcessList; }
        }

        /// <summary>
        /// Bindable view of one raw item; every property setter raises PropertyChanged with its own
        /// name except ItemHandle, NewDataHandle, ItemStatus and ItemSize, which carry list
        /// bookkeeping only.
        /// </summary>
        public sealed class EngSrcItem : INotifyPropertyChanged
        {
            #region Backing Fields
            private long itemHandle;
            private long nextItemHandle;
            private int itemStatus;
            private int itemSize;
            private int engSourceID;
            private bool isConfigurable;
            private ushort videoInput;
            private ushort videoInputRight;
            private ushort sourceKeyInput;
            private ushort sourceKeyInputRight;
            private ushort sourceKeyType;
            private ushort sourceKeyTiming;
            private bool shaped;
            private float fixedLinearClipHi;
            private float fixedLinearClipLo;
            private ushort sourceInputType;
            private ushort machineControl;
            private ushort profileID;
            private bool extDeviceConnected;
            private bool isCameraConnected;
            private ushort cameraID;
            private bool isOnAir;
            private string engSourceName;
            private string routerSourceName;
            private string cameraSourceName;
            #endregion

            public long ItemHandle
            {
                get { return itemHandle; }
                set { itemHandle = value; }
            }

            /// <summary>
            /// Wraps nextItemHandle and is filled from the raw item's NewDataHandle.
            /// </summary>
            public long NewDataHandle
            {
                get { return nextItemHandle; }
                set { nextItemHandle = value; }
            }

            public int ItemStatus
            {
                get { return itemStatus; }
                set { itemStatus = value; }
            }

            public int ItemSize
            {
                get { return itemSize; }
                set { itemSize = value; }
            }

            public int EngSourceID
            {
                get { return engSourceID; }
                set
                {
                    engSourceID = value;
                    this.OnPropertyChanged("EngSourceID");
                }
            }

            public bool IsConfigurable
            {
                get { return isConfigurable; }
                set
                {
                    isConfigurable = value;
                    this.OnPropertyChanged("IsConfigurable");
                }
            }

            /// <summary>
            /// Filled from the raw VideoXpt; VideoInputRight, SourceKeyInput and
            /// SourceKeyInputRight come from VideoXptR, KeyXpt and KeyXptR in the same way.
            /// </summary>
            public ushort VideoInput
            {
                get { return videoInput; }
                set
                {
                    videoInput = value;
                    this.OnPropertyChanged("VideoInput");
                }
            }

            public ushort VideoInputRight
            {
                get { return videoInputRight; }
                set
                {
                    videoInputRight = value;
                    this.OnPropertyChanged("VideoInputRight");
                }
            }

            public ushort SourceKeyInput
            {
                get { return sourceKeyInput; }
                set
                {
                    sourceKeyInput = value;
                    this.OnPropertyChanged("SourceKeyInput");
                }
            }

            public ushort SourceKeyInputRight
            {
                get { return sourceKeyInputRight; }
                set
                {
                    sourceKeyInputRight = value;
                    this.OnPropertyChanged("SourceKeyInputRight");
                }
            }

            public ushort SourceKeyType
            {
                get { return sourceKeyType; }
                set
                {
                    sourceKeyType = value;
                    this.OnPropertyChanged("SourceKeyType");
                }
            }

            public ushort SourceKeyTiming
            {
                get { return sourceKeyTiming; }
                set
                {
                    sourceKeyTiming = value;
                    this.OnPropertyChanged("SourceKeyTiming");
                }
            }

            public bool Shaped
            {
                get { return shaped; }
                set
                {
                    shaped = value;
                    this.OnPropertyChanged("Shaped");
                }
            }

            /// <summary>
            /// Filled from the raw KeyClipHi; the list's SetKeyClipHi or SetKeyClipHighLo writes
            /// that raw field.
            /// </summary>
            public float FixedLinearClipHi
            {
                get { return fixedLinearClipHi; }
                set
                {
                    fixedLinearClipHi = value;
                    this.OnPropertyChanged("FixedLinearClipHi");
                }
            }

            public float FixedLinearClipLo
            {
                get { return fixedLinearClipLo; }
                set
                {
                    fixedLinearClipLo = value;
                    this.OnPropertyChanged("FixedLinearClipLo");
                }
            }

            public ushort SourceInputType
            {
                get { return sourceInputType; }
                set
                {
                    sourceInputType = value;
                    this.OnPropertyChanged("SourceInputType");
                }
            }

            /// <summary>
            /// Filled from the raw DeviceType, which SetDeviceType and SetExternalDeviceProperties
            /// write.
            /// </summary>
            public ushort MachineControl
            {
                get { return machineControl; }
                set
                {
                    machineControl = value;
                    this.OnPropertyChanged("MachineControl");
                }
            }

            public ushort ProfileID
            {
                get { return profileID; }
                set
                {
                    profileID = value;
                    this.OnPropertyChanged("ProfileID");
                }
            }

            public bool ExtDeviceConnected
            {
                get { return extDeviceConnected; }
                set
                {
                    extDeviceConnected = value;
                    this.OnPropertyChanged("ExtDeviceConnected");
                }
            }

            /// <summary>
            /// Derived from the raw CameraStatus with Convert.ToBoolean, so any nonzero status,
            /// such as 2, reads as true and only 0 reads as false.
            /// </summary>
            public bool IsCameraConnected
            {
                get { return isCameraConnected; }
                set
                {
                    isCameraConnected = value;
                    this.OnPropertyChanged("IsCameraConnected");
                }
            }

            public ushort CameraID
            {
                get { return cameraID; }
                set
                {
                    cameraID = value;
                    this.OnPropertyChanged("CameraID");
                }
            }

            public bool IsOnAir
            {
                get { return isOnAir; }
                set
                {
                    isOnAir = value ;
                    this.OnPropertyChanged("IsOnAir");
                }
            }

            public string EngSourceName
            {
                get { return engSourceName; }
                set
                {
                    engSourceName = value ;
                    this.OnPropertyChanged("EngSourceName");
                }
            }

            public string RouterSourceName
            {
                get { return routerSourceName; }
                set
                {
                    routerSourceName = value ;
                    this.OnPropertyChanged("RouterSourceName");
                }
            }

            public string CameraSourceName
            {
                get { return cameraSourceName; }
                set
                {
                    cameraSourceName = value;
                    this.OnPropertyChanged("CameraSourceName");
                }
            }

            #region INotifyPropertyChanged Members

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The delegate is copied to a local before the null check so a handler removed between
            /// the check and the call cannot leave a null to invoke.
            /// </summary>
            private void OnPropertyChanged(string name)
            {
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }

            #endregion

        }

        /// <summary>
        /// Passes list ID 16, a DID encoded from system config suite 0, the literal 1 and assert-on
        /// subscribe flags to the base; listSub, used below, is inherited from it.
        /// </summary>
        public ListEngSource()
            : base((CplClient.E_LID)EngSourceListId, CPLHelper.EncodeDIDSystemConfigSuite(0), 1, CplClient.E_SubscribeFlags.SBF_ASSERTS_ON)
        {
            // Routes every engineering-source event from the inherited subscription to
            // OnReceivedEngSourceEvent.
            this.listSub.ReceiveEngSourceEvent += new CplClient.CPLListSubscription.ReceiveEngSourceEventHandler(OnReceivedEngSourceEvent);
        }

        /// <summary>
        /// Dispatches one subscription event by its status and ignores any other status; an
        /// exception from a branch, for example Modify meeting an unknown handle, is logged instead
        /// of propagating to the subscription.
        /// </summary>
        private void OnReceivedEngSourceEvent(object sender, CplClient.EngSourceEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // Empties only the raw cache; engProcessList keeps its previous items
                        // until the matching end marker rebuilds it.
                        this.Clear();
                        //Will be called each time we receive the FIRST item (ListSub.List is multi-receive).
                        break;

                    // Only this branch brings the display list up to date; the new, modify and
                    // delete branches below change the raw cache without calling
                    // ProcessEngSourceItem.
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        //Will be called each time we receive the a LIST_DONE (ListSub.List is multi-receive).
                        ProcessEngSourceItem();
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_NEW:
                        //Will be called when a new Eng Source Item is created in the List.
                        Add(e.Item);
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        //Will be called when a ListEngSource is modified.
                        Modify(e.Item);
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_DELETE:
                        //Will be called when a ListEngSource is deleted.
                        Delete(e.Item);
                        break;
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        /// <summary>
        /// Removes every cached item sharing the event's ItemHandle, so duplicates go too, and an
        /// unknown handle changes nothing.
        /// </summary>
        private void Delete(EngSourceItem item)
        {
            engSourceItemList.RemoveAll(i => i.ItemHandle == item.ItemHandle);
        }

        /// <summary>
        /// Puts the event's item object in place of the cached entry at the same position; if no
        /// entry has the handle, FindIndex returns -1 and the indexer throws
        /// ArgumentOutOfRangeException, which OnReceivedEngSourceEvent logs.
        /// </summary>
        private void Modify(EngSourceItem item)
        {
            var index = engSourceItemList.FindIndex(i => i.ItemHandle == item.ItemHandle); 
            engSourceItemList[index] =  item;
        }

        /// <summary>
        /// List.Contains compares with EngSourceItem's Equals, not by ItemHandle as Delete and
        /// Modify do, so the duplicate test depends on how that type defines equality.
        /// </summary>
        private void Add(EngSourceItem item)
        {
            if (!engSourceItemList.Contains(item))
            {
                engSourceItemList.Add(item);
            }
        }

        /// <summary>
        /// Overrides the base Clear to empty the raw cache under DataLock; engProcessList is left
        /// as it was.
        /// </summary>
        protected override void Clear()
        {
            using (DataLock.AcquireLock())
            {
                engSourceItemList.Clear();
            }
        }

        /// <summary>
        /// Marks the item as a modify and sends it on this list's DID, LID and ListNumber; a
        /// failure is logged and not passed back, so the public setter that called it cannot tell
        /// whether the send succeeded.
        /// </summary>
        private void SetEngSrcItem(CplClient.EngSourceItem itm)
        {
            try
            {
                //MODIFY
                itm.ItemStatus = (ushort)CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY;
                this.listSub.SetEngSourceItem(this.DID, this.LID, this.ListNumber, itm);
            }
            catch(Exception exc)
            {
                LogManager.LogException(exc);
            }

        }

        /// <summary>
        /// Returns a fresh EngSourceItem built from the first cached item whose EngSourceID
        /// matches, or null when none does. Because the setters edit this copy, the cached entry
        /// stays unchanged until a subscription event replaces it; any EngSourceItem property not
        /// named in the initializer keeps its default value on the copy and is sent that way.
        /// </summary>
        private CplClient.EngSourceItem GetEngSrcItem(int engSrcID)
        {
            foreach (CplClient.EngSourceItem itm in engSourceItemList)
            {
                if (itm.EngSourceID == engSrcID)
                {
                    return new EngSourceItem
                                            {
                                                EngSourceID = itm.EngSourceID,
                                                CameraID = itm.CameraID,
                                                CameraSrcName=itm.CameraSrcName,
                                                DeviceType=itm.DeviceType,
                                                 EngSourceName=itm.EngSourceName,
                                                 KeyClipHi=itm.KeyClipHi,
                                                 KeyClipLo=itm.KeyClipLo,
                                                 KeyShaped=itm.KeyShaped,
                                                 KeyType=itm.KeyType,
                                                 ProfileID=itm.ProfileID,
                                                 RouterSrcName=itm.RouterSrcName,
                                                SourceInputType=itm.SourceInputType,
                                                 VideoXpt=itm.VideoXpt,
                                                 KeyXpt=itm.KeyXpt,
                                                 KeyXptR=itm.KeyXptR,
                                                 VideoXptR=itm.VideoXptR,
                                                 KeyTiming=itm.KeyTiming,
                                                 CameraStatus=itm.CameraStatus,
                                                 ExtDeviceConnected=itm.ExtDeviceConnected,
                                                 IsConfigurable=itm.IsConfigurable,
                                                 IsOnAir=itm.IsOnAir,
                                                ItemHandle = itm.ItemHandle,
                                                ItemSize = itm.ItemSize,
                                                ItemStatus = itm.ItemStatus,
                                                NewDataHandle = itm.NewDataHandle
                                            };


                }
            }
            // A null result makes every public setter a silent no-op for an engineering source ID
            // that is not cached.
            return null;
        }

        /// <summary>
        /// Rebuilds engProcessList from the raw cache under DataLock, turning numeric flags into
        /// bools with Convert.ToBoolean, where 0 is false and any other value true, and renaming
        /// fields, for example DeviceType to MachineControl and KeyClipLo to FixedLinearClipLo. New
        /// EngSrcItem objects are made on each rebuild, so anything bound to an earlier object does
        /// not see later values.
        /// </summary>
        private void ProcessEngSourceItem()
        {
            try
            {
                using (DataLock.AcquireLock())
                {
                    // Clearing and refilling the same list under the lock keeps the ItemList
                    // reference stable across rebuilds.
                    engProcessList.Clear();
                    foreach (CplClient.EngSourceItem itm in engSourceItemList)
                    {
                        var e = new EngSrcItem();
                        e.ItemHandle = itm.ItemHandle;
                        e.ItemSize = itm.ItemSize;
                        e.ItemStatus = itm.ItemStatus;
                        e.NewDataHandle = itm.NewDataHandle;

                        e.EngSourceID = itm.EngSourceID;
                        e.CameraSourceName = itm.CameraSrcName;
                        e.IsCameraConnected = Convert.ToBoolean(itm.CameraStatus);
                        e.EngSourceName = itm.EngSourceName;
                        e.ExtDeviceConnected = Convert.ToBoolean(itm.ExtDeviceConnected);
                        e.FixedLinearClipHi = itm.KeyClipHi;
                        e.FixedLinearClipLo = itm.KeyClipLo;
                        e.IsConfigurable = Convert.ToBoolean(itm.IsConfigurable);
                        e.IsOnAir = Convert.ToBoolean(itm.IsOnAir);
                        e.CameraID = itm.CameraID;
                        e.MachineControl = itm.DeviceType;
                        e.ProfileID = itm.ProfileID;
                        e.RouterSourceName = itm.RouterSrcName;
                        e.Shaped = Convert.ToBoolean(itm.KeyShaped);
                        e.SourceInputType = itm.SourceInputType;
                        e.SourceKeyInput = itm.KeyXpt;
                        e.SourceKeyInputRight = itm.KeyXptR;
                        e.SourceKeyTiming = itm.KeyTiming;
                        e.SourceKeyType = itm.KeyType;
                        e.VideoInput = itm.VideoXpt;
                        e.VideoInputRight = itm.VideoXptR;

                        engProcessList.Add(e);
                    }
                }

                // Reached after the lock is released and only when the rebuild finished without
                // throwing; a failed rebuild is logged and listeners are not notified.
                OnListReady();

            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        #region PublicInterface

        /// <summary>
        /// Sets the Camera ID on EngSource dataItem
        /// </summary>
        /// <param name="cameraID"></param>
        /// <param name="engSrcID"></param>
        public void SetCameraID(ushort cameraID, int engSrcID)
        {
            // Each setter in this region follows this pattern: fetch a copy by engineering source
            // ID, change fields on it and send it through SetEngSrcItem. Nothing is sent when the
            // ID is not cached, and the local lists change only through subscription events.
            var item = this.GetEngSrcItem(engSrcID);
            if (item !=null)
            {
                item.CameraID = cameraID;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the DeviceType (MachineControl) on EngSource dataItem
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="engSrcID"></param>
        public void SetDeviceType(ushort deviceType, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                // DeviceType is the raw field that ProcessEngSourceItem exposes as MachineControl.
                item.DeviceType = deviceType;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the EngSrc Name on EngSource dataItem
        /// </summary>
        /// <param name="engSrcName"></param>
        /// <param name="engSrcID"></param>
        public void SetEngSrcName(string engSrcName, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.EngSourceName = engSrcName;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the KeyClipHi on EngSource dataItem
        /// </summary>
        /// <param name="clipHiValue"></param>
        /// <param name="engSrcID"></param>
        public void SetKeyClipHi(float clipHiValue, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.KeyClipHi = clipHiValue;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the KeyClipLo on EngSource dataItem
        /// </summary>
        /// <param name="clipLoValue"></param>
        /// <param name="engSrcID"></param>
        public void SetKeyClipLo(float clipLoValue, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.KeyClipLo = clipLoValue;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the KeyHigh and Low on EngSource dataItem
        /// </summary>
        /// <param name="clipHiValue"></param>
        /// <param name="clipLoValue"></param>
        /// <param name="engSrcID"></param>
        public void SetKeyClipHighLo(float clipHiValue, float clipLoValue, int engSrcID)
        {
            // Both clip values are set on one copy so they go out in a single request rather than
            // two.
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.KeyClipHi = clipHiValue;
                item.KeyClipLo = clipLoValue;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the IsKeyShaped on EngSource dataItem
        /// </summary>
        /// <param name="isKeyShaped"></param>
        /// <param name="engSrcID"></param>
        public void SetKeyShaped(bool isKeyShaped, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                // Convert.ToByte maps true to 1 and false to 0; ProcessEngSourceItem reads the
                // value back with Convert.ToBoolean.
                item.KeyShaped = Convert.ToByte(isKeyShaped);
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the Keytype on EngSource dataItem
        /// </summary>
        /// <param name="keyType"></param>
        /// <param name="engSrcID"></param>
        public void SetKeyType(ushort keyType, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.KeyType =  keyType;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the KeyXpt on EngSource dataItem
        /// </summary>
        /// <param name="vData"></param>
        /// <param name="engSrcID"></param>
        public void SetKeyXpt(ushort vData, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                // KeyXpt is the raw field that EngSrcItem exposes as SourceKeyInput.
                item.KeyXpt = vData;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the ProfileID on EngSource dataItem
        /// </summary>
        /// <param name="profileID"></param>
        /// <param name="engSrcID"></param>
        public void SetProfileID(ushort profileID, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.ProfileID =  profileID ;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the RouterSourceName on EngSource dataItem
        /// </summary>
        /// <param name="routerSrcName"></param>
        /// <param name="engSrcID"></param>
        public void SetRouterSrcName(string routerSrcName, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.RouterSrcName = routerSrcName;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the SourceInputType on EngSource dataItem
        /// </summary>
        /// <param name="srcInputType"></param>
        /// <param name="engSrcID"></param>
        public void SetSourceInputType(ushort srcInputType, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                // Changing the input type also blanks the router source name in the same request.
                item.RouterSrcName = string.Empty;
                item.SourceInputType  = srcInputType;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the external device properties on EngSource dataItem
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="profileID"></param>
        /// <param name="engSrcName"></param>
        /// <param name="engSrcID"></param>
        public void SetExternalDeviceProperties(ushort deviceType, ushort profileID, string engSrcName, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                item.DeviceType = deviceType;
                item.ProfileID = profileID;
                // A null or empty name leaves the existing name in place, while device type and
                // profile are always overwritten.
                if (!string.IsNullOrEmpty(engSrcName))
                {
                    item.EngSourceName = engSrcName;
                }
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Sets the VideoXpt on EngSource dataItem
        /// </summary>
        /// <param name="videoInput"></param>
        /// <param name="engSrcID"></param>
        public void SetVideoXpt(ushort videoInput, int engSrcID)
        {
            var item = this.GetEngSrcItem(engSrcID);
            if (item != null)
            {
                // VideoXpt is the raw field that EngSrcItem exposes as VideoInput.
                item.VideoXpt = videoInput;
                SetEngSrcItem(item);
            }
        }

        /// <summary>
        /// Searches the display list rather than the raw cache, so it reflects the last end-list
        /// rebuild and returns the live EngSrcItem, not a copy; returns null when no item has the
        /// ID.
        /// </summary>
        public EngSrcItem GetEngSource(int EngID)
        {
            foreach (var item in ItemList)
            {
                if (item.EngSourceID == EngID)
                    return item;
            }
            return null;
        }

        #endregion
    }

}
