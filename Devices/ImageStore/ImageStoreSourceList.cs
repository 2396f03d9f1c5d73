using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Devices.CplList;
using CplClient;

namespace Devices.ImageStore
{
    /// <summary>
    /// Keeps a local mirror of one image store list, fed by list update events, and turns local
    /// edits into metadata requests sent back to the store.
    /// </summary>
    public class ImageStoreSourceList : AsynchronousListBase<ImageListItem>, IListObserver<ImageMetaItem>
    {
        private EventHandler panelListReadyHandler;
        #region internal definitions
        private List<ImageListItem> items = new List<ImageListItem>();
        #endregion

        #region List handling methods and interface
        private ListUpdateHandler<ImageMetaItem> listHandler = new ListUpdateHandler<ImageMetaItem>();
        #endregion

        /// <summary>
        /// The list is subscribed with the forecast flag for the given device and list number; the
        /// observer must be set before events arrive so updates reach the Process handlers.
        /// </summary>
        public ImageStoreSourceList(E_DID did, ushort listNumber)
            : base(E_LID.LID_ImageStoreItem, did, listNumber, E_SubscribeFlags.SSMASK_FORECAST)
        {
            listHandler.SetObserver(this);
            // Every metadata event goes through the list handler, which calls back into the
            // IListObserver methods below.
            listSub.ReceiveImageMetaEvent += new CPLListSubscription.ReceiveImageMetaEventHandler(OnReceiveImageMetaEvent);
        }

        // Update the thumbnail URLs if necessary because the panel has changed locations
        public void SubscribeToPanelList()
        {
            // Thumbnail links carry the image store address from the panel connection list, so
            // they are rebuilt each time that list becomes ready.
            Frame.Instance.ListCollection.PanelConnections.Subscribe();
            panelListReadyHandler = OnPanelListReady;
            Frame.Instance.ListCollection.PanelConnections.ListReady += panelListReadyHandler;
        }

        void OnPanelListReady(object sender, EventArgs e)
        {
            // Runs under DataLock, like the add, modify and delete handlers.
            using (DataLock.AcquireLock())
            {
                foreach (var img in items)
                {
                    // Rebuilds the link from the item's own ID and thumbnail mark, so only the host
                    // part and suite can change.
                    img.ThumbnailUrl = img.GetThumbnailUrl(img.ImageID, (uint)img.MarkThumb);
                }
            }
        }

        void OnReceiveImageMetaEvent(object sender, ImageMetaItemEventArgs e)
        {
            listHandler.ProcessUpdate(e.Status, e.Item);
        }

        void IListObserver<ImageMetaItem>.ProcessClearListEvent(ImageMetaItem value)
        {
            Clear();
        }

        /// <summary>
        /// Each new item is copied into a fresh ImageListItem; the store's object is not kept.
        /// </summary>
        void IListObserver<ImageMetaItem>.ProcessNewItemEvent(ImageMetaItem value)
        {
            using (DataLock.AcquireLock())
            {
                var itm = new ImageListItem();
                itm.AssignFrom(value);
                items.Add(itm);
            }
        }

        void IListObserver<ImageMetaItem>.ProcessModifyItemEvent(ImageMetaItem value)
        {
            using (DataLock.AcquireLock())
            {
                // Matches on the item handle, not the image ID, so every local entry sharing that
                // handle is updated.
                var results = items.FindAll(i => i.ItemHandle == value.ItemHandle);
                results.ForEach(i => i.AssignFrom(value));
            }
        }

        void IListObserver<ImageMetaItem>.ProcessDeleteItemEvent(ImageMetaItem value)
        {
            using (DataLock.AcquireLock())
            {
                // Removes all entries with the handle; an unknown handle leaves the list as it is.
                items.RemoveAll(i => i.ItemHandle == value.ItemHandle);
            }
        }

        void IListObserver<ImageMetaItem>.ProcessListCompleteEvent(ImageMetaItem value)
        {
            // Signals listeners only once the store reports the list complete.
            OnListReady();
        }

        #region SyncList overrides
        /// <summary>
        /// Called from the clear event and from Unsubscribe; takes DataLock.
        /// </summary>
        protected override void Clear()
        {
            using (DataLock.AcquireLock())
            {
                items.Clear();
            }
        }

        public override IEnumerable<ImageListItem> ItemList
        {
            // Returns the live list rather than a copy, so callers enumerate it while updates may
            // change it.
            get { return items; }
        }
        #endregion


        /// <summary>
        /// Gets the Image Item object that matches the image ID passed in
        /// </summary>
        /// <param name="imageID"> The id of the images whose object is requested</param>
        /// <returns> An Image Meta object to be used in SVC external transactions</returns>
        private ImageMetaItem GetImageItem(uint imageID)
        {
            // Returns null when no local item has the ID; callers then send nothing.
            ImageMetaItem outItem = null;
            // Searches by image ID and takes the first match if several share it.
            ImageListItem objItem = items.Find(image => image.ImageID == imageID);
            if (objItem != null)
            {
                outItem = new ImageMetaItem();
                outItem.ImageID = objItem.ImageID;
                outItem.AudioOffset = objItem.AudioOffset;
                outItem.ClipLength = objItem.ClipLength;
                outItem.FenceSize = objItem.FenceSize;
                outItem.FreezeMode = Convert.ToByte(objItem.FreezeMode);
                outItem.ImageComponents = (ushort)objItem.ImageComponents;
                outItem.ImageFrameRate = (ushort)objItem.ImageFrameRate;
                outItem.ImageLineRate = (ushort)objItem.ImageLineRate;
                outItem.ImageName = objItem.ImageName;
                outItem.ItemHandle = objItem.ItemHandle;
                outItem.KeyOffset = objItem.KeyOffSet;
                outItem.KeyShaped = objItem.KeyShaped;
                outItem.LoopCount = objItem.LoopCount;
                outItem.LoopFrom = objItem.LoopFrom;
                outItem.LoopTo = objItem.LoopTo;
                outItem.MarkIn = objItem.MarkIn;
                outItem.MarkOut = objItem.MarkOut;
                outItem.MarkThumb = objItem.MarkThumb;
                outItem.State = Convert.ToByte(objItem.State);
                outItem.NextItemHandle = objItem.NextItemHandle;
                outItem.ItemHandle = objItem.ItemHandle;
                outItem.NextItemHandle = objItem.NextItemHandle;
                outItem.ItemSize = objItem.ItemSize;
                outItem.ItemStatus = objItem.ItemStatus;
            }
            return outItem;
        }

        /// <summary>
        /// Removes an Image List Item from the store, pending the modified list status flag
        /// </summary>
        /// <param name="imageID"> The ID of the image to be removed from the store </param>
        public void RemoveImageItem(uint imageID)
        {
            // The store, not this list, removes the item; the local entry goes away only when the
            // matching delete event comes back.
            ImageMetaItem deleteItem = GetImageItem(imageID);
            if (deleteItem != null)
            {
                // The item status tells the store to delete rather than modify.
                deleteItem.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;
                listSub.SetImageMetadata(DID, LID, ListNumber, deleteItem);
            }
        }

        /// <summary>
        /// Modifies the image name in the store with the name passed in, note that the image store may modify this name
        /// Will return value from the store with any modifications that the store modified during the change process
        /// </summary>
        /// <param name="imageID"> The ID of the image to modify the store properties on </param>
        /// <param name="imageName"> The name of the image to be modified </param>
        public void ModifyImageName(uint imageID, string imageName)
        {
            // The new name is not applied locally; the store may alter it and sends back the final
            // value as a modify event.
            ImageMetaItem modifyItem = GetImageItem(imageID);
            if (modifyItem != null)
            {
                modifyItem.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                modifyItem.ImageName = imageName;
                listSub.SetImageMetadata(DID, LID, ListNumber, modifyItem);
            }
        }

        /// <summary>
        /// Modifies the freeze mode on the image ID passed in
        /// Will return value from the store with any modifications that the store modified during the change process
        /// </summary>
        /// <param name="imageID"> The ID of the image to modify the store properties on </param>
        /// <param name="freezeMode"> The freeze mode to set on the image </param>
        public void ModifyFreezeMode(uint imageID, E_SSOutputMode freezeMode)
        {
            ImageMetaItem modifyItem = GetImageItem(imageID);
            if (modifyItem != null)
            {
                modifyItem.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                modifyItem.FreezeMode = Convert.ToByte(freezeMode);
                listSub.SetImageMetadata(DID, LID, ListNumber, modifyItem);
            }
        }

        /// <summary>
        /// Modifies the image properties in the store with the imagelist provided
        /// Will return value from the store with any modifications that the store modified during the change process
        /// The only property that is non-modifiable is the item handle.  This is the reference for the modified slot
        /// </summary>
        /// <param name="item"> The image list item that needs updated in the store </param>
        public void ModifyImageItem(ImageListItem item)
        {
            // The store slot is looked up by the item's image ID, so changing ImageID on the
            // passed item targets a different slot or sends nothing.
            ImageMetaItem modifyItem = GetImageItem(item.ImageID);
            if (modifyItem != null)
            {
                // ItemStatus is not copied from the item; it is always forced to modified.
                modifyItem.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                modifyItem.ImageID = item.ImageID;
                modifyItem.AudioOffset = item.AudioOffset;
                modifyItem.ClipLength = item.ClipLength;
                modifyItem.FenceSize = item.FenceSize;
                modifyItem.FreezeMode = Convert.ToByte(item.FreezeMode);
                modifyItem.ImageComponents = (ushort)item.ImageComponents;
                modifyItem.ImageFrameRate = (ushort)item.ImageFrameRate;
                modifyItem.ImageLineRate = (ushort)item.ImageLineRate;
                modifyItem.ImageName = item.ImageName;
                modifyItem.KeyOffset = item.KeyOffSet;
                modifyItem.KeyShaped = item.KeyShaped;
                modifyItem.LoopCount = item.LoopCount;
                modifyItem.LoopFrom = item.LoopFrom;
                modifyItem.LoopTo = item.LoopTo;
                modifyItem.MarkIn = item.MarkIn;
                modifyItem.MarkOut = item.MarkOut;
                modifyItem.MarkThumb = item.MarkThumb;
                modifyItem.State = Convert.ToByte(item.State);
                modifyItem.ItemHandle = item.ItemHandle;
                modifyItem.NextItemHandle = item.NextItemHandle;
                modifyItem.ItemSize = item.ItemSize;
                listSub.SetImageMetadata(DID, LID, ListNumber, modifyItem);
            }
        }
    }
}
