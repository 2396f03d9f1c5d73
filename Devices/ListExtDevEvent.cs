/*
 * Mirrors an external device's event list from a CPL subscription, republishes it as display items
 * and fills in clip thumbnails and lengths on a background thread. Subscription events update
 * extDevEventList, placing new items by their next-item handles; modify and delete events rebuild
 * the display list at once, while the end-list marker goes through OnListReady. Each rebuild
 * offers every shown clip to AddThumbnail, and the pump thread started in the constructor drains
 * the resulting queue, writing Thumbnail and ClipLength onto matching display items. Insert,
 * Modify and Delete send requests through the subscription and leave the local lists to incoming
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CplClient;
using Devices.CplList;
using Devices.CplParameters;
using LogNut;
using System.Threading;

namespace Devices
{
    public class ListExtDevEvent : ObservableListBase<ListExtDevEvent.ExtDevEventDispItem>,IPIDSubscriber
    {
        /// <summary>
        /// Cast to E_MachineDeviceType and compared with the device's current type to set
        /// IsSummitSolo.
        /// </summary>
        private const int SoloMachineControlType = 5;

        /// <summary>
        /// Set by OnExtDevTypePropertyChanged; AddThumbnail queues nothing while it is false.
        /// </summary>
        public bool IsSummitSolo =false;
        /// <summary>
        /// Chooses ClipStore instead of ClipStoreExtDev for thumbnail lookups; set in the
        /// constructor from the external device ID.
        /// </summary>
        public bool IsClipStore = false;
        /// <summary>
        /// Raw items ordered so that an item's NewDataHandle equals the ItemHandle of the item
        /// after it, as the NEW branch arranges them; created on each begin-list event, so it is
        /// null until the first one arrives.
        /// </summary>
        private List<ExtDevEventItem> extDevEventList;
        /// <summary>
        /// Pending thumbnail requests, filled by AddThumbnail and drained by the pump thread;
        /// cleared on begin-list and when PIDs are subscribed or unsubscribed.
        /// </summary>
        protected ItemQueue<ThreadQueueItem> itemQueue;
        protected bool threadExited;
        protected Thread pumpThread;
        /// <summary>
        /// Set on each queue add to wake a waiting pump thread; being auto-reset, a signal set
        /// while the thread is busy makes its next wait return at once.
        /// </summary>
        protected AutoResetEvent resumeEvent;
        /// <summary>
        /// Manual-reset, so once StopPumpThread sets it the loop test keeps seeing it and the
        /// thread ends.
        /// </summary>
        private ManualResetEvent exitEvent;
        /// <summary>
        /// Serializes InitializeThreading with thumbnail processing on the pump thread.
        /// </summary>
        protected object objLock = new object();

        public ListExtDevEvent(CplClient.E_LID lid, CplClient.E_DID did, E_SubscribeFlags flag):
            base(lid, did, flag)
        {
            try
            {
                //By default, if the PIDListID is non-zero, an IPIDSubscriber will be created in the Base Class ListCore.
                PIDSubscriber = this;
                 // The queue and pump thread are created before events are hooked, since the
                 // begin-list branch clears itemQueue.
                 InitializeThreading();
                listSub.ReceiveExtDevEventItemEvent += new CplClient.CPLListSubscription.ReceiveExtDevEventItemHandler( OnReceiveExtDevEventItemEvent );
                ListReady += new EventHandler(OnExtDevEventListReady);
                var extdevid = CPLHelper.GetExtDevID(DID);
                // External device IDs 29 through 32 inclusive select the ClipStore path; for
                // example 30 gives true and 33 gives false.
                if (extdevid >= 29 && extdevid <= 32)
                    IsClipStore = true;
                else
                    IsClipStore = false;
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Registered on ListReady in the constructor; rebuilds the display list from
        /// extDevEventList and logs any failure.
        /// </summary>
        void OnExtDevEventListReady(object sender, EventArgs e)
        {
            try
            {
                ProcessExtDevEventItem();
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Handles one subscription event by status; any exception, including one from an item
        /// event arriving before a begin-list has created extDevEventList, is logged.
        /// </summary>
        void OnReceiveExtDevEventItemEvent(object sender, ExtDevEventItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // Pending thumbnail work for the old list is dropped before the list is
                        // replaced.
                        itemQueue.Clear();

                        if(extDevEventList != null)
                            extDevEventList.Clear();

                        extDevEventList = new List<ExtDevEventItem>();
                        break;
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        OnListReady();
                        break;
                    // Appends when the list is empty or the last item's NewDataHandle points at
                    // the new item; otherwise inserts it before the item whose ItemHandle equals
                    // its NewDataHandle, or appends if none does. For example, with A pointing at
                    // B and B last, a new C whose NewDataHandle is B's handle is inserted at index
                    // 1, giving A, C, B.
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_NEW:
                        // In case there is only one item in the list.
                        if (extDevEventList.Count == 0)
                        {
                            extDevEventList.Add(e.Item);
                        }
                        // In case the item get added to the last in the list.
                        else if (extDevEventList[extDevEventList.Count - 1].NewDataHandle == e.Item.ItemHandle)
                        {
                            extDevEventList.Add(e.Item);
                        }
                        // In case another scene is inserted before than one of the current items.
                        else
                        {
                            var listCount = extDevEventList.Count;
                            bool itemAdded = false;

                            for (int i = 0; i < listCount; i++)
                            {
                                // Find the point to insert the item
                                if (extDevEventList[i].ItemHandle == e.Item.NewDataHandle)
                                {
                                    // Check if item already exists
                                    ExtDevEventItem existingItem = extDevEventList.Find(itm => e.Item.ItemHandle == itm.ItemHandle);

                                    // A handle already present is not inserted again, yet still
                                    // counts as placed, so it is not appended either.
                                    if(existingItem == null)
                                    {
                                        // Insert before the next item.
                                        extDevEventList.Insert(i, e.Item);
                                    }
                                    itemAdded = true;
                                    break;
                                }
                            }
                            if (!itemAdded)
                            {
                                extDevEventList.Add(e.Item);
                            }

                        }
                        break;
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // Replaces every entry with the matching handle in place, keeping its
                        // position, then rebuilds the display list at once instead of waiting for
                        // an end-list marker.
                        for (int i = 0; i < extDevEventList.Count; i++)
                        {
                            if (extDevEventList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                extDevEventList.RemoveAt(i);
                                extDevEventList.Insert(i, e.Item);
                            }
                        }
                        ProcessExtDevEventItem();
                        break;
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_DELETE:
                        // Removes only the first entry with the matching handle, then rebuilds the
                        // display list.
                        for (int i = 0; i < extDevEventList.Count; i++)
                        {
                            if (extDevEventList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                extDevEventList.RemoveAt(i);
                                break;
                            }
                        }
                        ProcessExtDevEventItem();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Internal DataItem Class
        /// </summary>
        public class ExtDevEventDispItem : INotifyPropertyChanged
        {
            #region Backing Fields
            private uint itemHandle;
            private uint nextItemHandle;
            private ushort itemStatus;
            private ushort itemSize;
            private uint markInPoint;
            private string clipName;
            private object thumbnail=null;
            private string clipLength;
            #endregion

            public uint ItemHandle
            {
                get { return itemHandle; }
                set { itemHandle = value; }
            }

            public uint NextItemHandle
            {
                get { return nextItemHandle; }
                set { nextItemHandle = value; }
            }

            public ushort ItemStatus
            {
                get { return itemStatus; }
                set { itemStatus = value; }
            }

            public ushort ItemSize
            {
                get { return itemSize; }
                set { itemSize = value; }
            }

            public uint MarkInPoint
            {
                get { return markInPoint; }
                set { markInPoint = value; }
            }

            public string ClipName
            {
                get { return clipName; }
                set { clipName = value; }
            }

            /// <summary>
            /// Only Thumbnail and ClipLength raise PropertyChanged, because the pump thread writes
            /// them onto items already in the display list; the other properties are set before the
            /// item is added.
            /// </summary>
            public object Thumbnail
            {
                get { return thumbnail; }
                set
                {
                    thumbnail = value;
                    OnPropertyChanged("Thumbnail");
                }
            }

            public string ClipLength
            {
                get
                {
                    return clipLength;
                }
                set
                {
                    clipLength = value;
                    OnPropertyChanged("ClipLength");
                }
            }

            #region INotifyPropertyChanged Members

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string name)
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
        /// Rebuilds the base itemList from extDevEventList, skipping entries whose ClipName is the
        /// literal "#UNLOAD LIST#" and offering each shown clip to AddThumbnail; Thumbnail and
        /// ClipLength start empty and are filled in later by the pump thread.
        /// </summary>
        private void ProcessExtDevEventItem()
        {
            itemList.Clear();
            foreach (var itm in extDevEventList)
			{
                if (itm.ClipName != "#UNLOAD LIST#")
                {
                    ExtDevEventDispItem clip = new ExtDevEventDispItem();
                    clip.ItemHandle = itm.ItemHandle;
                    clip.NextItemHandle = itm.NewDataHandle;
                    clip.ItemSize = itm.ItemSize;
                    clip.ItemStatus = itm.ItemStatus;
                    clip.MarkInPoint = itm.MarkInPoint;
                    clip.ClipName = itm.ClipName;
                    AddThumbnail(itm.ClipName, itm.ItemHandle);
                    itemList.Add(clip);
                }
			}
        }

        /// <summary>
        /// This insert should take into account the index of the selected item in the CommonUI
        /// </summary>
        /// <param name="index"></param>
        /// <param name="itemToAdd"></param>
        /// <returns></returns>
        public bool Insert(int index, ExtDevEventDispItem itemToAdd)
        {
            try
            {
                // The index refers to extDevEventList; when it is in range the new item is linked
                // ahead of the item now at that index, and when it is past the end the item's own
                // NextItemHandle is kept. Any exception makes the method return false.
                if (extDevEventList.Count != 0 && extDevEventList.Count > index)
                    itemToAdd.NextItemHandle = extDevEventList[index].ItemHandle;
                itemToAdd.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_NEW;
                ProcessItem(itemToAdd);


                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Modify(int index, ExtDevEventDispItem itemToModify)
        {
            try
            {
                // Points the item at the entry at the index in extDevEventList; an out-of-range
                // index throws and the method returns false.
                itemToModify.NextItemHandle = extDevEventList[index].ItemHandle;
                itemToModify.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                ProcessItem(itemToModify);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Delete(int index)
        {
            try
            {
                // Here the index is into the display list, which leaves out "#UNLOAD LIST#"
                // entries; the item's next handle is set to its own handle before the delete is
                // sent.
                ExtDevEventDispItem item = itemList[index];
                item.NextItemHandle = item.ItemHandle;
                item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;
                ProcessItem(item);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public void ProcessItem(ExtDevEventDispItem item)
        {
            // Copies the display item's handles, size, status, name and mark-in point into a new
            // raw ExtDevEventItem and sends it with SetEventList on this list's DID, LID and
            // ListNumber.
            ExtDevEventItem itemToModify = new ExtDevEventItem();
            itemToModify.ItemHandle = item.ItemHandle;
            itemToModify.ItemSize = item.ItemSize;
            itemToModify.ItemStatus = item.ItemStatus;
            itemToModify.NewDataHandle = item.NextItemHandle;
            itemToModify.ClipName = item.ClipName;
            itemToModify.MarkInPoint = item.MarkInPoint;
            listSub.SetEventList(DID, LID, ListNumber, itemToModify); 
        }

        public void UnsubscribePIDs()
        {
            itemQueue.Clear();
            // Device IDs map to ExternalDevices one-based, so ID 1 reads index 0; removing a newly
            // built delegate works because delegate equality compares target and method.
            int extDevID = CPLHelper.GetExtDevID(DID);
            DeviceProperty extDevDevType = Frame.Instance.ExternalDevices[extDevID - 1].Extra.ExtDevDeviceType as DeviceProperty;
            extDevDevType.PropertyChanged -= new PropertyChangedEventHandler(OnExtDevTypePropertyChanged);
        }

        public void SubscribePIDs()
        {
            itemQueue.Clear();
            int extDevID = CPLHelper.GetExtDevID(DID);
            DeviceProperty extDevDevType = Frame.Instance.ExternalDevices[extDevID - 1].Extra.ExtDevDeviceType as DeviceProperty;
            extDevDevType.PropertyChanged += new PropertyChangedEventHandler(OnExtDevTypePropertyChanged);

            // Calls the handler once directly so IsSummitSolo matches the current device type
            // without waiting for a change.
            OnExtDevTypePropertyChanged(extDevDevType, null);
        }

        /// <summary>
        /// Parses the property's string form as an E_MachineDeviceType name or number; a null
        /// property leaves IsSummitSolo as it was.
        /// </summary>
        private void OnExtDevTypePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IProperty prop = sender as IProperty;
            if (prop.Property != null)
            {
                var devType = (E_MachineDeviceType)Enum.Parse(typeof(E_MachineDeviceType), prop.Property.ToString());
                if (devType == (E_MachineDeviceType)SoloMachineControlType)
                {
                    IsSummitSolo= true;
                }
                else
                    IsSummitSolo = false;
            }
        }

        #region ThumbNailing & Threading

        private void UpdateThumbnail(string url, uint itemHandle, bool isClipStore)
        {
            object thumbnail = null;
            string strLength = string.Empty;

            GetThumbnailAndLength(url,isClipStore, out thumbnail, out strLength);
            UpdateListDispItem(itemHandle, thumbnail, strLength);
            strLength = null;
        }

        private void GetThumbnailAndLength(string url,bool isClipStore, out object thumbnail, out string strLength)
        {
            thumbnail = null;
            strLength = string.Empty;

            // Empty and single-space URLs get no lookup, leaving a null thumbnail and an empty
            // length.
            if (url != "" && url != " ")
            {
                if (isClipStore)
                {
                    thumbnail = ClipStore.Instance.GetThumbnail(url);
                    strLength = ClipStore.Instance.GetClipLength(url);
                }
                else
                {
                    thumbnail = ClipStoreExtDev.Instance.GetThumbnail(url);
                    strLength = ClipStoreExtDev.Instance.GetClipLength(url);
                }
            }
        }

        private void UpdateListDispItem(uint itemHandle, object thumbnail, string strLength)
        {
            try
            {
                // int.MinValue is the not-found result of GetIndexFromItemHandle, for example when
                // the display list was rebuilt without this handle after the request was queued.
                int indexT = GetIndexFromItemHandle(itemHandle);
                if (indexT != int.MinValue)
                {
                    // These setters raise PropertyChanged on the pump thread, since this path runs
                    // from PumpThread.
                    itemList[indexT].Thumbnail = thumbnail;
                    itemList[indexT].ClipLength = strLength;
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        private int GetIndexFromItemHandle(uint itemHandle)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].ItemHandle == itemHandle)
                    return i;
            }

            return int.MinValue;
        }

        public void AddThumbnail(string url, uint itemHandle)
        {
            // Queues nothing unless IsSummitSolo is true and ClipStore is connected; the store for
            // the item must then be connected too, so a device on the ClipStoreExtDev path needs
            // both stores connected.
            if (IsSummitSolo && (ClipStore.Instance.IsConnected))
            {
                var threadQueueItem = new ThreadQueueItem();

                threadQueueItem.Url = url;
                threadQueueItem.ItemHandle = itemHandle;
                threadQueueItem.IsClipStore = IsClipStore;

                if (IsClipStore)
                {
                    if (ClipStore.Instance.IsConnected)
                        itemQueue.Add(threadQueueItem);
                }
                else
                    if (ClipStoreExtDev.Instance.IsConnected)
                        itemQueue.Add(threadQueueItem);
            }
        }

        private void InitializeThreading()
        {
            try
            {             
                lock (objLock)
                {
                    // Builds the queue, wires each add to resumeEvent and starts the pump as a
                    // background thread, which does not keep the process alive.
                    itemQueue = new ItemQueue<ThreadQueueItem>();
                    itemQueue.AddItem += new ItemQueue<ThreadQueueItem>.ItemQueueEventHandler(itemQueue_AddItem);
                    resumeEvent = new AutoResetEvent(false);
                    exitEvent = new ManualResetEvent(false);
                    pumpThread = new Thread(new ThreadStart(PumpThread));
                    pumpThread.IsBackground = true;
                    pumpThread.Start();
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        private void PumpThread()
        {
            // Waiting on exitEvent as well lets StopPumpThread wake an idle thread so the while
            // test can end the loop.
            WaitHandle[] handles = { exitEvent, resumeEvent };

            while (!(exitEvent.WaitOne(0, false)))
            {
                ThreadQueueItem item;

                // Takes one request per pass and waits only when the queue is empty.
                if (itemQueue.GetFirstItem(out item))
                {
                    ProcessItem(item);
                }
                else
                {
                    WaitHandle.WaitAny(handles);
                }

                // When threadExited is true, StopPumpThread sets exitEvent, so the loop ends after
                // this pass.
                if (threadExited)
                {
                    StopPumpThread();
                    pumpThread = null;                     
                }                   
            }                   
        }

        private void itemQueue_AddItem(object sender, EventArgs e)
        {
            resumeEvent.Set();
        }

        /// <summary>
        /// Runs on the pump thread under objLock and checks the chosen store's connection again,
        /// since it may have dropped after the request was queued.
        /// </summary>
        protected void ProcessItem(ThreadQueueItem item)
        {
            try
            {
                lock (objLock)
                {
                    if (item.IsClipStore)
                    {
                        if (ClipStore.Instance.IsConnected)
                            UpdateThumbnail(item.Url, item.ItemHandle, item.IsClipStore);
                    }
                    else
                        if (ClipStoreExtDev.Instance.IsConnected)
                            UpdateThumbnail(item.Url, item.ItemHandle, item.IsClipStore);
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        public void StopPumpThread()
        {
            // Sets the manual-reset exit event; the thread ends after its current pass and this
            // class never starts it again.
            exitEvent.Set();
        }

        public void Dispose()
        {
            // Does not wait for the pump thread to finish before returning.
            StopPumpThread();
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
