/*
 * Mirrors a device's clip list into the observable Clips collection and, while IsSummitSolo is
 * set, fetches each clip's thumbnail and length in the background. List events from the base class
 * add, replace or remove ListDispItem rows keyed by item handle, and queue the clip's Value as a
 * URL. A background pump thread takes queued URLs one at a time, asks the store chosen by
 * IsClipStore for the thumbnail and length, and writes them to the row whose Value matches. Until
 * SubscribePIDs runs, IsSummitSolo stays false and no lookups are queued.
 */
using System;
using System.Linq;
using System.Threading;
using Devices.CPLClientDotNet;
using LogNut;

namespace Devices
{
    public class ListClips : ListGeneralItem, IPIDSubscriber
    {
        #region Variables

        /// <summary>
        /// Set from the external device type in OnExtDevTypePropertyChanged; while false,
        /// AddThumbnail queues nothing.
        /// </summary>
        public bool IsSummitSolo = false;
        /// <summary>
        /// True when the device's external id is 29 to 32; chooses ClipStore rather than
        /// ClipStoreExtDev for thumbnail and length lookups.
        /// </summary>
        public bool IsClipStore = false;

        //queue of items to be added
        protected ItemQueue<ThreadQueueItem> itemQueue = null;

        /// <summary>
        /// Taken by InitializeThreading and around each ProcessItem call, so thumbnail updates run
        /// one at a time.
        /// </summary>
        protected object objLock = new object();
        /// <summary>
        /// Checked by the pump thread after each pass; when true it signals exitEvent so the loop
        /// ends at its next check.
        /// </summary>
        protected bool threadExited = false;

        //the thread that reads the queue and adds items to the internal list
        protected Thread pumpThread;
        /// <summary>
        /// Auto-reset, so each Set wakes one wait and then clears; a Set that lands before the wait
        /// begins is kept rather than lost.
        /// </summary>
        protected AutoResetEvent resumeEvent;

        //wait handle to tell the thread to exit
        private ManualResetEvent exitEvent;
        #endregion

        /// <summary>
        /// One display row per clip; Value, Thumbnail and ClipLength raise PropertyChanged, while
        /// the handle, status and size fields are set when the row is built and raise nothing.
        /// </summary>
        public class ListDispItem : System.ComponentModel.INotifyPropertyChanged
        {
            #region Value
            private string _Value;
            public string Value
            {
                get { return _Value; }
                set
                {
                    _Value = value;
                    OnPropertyChanged("Value");
                }
            }
            #endregion

            #region ItemHandle
            private uint _itemHandle;
            public uint ItemHandle
            {
                get { return _itemHandle; }
                set { _itemHandle = value; }
            }
            #endregion

            #region NextItemHandle
            private uint _nextItemHandle;
            public uint NextItemHandle
            {
                get { return _nextItemHandle; }
                set { _nextItemHandle = value; }
            }
            #endregion

            #region ItemStatus
            private ushort _itemStatus;
            public ushort ItemStatus
            {
                get { return _itemStatus; }
                set { _itemStatus = value; }
            }
            #endregion

            #region ItemSize
            private ushort _itemSize;
            public ushort ItemSize
            {
                get { return _itemSize; }
                set { _itemSize = value; }
            }
            #endregion
            #region Thumbnail

            private object thumbnail;

            public object Thumbnail
            {
                get { return thumbnail; }
                set
                {
                    thumbnail = value;
                    OnPropertyChanged("Thumbnail");
                }
            }
            #endregion

            #region ClipLength

            private string clipLength;

            public string ClipLength
            {
                get { return clipLength; }
                set
                {
                    clipLength = value;
                    OnPropertyChanged("ClipLength");
                }
            }
            #endregion

            #region INotifyPropertyChanged

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string name)
            {
                // Copying the delegate to a local keeps a handler removed on another thread
                // between the null check and the call from causing a null reference.
                System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
                }
            }
            #endregion
        }

        #region Clips

        /// <summary>
        /// Row order follows the order of ItemAdded events; ItemChanged keeps a row at its index.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ListDispItem> clips = new System.Collections.ObjectModel.ObservableCollection<ListDispItem>();

        public System.Collections.ObjectModel.ObservableCollection<ListDispItem> Clips
        {
            get { return clips; }
        }

        #endregion

        public ListClips(CplClient.E_DID did, CplClient.E_SubscribeFlags flag)
            : base(CplClient.E_LID.LID_MAIN, did, (ushort)CurrentLists.Clips, flag)
        {
            this.PIDSubscriber = this;

            // The queue must exist before the item handlers are hooked, because every handler can
            // reach itemQueue through AddThumbnail or Clear.
            InitializeThreading();

            this.ItemAdded += new ItemAddedHandler(currentClips_ItemAdded);
            this.ItemChanged += new ItemChangedHandler(currentClips_ItemChanged);
            this.ItemRemoved += new ItemRemovedHandler(currentClips_ItemRemoved);
            this.ItemsCleared += new ItemsClearedHandler(currentClips_ItemsCleared);

            int lidNumber = CPLHelper.GetExtDevID(this.DID);
            // External ids 29 to 32 inclusive mark a clip store: an id of 30 gives true, 33 gives
            // false.
            if (lidNumber >= 29 && lidNumber <= 32)
            {
                this.IsClipStore = true;
            }
            else
            {
                this.IsClipStore = false;
            }
        }

        public void UnsubscribePIDs()
        {
            // Dropping pending lookups stops queued work from the old subscription, apart from an
            // item the pump thread has already taken.
            this.itemQueue.Clear();

            int extDevId = CPLHelper.GetExtDevID(this.DID);
            // ExternalDevices is indexed from zero while the external id starts at one, so id 30
            // reads element 29.
            Devices.CplParameters.DeviceProperty dp = Frame.Instance.ExternalDevices[extDevId - 1].Extra.ExtDevDeviceType as Devices.CplParameters.DeviceProperty;
            // A new delegate for the same method and target removes the one added in
            // SubscribePIDs, because delegates compare by method and target.
            dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnExtDevTypePropertyChanged);
        }

        public void SubscribePIDs()
        {
            this.itemQueue.Clear();

            int extDevId = CPLHelper.GetExtDevID(this.DID);
            Devices.CplParameters.DeviceProperty dp = Frame.Instance.ExternalDevices[extDevId - 1].Extra.ExtDevDeviceType as Devices.CplParameters.DeviceProperty;
            dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnExtDevTypePropertyChanged);
            // Called once directly so IsSummitSolo matches the current device type before any
            // change is reported; the handler ignores the event argument, so null is passed.
            this.OnExtDevTypePropertyChanged(dp, null);

        }

        private void OnExtDevTypePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IProperty ip = sender as IProperty;
            // With no value yet the flag keeps its last setting; otherwise the value's text is
            // parsed as an E_MachineDeviceType member name, and only clipDT_SummitSoloMachine
            // turns lookups on.
            if (ip.Property != null)
            {
                CplClient.E_MachineDeviceType deviceType = (CplClient.E_MachineDeviceType)Enum.Parse(typeof(CplClient.E_MachineDeviceType), ip.Property.ToString());
                if (deviceType == CplClient.E_MachineDeviceType.clipDT_SummitSoloMachine)
                {
                    this.IsSummitSolo = true;
                }
                else
                {
                    this.IsSummitSolo = false;
                }
            }
        }


        private void currentClips_ItemsCleared()
        {
            // Pending lookups go with the rows, since their URLs would no longer match any entry.
            this.itemQueue.Clear();
            this.clips.Clear();
        }

        private void currentClips_ItemRemoved(CplClient.ListItem item)
        {
            for (int i = 0; i < clips.Count; i++)
            {
                if (clips[i].ItemHandle == item.ItemHandle)
                {
                    this.clips.RemoveAt(i);
                }
            }
        }

        private void currentClips_ItemChanged(CplClient.ListItem item)
        {
            for (int i = 0; i < clips.Count; i++)
            {
                if (clips[i].ItemHandle == item.ItemHandle)
                {
                    // The row is rebuilt and inserted at the same index, so its position is kept;
                    // its thumbnail and length start empty and, when lookups are on, are fetched
                    // again through the queue.
                    this.clips.RemoveAt(i);

                    ListDispItem ldi = new ListDispItem();
                    ldi.ItemHandle = item.ItemHandle;
                    // The list item's NewDataHandle is stored as NextItemHandle.
                    ldi.NextItemHandle = item.NewDataHandle;
                    ldi.ItemSize = item.ItemSize;
                    ldi.ItemStatus = item.ItemStatus;
                    ldi.Value = item.Value;
                    AddThumbnail(item.Value);
                    this.clips.Insert(i, ldi);
                }
            }
        }

        private void currentClips_ItemAdded(CplClient.ListItem item)
        {
            ListDispItem ldi = new ListDispItem();
            ldi.ItemHandle = item.ItemHandle;
            ldi.NextItemHandle = item.NewDataHandle;
            ldi.ItemSize = item.ItemSize;
            ldi.ItemStatus = item.ItemStatus;
            ldi.Value = item.Value;
            // The lookup is keyed by Value, which the pump thread later matches against Clips to
            // find this row.
            AddThumbnail(item.Value);
            this.clips.Add(ldi);
        }


        #region Methods

        /// <summary>
        /// Runs on the pump thread: fetches both values, then writes them to the matching row.
        /// </summary>
        private void UpdateThumbnail(string url, bool isClipStore)
        {
            object thumbnail = null;
            string strLength = string.Empty;

            GetThumbnailAndLength(url, isClipStore, out thumbnail, out strLength);

            UpdateListDispItem(url, thumbnail, strLength);
        }

        private void GetThumbnailAndLength(string url, bool isClipStore, out object thumbnail, out string strLength)
        {
            thumbnail = null;
            strLength = string.Empty;

            // An empty or single-space URL skips the store call, so the row gets a null thumbnail
            // and an empty length.
            if (url != "" && url != " ")
            {
                // isClipStore comes from the queued item, so the store used is the one chosen when
                // the lookup was queued.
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

        private void UpdateListDispItem(string url, object thumbnail, string strLength)
        {
            try
            {
                // The first row whose Value equals the URL gets the result; int.MinValue means no
                // row matched and nothing changes.
                int index = GetIndexFromValue(url);

                if (index != int.MinValue)
                {
                    // These setters raise PropertyChanged on the pump thread, not on the thread
                    // that built the row.
                    this.clips[index].Thumbnail = thumbnail;
                    this.clips[index].ClipLength = strLength;
                }
            }
            catch (System.Exception e)
            {
                // Any exception is logged and swallowed here so the pump thread keeps running.
                LogManager.LogException(e);
            }
        }

        private int GetIndexFromValue(string imageURL)
        {
            for (int i = 0; i < this.clips.Count; i++)
            {
                if (this.clips[i].Value == imageURL)
                {
                    return i;
                }
            }

            // int.MinValue, not -1, is the not-found value that UpdateListDispItem checks for.
            return int.MinValue;
        }


        public void AddThumbnail(string url)
        {
            // Nothing is queued unless lookups are on and the chosen store reports a connection
            // now; ProcessItem checks the connection again before fetching.
            if (this.IsSummitSolo)
            {
                ThreadQueueItem item = new ThreadQueueItem();
                item.Url = url;
                item.IsClipStore = this.IsClipStore;

                if (this.IsClipStore)
                {
                    if (ClipStore.Instance.IsConnected)
                    {
                        this.itemQueue.Add(item);
                    }
                }
                else
                {
                    if(ClipStoreExtDev.Instance.IsConnected)
                    {
                        this.itemQueue.Add(item);
                    }
                }

            }

        }
        /// <summary>
        /// Initialize the threading stuff
        /// </summary>
        private void InitializeThreading()
        {
            try
            {
                lock (objLock)
                {
                    //item queue to add new items to from UI thread
                    this.itemQueue = new ItemQueue<ThreadQueueItem>();

                    //subscribe to the add item event to wake the thread
                    this.itemQueue.AddItem += new ItemQueue<ThreadQueueItem>.ItemQueueEventHandler(itemQueue_AddItem);

                    //thread wake event
                    this.resumeEvent = new AutoResetEvent(false);

                    // Manual-reset, so once signaled it stays set and the check at the top of
                    // PumpThread sees it on every later pass.
                    this.exitEvent = new ManualResetEvent(false);

                    // The queue and both wait handles are built before the thread starts, since
                    // PumpThread reads them at once.
                    this.pumpThread = new Thread(new ThreadStart(PumpThread));
                    // A background thread does not keep the process alive at exit.
                    this.pumpThread.IsBackground = true;
                    this.pumpThread.Start();
                }
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
        }

        private void PumpThread()
        {
            // Exit is listed first, so WaitAny reports it ahead of resume when both are set.
            WaitHandle[] handles = new WaitHandle[] { exitEvent, resumeEvent };

            // A zero timeout only polls the exit event; each pass handles one item, and the thread
            // sleeps only when the queue is empty.
            while (!exitEvent.WaitOne(0, false))
            {
                ThreadQueueItem item;

                // If Add runs between an empty GetFirstItem and the wait, resumeEvent is already
                // set and the wait returns at once, so the new item is not left waiting.
                if (this.itemQueue.GetFirstItem(out item))
                {
                    ProcessItem(item);
                }
                else
                {
                    //no items, sleep until signaled
                    WaitHandle.WaitAny(handles);
                }

                //if the thread was flagged to exit, end this thread
                if (this.threadExited)
                {
                    // StopPumpThread only sets exitEvent; the loop ends at the next check of the
                    // while condition.
                    StopPumpThread();
                    this.pumpThread = null;
                }
            }
        }

        private void itemQueue_AddItem(object sender, EventArgs e)
        {
            // Runs on the adding thread inside the queue's lock; it only sets the event, so the
            // lock is released quickly.
            resumeEvent.Set();
        }

        /// <summary>
        /// Processes the item.
        /// </summary>
        /// <param name="item">The item.</param>
        protected void ProcessItem(ThreadQueueItem item)
        {
            try
            {
                lock (objLock)
                {
                    {
                    // The connection is checked again because it may have dropped after the item
                    // was queued; an item for a disconnected store is discarded.
                    if(item.IsClipStore)
                    {
                        if(ClipStore.Instance.IsConnected)
                        {
                            UpdateThumbnail(item.Url, item.IsClipStore);
                        }
                    }
                    else
                    {
                        if(ClipStoreExtDev.Instance.IsConnected)
                        {
                            UpdateThumbnail(item.Url, item.IsClipStore);
                        }
                    }
                    }
                }
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
        }

        #endregion

        #region Public Methods

        public void StopPumpThread()
        {
            // Signals the loop to stop; the thread finishes any item it is handling first, and
            // this call does not wait for it.
            this.exitEvent.Set();
        }

        #endregion


        #region Dispose

        public void Dispose()
        {
            // Stops the pump thread without waiting for it to end.
            this.StopPumpThread();

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
