/*
 * Keeps a UI-side list of image metadata in step with a device list reached through listSub, and
 * lets callers change that list by sending records. Device events arrive in
 * OnReceiveImageMetaEvent as a begin marker, then per-item new, modify or delete records, then an
 * end marker. The middle records update the raw imageMetaDataList and note what changed; the end
 * marker calls OnListReady and then raises the change events. ProcessImageMetaDataItem, which runs
 * on ListReady, turns each raw ImageMetaItem into an ImageDispItem with a thumbnail URL. The
 * public add, modify and remove methods send records through SetImageMetadata and do not touch
 * itemList themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CplClient;
using LogNut;
using Devices.CplList;
using Devices.CplParameters;

namespace Devices
{
    /// <summary>
    /// This is an UIList, it sync with CPL list.
    /// </summary>
    public class ListImageMetaData : ObservableListBase<ListImageMetaData.ImageDispItem>
    {
        #region Class
        /// <summary>
        /// List Display Item
        /// </summary>
        public class ImageDispItem : IHasImageID, ICloneable, INotifyPropertyChanged
        {
            #region Fields
            /// <summary>
            /// Backing fields for the display item. Twenty-two of them mirror a same-named
            /// ImageMetaItem field that ProcessImageMetaDataItem copies across; thumbnailUrl,
            /// hasContent and isThumbnailUpdated are derived there instead.
            /// </summary>
            private short clipLength;
            private byte state;
            private ushort fenceSize;
            private byte freezeMode;
            /// <summary>
            /// ImageID is the key for GetImageDispItem, GetImageItem and the thumbnail URL. Nothing
            /// here enforces uniqueness, so lookups by it return the first match in list order.
            /// </summary>
            private uint imageID;
            private ushort imageLineRate;
            private ushort imageFrameRate;
            private string imageName;
            private ushort imageComponents;
            /// <summary>
            /// ItemHandle is the key the event handler uses to match modify and delete records
            /// against both imageMetaDataList and itemList.
            /// </summary>
            private uint itemHandle;
            private ushort itemSize;
            private ushort itemStatus;
            private byte keyShaped;
            private short loopCount;
            private short loopFrom;
            private short loopTo;
            private short markIn;
            private short markOut;
            /// <summary>
            /// Converted with Convert.ToUInt32 when the thumbnail URL is built, so a negative value
            /// raises OverflowException there. UpdateThumbnail moves it from 0 to 1.
            /// </summary>
            private short markThumb;
            private uint nextItemHandle;
            private short keyOffset;
            private short audioOffset;
            private string thumbnailUrl;
            /// <summary>
            /// Set only from the owning list's ListNumber: true for list 1, false for list 2, and
            /// left at false for any other number.
            /// </summary>
            private bool hasContent;
            /// <summary>
            /// True when the item was built while its ImageID matched either the output-overwrite
            /// ID or the ID passed to UpdateThumbnail.
            /// </summary>
            private bool isThumbnailUpdated;
            #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the Clip Length.
        /// </summary>
        public short ClipLength
        {
            get
            {
                return this.clipLength;
            }

            // Like every setter here except ThumbnailUrl, this raises no PropertyChanged, so bound
            // views see the new value only when items are rebuilt.
            set
            {
                this.clipLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the State.
        /// </summary>
        public byte State
        {
            get
            {
                return this.state;
            }

            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// Gets or sets the Fence Size.
        /// </summary>
        public ushort FenceSize
        {
            get
            {
                return this.fenceSize;
            }

            set
            {
                this.fenceSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the Freeze Mode.
        /// </summary>
        public byte FreezeMode
        {
            get
            {
                return this.freezeMode;
            }

            set
            {
                this.freezeMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image ID.
        /// </summary>
        public uint ImageID
        {
            get
            {
                return this.imageID;
            }

            set
            {
                this.imageID = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image Line Rate.
        /// </summary>
        public ushort ImageLineRate
        {
            get
            {
                return this.imageLineRate;
            }

            set
            {
                this.imageLineRate = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image Frame Rate.
        /// </summary>
        public ushort ImageFrameRate
        {
            get
            {
                return this.imageFrameRate;
            }

            set
            {
                this.imageFrameRate = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image Name.
        /// </summary>
        public string ImageName
        {
            get
            {
                return this.imageName;
            }

            set
            {
                this.imageName = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image Components.
        /// </summary>
        public ushort ImageComponents
        {
            get
            {
                return this.imageComponents;
            }

            set
            {
                this.imageComponents = value;
            }
        }

        /// <summary>
        /// Gets or sets the Item Handle.
        /// </summary>
        public uint ItemHandle
        {
            get
            {
                return this.itemHandle;
            }

            set
            {
                this.itemHandle = value;
            }
        }

        /// <summary>
        /// Gets or sets the Item Size.
        /// </summary>
        public ushort ItemSize
        {
            get
            {
                return this.itemSize;
            }

            set
            {
                this.itemSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the Item Status.
        /// </summary>
        public ushort ItemStatus
        {
            get
            {
                return this.itemStatus;
            }

            set
            {
                this.itemStatus = value;
            }
        }

        /// <summary>
        /// Gets or sets the Key Shaped.
        /// </summary>
        public byte KeyShaped
        {
            get
            {
                return this.keyShaped;
            }

            set
            {
                this.keyShaped = value;
            }
        }

        /// <summary>
        /// Gets or sets the Loop Count.
        /// </summary>
        public short LoopCount
        {
            get
            {
                return this.loopCount;
            }

            set
            {
                this.loopCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the Loop From.
        /// </summary>
        public short LoopFrom
        {
            get
            {
                return this.loopFrom;
            }

            set
            {
                this.loopFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the Loop To.
        /// </summary>
        public short LoopTo
        {
            get
            {
                return this.loopTo;
            }

            set
            {
                this.loopTo = value;
            }
        }

        /// <summary>
        /// Gets or sets the Mark In.
        /// </summary>
        public short MarkIn
        {
            get
            {
                return this.markIn;
            }

            set
            {
                this.markIn = value;
            }
        }

        /// <summary>
        /// Gets or sets the Mark Out.
        /// </summary>
        public short MarkOut
        {
            get
            {
                return this.markOut;
            }

            set
            {
                this.markOut = value;
            }
        }

        /// <summary>
        /// Gets or sets the Mark Thumbnail.
        /// </summary>
        public short MarkThumb
        {
            get
            {
                return this.markThumb;
            }

            set
            {
                this.markThumb = value;
            }
        }

        /// <summary>
        /// Gets or sets the Next Item Handle.
        /// </summary>
        public uint NextItemHandle
        {
            get
            {
                return this.nextItemHandle;
            }

            set
            {
                this.nextItemHandle = value;
            }
        }

        /// <summary>
        /// Gets or sets the Key Offset.
        /// </summary>
        public short KeyOffset
        {
            get
            {
                return this.keyOffset;
            }

            set
            {
                this.keyOffset = value;
            }
        }

        /// <summary>
        /// Gets or sets the Audio Offset.
        /// </summary>
        public short AudioOffset
        {
            get
            {
                return this.audioOffset;
            }

            set
            {
                this.audioOffset = value;
            }
        }

        /// <summary>
        /// Gets or sets the Thumbnail URL.
        /// </summary>
        public string ThumbnailUrl
        {
            get
            {
                return this.thumbnailUrl;
            }

            set
            {
                this.thumbnailUrl = value;
                // Only this property notifies. There is no equality check, so reassigning the same
                // URL still raises the event.
                this.OnPropertyChanged("ThumbnailUrl");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether HasContent.
        /// </summary>
        public bool HasContent
        {
            get
            {
                return this.hasContent;
            }

            set
            {
                this.hasContent = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsThumbnailUpdated.
        /// </summary>
        public bool IsThumbnailUpdated
        {
            get
            {
                return this.isThumbnailUpdated;
            }

            set
            {
                this.isThumbnailUpdated = value;
            }
        }
        #endregion
       
        #region NotifyProperty
        /// <summary>
        /// Triggered when property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            // When no handler is attached the event is skipped; invoking a null delegate would
            // throw NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region Interface ICloneable Members

        /// <summary>
        /// Returns a new ImageDispItem with all 25 properties copied by assignment. String values
        /// are shared, which is harmless because strings are immutable. PropertyChanged subscribers
        /// are not carried over. The ThumbnailUrl assignment in the initializer raises
        /// PropertyChanged on the new object before anyone can subscribe.
        /// </summary>
        public object Clone()
        {
            return new ImageDispItem
                {
                    AudioOffset = this.AudioOffset,
                    ClipLength   = this.ClipLength,
                    State         = this.State,
                    FenceSize     = this.FenceSize,
                    FreezeMode    = this.FreezeMode,
                    HasContent    = this.HasContent,
                    ImageComponents = this.ImageComponents,
                    ImageID       = this.ImageID,
                    ImageLineRate  = this.ImageLineRate,
                    ImageFrameRate = this.ImageFrameRate,
                    ImageName      = this.ImageName,
                    ItemHandle    = this.ItemHandle,
                    ItemSize      = this.ItemSize,
                    ItemStatus    = this.ItemStatus,
                    KeyOffset      = this.KeyOffset,
                    KeyShaped    = this.KeyShaped,
                    LoopCount  = this.LoopCount,
                    LoopFrom  = this.LoopFrom,
                    LoopTo    = this.LoopTo,
                    MarkIn      = this.MarkIn,
                    MarkOut    = this.MarkOut,
                    MarkThumb  = this.MarkThumb,
                    NextItemHandle  = this.NextItemHandle,
                    ThumbnailUrl   = this.ThumbnailUrl,
                    IsThumbnailUpdated = this.IsThumbnailUpdated
                };
        }
        #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// ItemAddedComplete event.
        /// </summary>
        public event ItemAddedCompleteHandler ItemAddedComplete;

        /// <summary>
        /// ItemChanged event.
        /// </summary>
        public event ItemChangedHandler ItemChanged;

        /// <summary>
        /// ImageIDsChanged event.
        /// </summary>
        public event ImageIDsChangedHandler ImageIDsChanged;

        /// <summary>
        /// ItemsRemoved event.
        /// </summary>
        public event ItemsRemovedHandler ItemsRemoved;

        /// <summary>
        /// List is cleared.
        /// </summary>
        public event ItemsClearedHandler ItemsCleared;

        /// <summary>
        /// Store all Removed Items.
        /// </summary>
        private IList<ImageDispItem> removedItems = new List<ImageDispItem>();

        /// <summary>
        /// Store the added CPL item.
        /// </summary>
        private ImageMetaItem addedItem;

        /// <summary>
        /// Store the new changed CPL item.
        /// </summary>
        private ImageMetaItem newChangedMetaItem;

        /// <summary>
        /// Store all New Changed Items.
        /// </summary>
        private IList<ImageMetaItem> newChangedMetaItems = new List<ImageMetaItem>();

        /// <summary>
        /// Store the old changed list item.
        /// </summary>
        private ImageDispItem oldChangedItem;

        /// <summary>
        /// Store all Old Changed Items.
        /// </summary>
        private IList<ImageDispItem> oldChangedItems = new List<ImageDispItem>();

        /// <summary>
        /// Store the removed CPL item.
        /// </summary>
        private ImageDispItem removedItem;

        /// <summary>
        /// Holder of list items of ImageMetaDataList class as the source to calc the UIList
        /// </summary>
        private List<ImageMetaItem> imageMetaDataList;

        /// <summary>
        /// Holder of list items of ImageMetaDataList class.
        /// </summary>
        private List<ImageMetaItem> oldImageMetaDataList = new List<ImageMetaItem>();

        /// <summary>
        /// List is cleared.
        /// </summary>
        private bool isItemsCleared;

        /// <summary>
        /// Overwrite the specific thumbnail.
        /// </summary>
        private uint thumbnailToUpdateID;
        #endregion

        #region Class Interface
        /// <summary>
        /// ItemAddedCompleteHandler.
        /// </summary>
        /// <param name="item"></param>
        public delegate void ItemAddedCompleteHandler(ImageMetaItem item);

        /// <summary>
        /// ItemChangedHandler
        /// </summary>
        /// <param name="oldItem"></param>
        /// <param name="newItem"></param>
        public delegate void ItemChangedHandler(ImageDispItem oldItem, ImageDispItem newItem);

        /// <summary>
        /// ImageIDsChangedHandler.
        /// </summary>
        /// <param name="items"></param>
        public delegate void ImageIDsChangedHandler(IList<ImageDispItem> items);

        /// <summary>
        /// ItemsRemovedHandler.
        /// </summary>
        /// <param name="items"></param>
        public delegate void ItemsRemovedHandler(IList<ImageDispItem> items);

        /// <summary>
        /// ItemsClearedHandler.
        /// </summary>
        public delegate void ItemsClearedHandler();
        #endregion

        #region Functions
        /// <summary>
        /// ImageMetaDataList constructor.
        /// </summary>
        /// <param name="lid"></param>
        /// <param name="did"></param>
        /// <param name="flag"></param>
        public ListImageMetaData(E_LID lid, E_DID did, E_SubscribeFlags flag)
            : base(lid, did, flag)
        {
            // Registers for device item events and for ListReady at construction. Unlike the other
            // constructor, this one does not follow suite changes.
            listSub.ReceiveImageMetaEvent += this.OnReceiveImageMetaEvent;
            // ListReady is what runs ProcessImageMetaDataItem, so display items are only built
            // through this subscription or a direct OnListReady call.
            this.ListReady += this.OnImageMetaDataListReady;
        }

        /// <summary>
        /// ImageMetaDataList constructor.
        /// </summary>
        /// <param name="lid"></param>
        /// <param name="did"></param>
        /// <param name="listnumber"></param>
        /// <param name="flag"></param>
        public ListImageMetaData(E_LID lid, E_DID did, ushort listnumber, E_SubscribeFlags flag)
            : base(lid, did, listnumber, flag)
        {
            // The as cast gives null if WhatSuiteAmI is not a DeviceProperty. The next line then
            // throws NullReferenceException and construction fails.
            DeviceProperty whatSuiteAmI = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
            // A suite change triggers ResubscribeList. The suite ID also feeds every thumbnail URL
            // built in ProcessImageMetaDataItem.
            whatSuiteAmI.PropertyChanged += this.OnWhatSuiteAmIChanged;

            listSub.ReceiveImageMetaEvent += this.OnReceiveImageMetaEvent;
            this.ListReady += this.OnImageMetaDataListReady;
        }

        /// <summary>
        /// Handles ListReady event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImageMetaDataListReady(object sender, EventArgs e)
        {
            // Exceptions during the rebuild are logged, not rethrown. A failure mid-loop leaves
            // itemList holding only the items built before it.
            try
            {
                this.ProcessImageMetaDataItem();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Handles ReceiveImageMetaEvent event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReceiveImageMetaEvent(object sender, ImageMetaItemEventArgs e)
        {
            try
            {
                // The handler expects BEGINLIST first, then any number of NEW, MODIFY and DELETE
                // records, then ENDLIST. The middle records only update imageMetaDataList and the
                // pending-change fields; every notification waits for ENDLIST.
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // On a later BEGINLIST the current items are saved to oldImageMetaDataList
                        // and a clear is flagged for ENDLIST. On the first one there is no list
                        // yet, so only a fresh list is created.
                        if (this.imageMetaDataList != null)
                        {
                            this.isItemsCleared = true;

                            // AddRange copies the item references before Clear empties the list,
                            // so the saved items survive; oldImageMetaDataList is emptied again at
                            // ENDLIST.
                            this.oldImageMetaDataList.AddRange(imageMetaDataList);
                            this.imageMetaDataList.Clear();
                        }

                        this.imageMetaDataList = new List<ImageMetaItem>();
                        break;

                    // ENDLIST first calls OnListReady, then reports pending changes in a fixed
                    // order (added, changed, cleared, removed, ID-changed), and finally resets the
                    // per-batch lists.
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        // Make UIList
                        this.OnListReady();

                        // Notify
                        if (this.addedItem != null)
                        {
                            // Only the last NEW record of the batch is reported, since each one
                            // overwrites addedItem. The event receives the raw ImageMetaItem, not
                            // a display item.
                            if (this.ItemAddedComplete != null)
                            {
                                this.ItemAddedComplete(this.addedItem);
                            }

                            this.addedItem = null;
                        }

                        // As with additions, only the last MODIFY record is reported here. Every
                        // MODIFY of the batch is still weighed by the ID-changed check below.
                        if (this.newChangedMetaItem != null)
                        {
                            if (this.ItemChanged != null)
                            {
                                // The new display item is looked up after OnListReady, while
                                // oldChangedItem was captured from itemList before it.
                                // ProcessImageMetaDataItem creates fresh ImageDispItem objects, so
                                // the old object still holds its earlier values. Either argument
                                // may be null if its handle was not in itemList at lookup time.
                                ImageDispItem newItem = this.GetImageDispItemByHandle(this.newChangedMetaItem.ItemHandle);
                                this.ItemChanged(this.oldChangedItem, newItem);
                            }

                            this.newChangedMetaItem = null;
                            this.oldChangedItem = null;
                        }

                        // Set by a repeated BEGINLIST and raised even when the reloaded list has
                        // the same contents as before.
                        if (this.isItemsCleared)
                        {
                            if (this.ItemsCleared != null)
                            {
                                this.ItemsCleared();
                            }

                            this.isItemsCleared = false;
                        }

                        if (this.removedItems.Count != 0)
                        {
                            if (this.ItemsRemoved != null)
                            {
                                // Handlers receive the removedItems instance itself, which is
                                // cleared right after they return. A handler must copy it to keep
                                // the items.
                                this.ItemsRemoved(this.removedItems);
                            }

                            this.removedItems.Clear();
                        }

                        // GetIDChangedImages builds a new list on each call, so handlers get a
                        // second, equal list rather than the one tested here. Example: a MODIFY
                        // that turns an item's ImageID from 12 into 15 puts the old item, still
                        // showing 12, in the list.
                        if (this.GetIDChangedImages().Count != 0)
                        {
                            if (this.ImageIDsChanged != null)
                            {
                                this.ImageIDsChanged(this.GetIDChangedImages());
                            }
                        }

                        // Clean
                        this.oldChangedItems.Clear();
                        // oldChangedItems and newChangedMetaItems are cleared together because
                        // GetIDChangedImages pairs them by index.
                        this.newChangedMetaItems.Clear();
                        // The items saved at BEGINLIST are kept only for the length of one batch.
                        this.oldImageMetaDataList.Clear();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        // NEW appends the raw item in arrival order. If no BEGINLIST has created
                        // the list, imageMetaDataList is null; the resulting exception is logged
                        // in the catch below.
                        this.imageMetaDataList.Add(e.Item);

                        this.addedItem = e.Item;
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // MODIFY replaces the first raw item with the same handle. A record whose
                        // handle is not present changes nothing and is not reported.
                        for (int i = 0; i < this.imageMetaDataList.Count; i++)
                        {
                            if (this.imageMetaDataList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                // itemList still reflects the last rebuild, so this is the item as
                                // displayed before the batch. It is null when the handle was added
                                // within the same batch.
                                this.oldChangedItem = this.GetImageDispItemByHandle(e.Item.ItemHandle);
                                // Each matched MODIFY adds one entry to both change lists at the
                                // same index. GetIDChangedImages relies on that to pair old and
                                // new.
                                this.oldChangedItems.Add(this.oldChangedItem);

                                this.imageMetaDataList.RemoveAt(i);
                                // RemoveAt then Insert at the same index swaps in the new record
                                // without moving the other items.
                                this.imageMetaDataList.Insert(i, e.Item);

                                this.newChangedMetaItem = e.Item;
                                this.newChangedMetaItems.Add(this.newChangedMetaItem);

                                break;
                            }
                        }

                        break;

                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        // DELETE removes the first raw item with a matching handle and queues its
                        // current display item for ItemsRemoved; unmatched handles are ignored.
                        // The queued entry can be null if itemList lacked that handle.
                        for (int j = 0; j < this.imageMetaDataList.Count; j++)
                        {
                            if (this.imageMetaDataList[j].ItemHandle == e.Item.ItemHandle)
                            {
                                this.removedItem = this.GetImageDispItemByHandle(e.Item.ItemHandle);
                                this.removedItems.Add(this.removedItem);

                                this.imageMetaDataList.RemoveAt(j);
                                break;
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and processing continues with the next event.
                LogManager.LogException(ex);

                // Only a failure during ENDLIST resets the batch state, so the next batch starts
                // empty. A failure on any other record leaves the pending fields as they are for
                // the coming ENDLIST.
                if (e.Status == E_ListItemStatusStates.CPL_ITEM_ENDLIST)
                {
                    this.addedItem = null;
                    this.newChangedMetaItem = null;
                    this.oldChangedItem = null;
                    this.isItemsCleared = false;
                    this.removedItems.Clear();
                    this.oldChangedItems.Clear();
                    this.newChangedMetaItems.Clear();
                    this.oldImageMetaDataList.Clear();
                }
            }
        }

        /// <summary>
        /// Handles PropertyChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Any PropertyChanged from the suite property re-subscribes the list, whatever
                // property name the event carries.
                this.ResubscribeList();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        #region Private Methods

        /// <summary>
        /// Check the specific list item.
        /// </summary>
        /// <param name="imageMetaData"></param>
        /// <returns></returns>
        private bool HasOldImageItem(ImageMetaItem imageMetaData)
        {
            // Tells whether a handle was in the list as it stood before the latest repeated
            // BEGINLIST. The saved list holds data only until ENDLIST clears it.
            foreach (ImageMetaItem metaItem in this.oldImageMetaDataList)
            {
                if (metaItem.ItemHandle == imageMetaData.ItemHandle)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if newly grabbed overwrited the selected image.
        /// </summary>
        /// <returns></returns>
        private bool IsOverwrittenByGrabbed()
        {
            // True when the batch deleted exactly one item and modified exactly one with the same
            // ImageID. Example: an item with ID 12 is deleted, and another item is modified to ID
            // 12.
            if (this.removedItems.Count == 1
                && this.newChangedMetaItems.Count == 1
                && this.removedItems[0].ImageID == this.newChangedMetaItems[0].ImageID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if newly loaded overwrited the selected image.
        /// </summary>
        /// <returns></returns>
        private bool IsOverwrittenByLoaded()
        {
            // Same test as the grabbed case, but against the last NEW record: exactly one deletion
            // whose ImageID equals the added item's ImageID.
            if (this.removedItems.Count == 1
                && this.addedItem != null
                && this.removedItems[0].ImageID == this.addedItem.ImageID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if Output image updated.
        /// </summary>
        /// <returns></returns>
        private bool IsOutputImageUpdated()
        {
            // True only for a batch with exactly one MODIFY whose new ImageID is above 8999. For
            // example, 9000 qualifies and 8999 does not, and a batch with two modifies never
            // qualifies.
            if (this.newChangedMetaItems.Count == 1
                && Convert.ToUInt32(this.newChangedMetaItems[0].ImageID) > 8999)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get list item that ID changed.
        /// </summary>
        /// <returns></returns>
        private IList<ImageDispItem> GetIDChangedImages()
        {
            IList<ImageDispItem> images = new List<ImageDispItem>();

            // Walks the old and new change lists by shared index and skips null old entries. An
            // entry is reported when its ImageID differs from the new record's, and the old item
            // is returned, so callers see the ID it had before.
            for (int i = 0; i < this.oldChangedItems.Count; i++)
            {
                if (this.oldChangedItems[i] != null
                    && this.oldChangedItems[i].ImageID != this.newChangedMetaItems[i].ImageID)
                {
                    images.Add(this.oldChangedItems[i]);
                }
            }

            return images;
        }

        /// <summary>
        /// Get the list item overwritten by columbus commands, e.g. CAPTURE, WRITE_OUTPUT, PLAY, etc.
        /// </summary>
        /// <returns></returns>
        private uint GetImageOverwrittenID()
        {
            // 0 means no overwrite; otherwise this is the single modified ID, e.g. 9001 when one
            // MODIFY set ImageID to 9001.
            uint id = 0;

            // During ENDLIST, OnListReady runs before the change lists are cleared, so the batch
            // is still visible here. Between batches the lists are empty and this returns 0.
            if (this.IsOutputImageUpdated())
            {
                id = newChangedMetaItems[0].ImageID;
            }

            return id;
        }
        #endregion

      #region Private Methods
        /// <summary>
        /// Create ImageMetaItemSetting list.
        /// </summary>
        private void ProcessImageMetaDataItem()
        {
            // The display list is rebuilt from scratch with new objects on each call. References
            // to earlier ImageDispItem objects are not updated by later rebuilds.
            itemList.Clear();
            // Computed once before the loop because it depends only on the pending change lists,
            // not on any item.
            uint overWrittenItemID = this.GetImageOverwrittenID();

            // Display order follows the order of imageMetaDataList.
            foreach (ImageMetaItem meta in this.imageMetaDataList)
            {
                ImageDispItem item = new ImageDispItem();
                item.ItemHandle = meta.ItemHandle;
                item.NextItemHandle = meta.NextItemHandle;
                item.ItemSize = meta.ItemSize;
                item.ItemStatus = meta.ItemStatus;
                item.ImageID = meta.ImageID;
                item.ImageComponents = meta.ImageComponents;
                item.ImageLineRate = meta.ImageLineRate;
                item.ImageFrameRate = meta.ImageFrameRate;
                item.FenceSize = meta.FenceSize;
                item.FreezeMode = meta.FreezeMode;
                item.KeyShaped = meta.KeyShaped;
                item.State = meta.State;
                item.ClipLength = meta.ClipLength;
                item.MarkIn = meta.MarkIn;
                item.MarkOut = meta.MarkOut;
                item.MarkThumb = meta.MarkThumb;
                item.KeyOffset = meta.KeyOffset;
                item.AudioOffset = meta.AudioOffset;
                item.LoopFrom = meta.LoopFrom;
                item.LoopTo = meta.LoopTo;
                item.LoopCount = meta.LoopCount;
                item.ImageName = meta.ImageName;

                // Convert.ToUInt32 throws OverflowException for a negative MarkThumb, which ends
                // the rebuild in the catch of OnImageMetaDataListReady.
                uint markThumb = Convert.ToUInt32(item.MarkThumb);

                // The current suite is read again for each item. Enum.ToObject converts the raw
                // value to E_SuiteIDType without checking that it is a defined member.
                E_SuiteIDType suiteID = (E_SuiteIDType)Enum.ToObject(typeof(E_SuiteIDType), Frame.Instance.Surface_Global.WhatSuiteAmI.Property);
                item.ThumbnailUrl = StillStoreServer.Instance.GetThumbnailUrl(item.ImageID, suiteID, markThumb);

                // ListNumber alone decides HasContent; numbers other than 1 and 2 keep the default
                // false.
                if (this.ListNumber == 1)
                {
                    item.HasContent = true;
                }
                else if (this.ListNumber == 2)
                {
                    item.HasContent = false;
                }

                // Check if current updated thumbnail.
                if (item.ImageID == overWrittenItemID
                    || item.ImageID == this.thumbnailToUpdateID)
                {
                    // Both compared IDs are 0 when nothing is pending, so an item whose ImageID is
                    // 0 is flagged as well.
                    item.IsThumbnailUpdated = true;
                }
                else
                {
                    item.IsThumbnailUpdated = false;
                }

                this.itemList.Add(item);
            }
        }

        /// <summary>
        /// Resubscribe the List.
        /// </summary>
        private void ResubscribeList()
        {
            try
            {
                // If Subscribe throws after Unsubscribe succeeded, the exception is logged and the
                // list stays unsubscribed.
                this.Unsubscribe();
                this.Subscribe();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Get image item by ID.
        /// </summary>
        /// <param name="imageID"></param>
        /// <returns></returns>
        private ImageMetaItem GetImageItem(uint imageID)
        {
            // Searches the raw list, not itemList, and returns the first match by ImageID or null.
            // The result is the object stored in imageMetaDataList, so callers that change it
            // change the stored item.
            foreach (ImageMetaItem metaItem in this.imageMetaDataList)
            {
                if (metaItem.ImageID == imageID)
                {
                    return metaItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Get image item by handle.
        /// </summary>
        /// <param name="itemHandle"></param>
        /// <returns></returns>
        private ImageMetaItem GetImageItemByHandle(uint itemHandle)
        {
            // Same search as GetImageItem but keyed by handle; returns null when the handle is
            // absent.
            foreach (ImageMetaItem metaItem in this.imageMetaDataList)
            {
                if (metaItem.ItemHandle == itemHandle)
                {
                    return metaItem;
                }
            }

            return null;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Get image item by id.
        /// </summary>
        /// <param name="imageID"></param>
        /// <returns></returns>
        public ImageDispItem GetImageDispItem(uint imageID)
        {
            // Searches the display list built by the last rebuild. The objects it returns are
            // replaced, not updated, by the next rebuild.
            foreach (ImageDispItem item in this.itemList)
            {
                if (item.ImageID == imageID)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Get image item by item handle.
        /// </summary>
        /// <param name="itemHandle"></param>
        /// <returns></returns>
        public ImageDispItem GetImageDispItemByHandle(uint itemHandle)
        {
            // The event handler uses this lookup to capture display items before and after a
            // rebuild, so its result depends on when it is called.
            foreach (ImageDispItem item in this.itemList)
            {
                if (item.ItemHandle == itemHandle)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Add a item.
        /// </summary>
        /// <param name="imageItem"></param>
        public void AddImageItem(ImageDispItem imageItem)
        {
            // Builds a fresh record flagged NEW from the display item. ItemHandle, NextItemHandle
            // and ItemSize are not set here, and neither imageMetaDataList nor itemList is changed
            // by this method.
            ImageMetaItem item = new ImageMetaItem();

            item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_NEW;
            item.ImageID = imageItem.ImageID;
            item.ImageComponents = imageItem.ImageComponents;
            item.ImageLineRate = imageItem.ImageLineRate;
            item.ImageFrameRate = imageItem.ImageFrameRate;
            item.FenceSize = imageItem.FenceSize;
            item.FreezeMode = imageItem.FreezeMode;
            item.KeyShaped = imageItem.KeyShaped;
            item.State = imageItem.State;
            item.ClipLength = imageItem.ClipLength;
            item.MarkIn = imageItem.MarkIn;
            item.MarkOut = imageItem.MarkOut;
            item.MarkThumb = imageItem.MarkThumb;
            item.KeyOffset = imageItem.KeyOffset;
            item.AudioOffset = imageItem.AudioOffset;
            item.LoopFrom = imageItem.LoopFrom;
            item.LoopTo = imageItem.LoopTo;
            item.LoopCount = imageItem.LoopCount;
            // A null name is sent as an empty string.
            if (imageItem.ImageName != null)
            {
                item.ImageName = imageItem.ImageName;
            }
            else
            {
                item.ImageName = string.Empty;
            }

            // Sent with this list's own DID, LID and ListNumber.
            listSub.SetImageMetadata(DID, LID, ListNumber, item);
        }

        /// <summary>
        /// Modify image name by id
        /// </summary>
        /// <param name="imageID"></param>
        /// <param name="imageName"></param>
        public void ModifyImageName(uint imageID, string imageName)
        {
                        // Edits the stored raw item in place before sending, so imageMetaDataList
                        // shows the new name and MODIFY status at once while itemList keeps the
                        // old name until a rebuild. An unknown ID sends nothing.
                        ImageMetaItem item = this.GetImageItem(imageID);

            if (item != null)
            {
                item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                item.ImageName = imageName;

                listSub.SetImageMetadata(DID, LID, ListNumber, item);
            }
        }

        /// <summary>
        /// Remove list item By Id
        /// </summary>
        /// <param name="imageID"></param>
        public void RemoveImageItem(uint imageID)
        {
            // Finds the stored record by ImageID, sets its status to DELETE in place and sends it.
            // The item stays in imageMetaDataList until a DELETE event with its handle arrives.
            ImageMetaItem item = this.GetImageItem(imageID);

            item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;

            listSub.SetImageMetadata(DID, LID, ListNumber, item);
        }

        /// <summary>
        /// Remove list item by item handle.
        /// </summary>
        /// <param name="itemHandle"></param>
        public void RemoveImageItemByHandle(uint itemHandle)
        {
            // Same as RemoveImageItem but keyed by handle.
            ImageMetaItem item = this.GetImageItemByHandle(itemHandle);

            item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;

            listSub.SetImageMetadata(DID, LID, ListNumber, item);
        }

        /// <summary>
        /// Modify the list item by this object
        /// </summary>
        /// <param name="imageItem"></param>
        public void ModifyImageItem(ImageDispItem imageItem)
        {
            // Finds the stored record by the display item's ImageID, overwrites its fields in
            // place and sends it as MODIFY. ImageID, ItemHandle, NextItemHandle and ItemSize keep
            // their stored values, so this method cannot change an item's ID.
            ImageMetaItem item = this.GetImageItem(imageItem.ImageID);
            item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;

            item.ImageComponents = imageItem.ImageComponents;
            item.ImageLineRate = imageItem.ImageLineRate;
            item.ImageFrameRate = imageItem.ImageFrameRate;
            item.FenceSize = imageItem.FenceSize;
            item.FreezeMode = imageItem.FreezeMode;
            item.KeyShaped = imageItem.KeyShaped;
            item.State = imageItem.State;
            item.ClipLength = imageItem.ClipLength;
            item.MarkIn = imageItem.MarkIn;
            item.MarkOut = imageItem.MarkOut;
            item.MarkThumb = imageItem.MarkThumb;
            item.KeyOffset = imageItem.KeyOffset;
            item.AudioOffset = imageItem.AudioOffset;
            item.LoopFrom = imageItem.LoopFrom;
            item.LoopTo = imageItem.LoopTo;
            item.LoopCount = imageItem.LoopCount;
            if (imageItem.ImageName != null)
            {
                item.ImageName = imageItem.ImageName;
            }
            else
            {
                item.ImageName = string.Empty;
            }

            listSub.SetImageMetadata(DID, LID, ListNumber, item);
        }

        /// <summary>
        /// Check if specific image existed.
        /// </summary>
        /// <param name="imageID"></param>
        /// <returns></returns>
        public bool IsImageIDExisted(uint imageID)
        {
            // Checks the raw list, which can differ from itemList until the next rebuild.
            ImageMetaItem item = this.GetImageItem(imageID);

            if (item != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if specific image existed.
        /// </summary>
        /// <param name="itemHandle"></param>
        /// <returns></returns>
        public bool IsImageExist(uint itemHandle)
        {
            // Same check as IsImageIDExisted but keyed by handle.
            ImageMetaItem item = this.GetImageItemByHandle(itemHandle);

            if (item != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ClearImageItems
        /// </summary>
        public void ClearImageItems()
        {
            // Sends every raw item with its ItemHandle overwritten to 3, always to list number 1
            // whatever this list's own ListNumber is. The stored items keep the changed handle
            // afterwards.
            foreach (ImageMetaItem item in this.imageMetaDataList)
            {
                item.ItemHandle = (uint)3;
                listSub.SetImageMetadata(DID, LID, (ushort)1, item);
            }
        }

        public void Clear()
        {
            // Empties only the display list. imageMetaDataList is untouched, so the next rebuild
            // restores the items.
            itemList.Clear();
        }

        /// <summary>
        /// Overwrite a specific thumbnail.
        /// </summary>
        /// <param name="imageID"></param>
        public void UpdateThumbnail(uint imageID)
        {
            // Finds the display item by ID. ModifyImageItem then copies its MarkThumb into the
            // stored raw record.
            ImageDispItem imageItem = this.GetImageDispItem(imageID);

            // Change MarkThumb from 0, so that the pipe can detect the change.
            if (imageItem.MarkThumb == 0)
            {
                // Edits the display item in itemList directly before the record is sent.
                imageItem.MarkThumb = 1;
                this.ModifyImageItem(imageItem);
            }

            // The ID is set only for the duration of OnListReady, so any rebuild run by that call
            // flags this image's IsThumbnailUpdated; resetting it to 0 stops later rebuilds from
            // flagging it. Example: UpdateThumbnail(42) gives the item with ImageID 42
            // IsThumbnailUpdated true in that one rebuild.
            this.thumbnailToUpdateID = imageID;
            this.OnListReady();
            this.thumbnailToUpdateID = 0;
        }
        #endregion
        #endregion
    }
}
