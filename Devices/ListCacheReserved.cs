/*
 * Merges two image metadata lists into a single observable collection, with cache items first and
 * reserved items after them. One list subscribes to the cache still library and the other to the
 * reserved still library. When either list reports it is ready, its part of the merged collection
 * is rebuilt and ListReady is raised; the reserved list also raises ReservedListReady. Lookups by
 * image ID and next or previous navigation run over the merged collection. Lookups by handle,
 * edits and removals are routed to whichever list holds the image, with the cache list tried
 * first. Change, removal, ID-change and clear events are forwarded from the cache list only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;


/*
 Try to avoid calling trace write in this class,
 especially if the trace get really long.
 List Control has severe performance penalty 
 for big Imageview text when it iterate and 
 scrutinise it.
 */

namespace Devices
{
	public class ListCacheReserved : IItemList
	{
		#region Members
		public ListImageMetaData _cacheList = null;
		public ListImageMetaData _reservedList = null;
		/// <summary>
		/// Merged view handed out through ItemList. Indexes below the cache list's count hold cache
		/// items, and the reserved items follow them.
		/// </summary>
		private ObservableCollection<ListImageMetaData.ImageDispItem> _itemList;
		#endregion    

		#region Event Handling

		/// <summary>
		/// Backing delegates for the explicit events below; the On* handlers invoke them when the
		/// cache list raises the matching event.
		/// </summary>
		private ListImageMetaData.ItemChangedHandler _itemChangedHandler;

		private ListImageMetaData.ImageIDsChangedHandler _imageIDsChangedHandler;

		private ListImageMetaData.ItemsRemovedHandler _itemsRemovedHandler;

		private ListImageMetaData.ItemsClearedHandler _itemsClearedHandler;


		public event  ListImageMetaData.ItemChangedHandler ItemChanged
		{
			add
			{
				_itemChangedHandler += value;
			}
			remove
			{
				_itemChangedHandler -= value;
			}
		}

		public event  ListImageMetaData.ImageIDsChangedHandler ImageIDsChanged
		{
			add
			{
				_imageIDsChangedHandler += value;
			}
			remove
			{
				_imageIDsChangedHandler -= value;
			}
		}

		public event  ListImageMetaData.ItemsRemovedHandler ItemsRemoved
		{
			add
			{
				_itemsRemovedHandler += value;
			}
			remove
			{
				_itemsRemovedHandler -= value;
			}
		}

		public event  ListImageMetaData.ItemsClearedHandler ItemsCleared
		{
			add
			{
				_itemsClearedHandler += value;
			}
			remove
			{
				_itemsClearedHandler -= value;
			}
		}

		#endregion

		#region Constructors
		
		public ListCacheReserved()
		{

			_itemList = new ObservableCollection<ListImageMetaData.ImageDispItem>();


			// Both lists use the same list ID and image-store DID and differ only in the service
			// type they subscribe to.
			_cacheList = new ListImageMetaData(CplClient.E_LID.DwStillMgr,
												CPLHelper.EncodeDIDImageStore(),
												(ushort)CplClient.E_SKDSerivesType.SKDServicesType_CacheStillLibrary,
												CplClient.E_SubscribeFlags.SubscribeLevel_List);

			_reservedList = new ListImageMetaData(CplClient.E_LID.DwStillMgr,
													CPLHelper.EncodeDIDImageStore(),
													(ushort)CplClient.E_SKDSerivesType.SKDServicesType_ReservedStillLibrary,
													CplClient.E_SubscribeFlags.SubscribeLevel_List);

			// Both lists report readiness, but only the cache list's item events are forwarded.
			_cacheList.ListReady += OnCacheListReady;
			_reservedList.ListReady += OnReservedListReady;

			_cacheList.ItemChanged += OnItemChanged;
			_cacheList.ItemsRemoved += OnItemsRemoved;
			_cacheList.ImageIDsChanged += OnImageIDsChanged;
			_cacheList.ItemsCleared += OnItemsCleared;	
		}

		#endregion

		#region Nested Event Handlers

		/// <summary>
		/// Relays the cache list's notification unchanged; exceptions thrown by subscribers are
		/// logged instead of propagating back into the cache list.
		/// </summary>
		void OnImageIDsChanged(IList<ListImageMetaData.ImageDispItem> items)
		{
			try
			{
				if (_imageIDsChangedHandler != null)
				{
					_imageIDsChangedHandler(items);
				}
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}

		void OnItemsRemoved(IList<ListImageMetaData.ImageDispItem> removedItems)
		{
			try
			{
				if (_itemsRemovedHandler != null)
				{
					_itemsRemovedHandler(removedItems);
				}
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}

		void OnItemsCleared()
		{
			try
			{
				if (_itemsClearedHandler != null)
				{
					_itemsClearedHandler();
				}
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}

		void OnItemChanged(ListImageMetaData.ImageDispItem oldItem, ListImageMetaData.ImageDispItem newItem)
		{
			try
			{
				if (_itemChangedHandler != null)
				{
					_itemChangedHandler(oldItem, newItem);
				}
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}

		#endregion


		#region Public interface

		/// <summary>
		/// Linear search of the merged collection that returns the first match or null, so it finds
		/// only items already merged by the ready handlers.
		/// </summary>
		public ListImageMetaData.ImageDispItem GetImageDispItem(uint imageID)
		{
			foreach (ListImageMetaData.ImageDispItem item in _itemList)
			{
				if (item.ImageID == imageID)
				{
					return item;
                }
            }

			return null;
		}

        /// <summary>
        /// Asks the cache list first, then the reserved list, and returns null if neither holds the
        /// handle.
        /// </summary>
        public ListImageMetaData.ImageDispItem GetImageDispItemByHandle(uint itemHandle)
        {
            ListImageMetaData.ImageDispItem imageDispItem = _cacheList.GetImageDispItemByHandle(itemHandle);
            if (imageDispItem != null) return imageDispItem;
            imageDispItem = _reservedList.GetImageDispItemByHandle(itemHandle);
            if (imageDispItem != null) return imageDispItem;
            return null;
        }

        public void ModifyImageName(uint imageID, string imageName)
        {
            // This routing rule is shared by the edit and remove methods: the cache list wins when
            // both lists hold the ID, and nothing happens when neither does.
            if (_cacheList.IsImageIDExisted(imageID))
            {           
                 _cacheList.ModifyImageName(imageID, imageName);
                return;
            }

            if (_reservedList.IsImageIDExisted(imageID))
            {
                _reservedList.ModifyImageName(imageID, imageName);
                return;
            }
        }

        /// <summary>
        /// Modify attributes of an image item in the library that holds it
        /// </summary>
        /// <param name="imageItem"></param>
        public void ModfiyImageItem(ListImageMetaData.ImageDispItem imageItem)
        {
            if (_cacheList.IsImageIDExisted(imageItem.ImageID))
            {
                _cacheList.ModifyImageItem(imageItem);
                return;
            }

            if (_reservedList.IsImageIDExisted(imageItem.ImageID))
            {
                _reservedList.ModifyImageItem(imageItem);
                return;
            }
        }

        public void RemoveImageItem(uint imageID)
        {
            if (_cacheList.IsImageIDExisted(imageID))
            {
                _cacheList.RemoveImageItem(imageID);
                return;
            }

            if (_reservedList.IsImageIDExisted(imageID))
            {
                _reservedList.RemoveImageItem(imageID);
            }
        }

        public void RemoveImageItemByHandle(uint itemHandle)
        {
            if (_cacheList.IsImageExist(itemHandle))
            {
                _cacheList.RemoveImageItemByHandle(itemHandle);
                return;
            }

            if (_reservedList.IsImageExist(itemHandle))
            {
                _reservedList.RemoveImageItemByHandle(itemHandle);
            }
        }

		public bool IsImageIDExisted(uint imageID)
		{
			return _cacheList.IsImageIDExisted(imageID) || _reservedList.IsImageIDExisted(imageID);
		}

        public bool IsReservedImageExist(uint imageID)
        {
            return _reservedList.IsImageIDExisted(imageID);
        }

        public ListImageMetaData.ImageDispItem GetNextImage(uint currentImageID, int offset)
        {
            ListImageMetaData.ImageDispItem imageItem = null;

            // Searching from currentImageID + offset - 1 returns the smallest ID above that point;
            // with current 10 and offset 3 the search starts at 12 and can return 13. If nothing
            // lies that far ahead, it falls back to the item immediately after currentImageID.
            imageItem = GetNextImage((uint)(currentImageID + offset- 1));

            if (imageItem == null)
            {
                imageItem = GetNextImage(currentImageID);
            }

            return imageItem;
        }

        public ListImageMetaData.ImageDispItem GetPreviousImage(uint currentImageID, int offset)
        {
            ListImageMetaData.ImageDispItem imageItem = null;

            // The subtraction is done in long and clamped at zero before the cast. With current 10
            // and offset 3 the search returns the largest ID below 8. With current 2 and offset 5
            // it clamps to 0 and finds nothing, so the fallback returns the item just below 2.
            imageItem = GetPreviousImage((uint)Math.Max(currentImageID - offset + 1, 0L));

            if (imageItem == null)
            {
                imageItem = GetPreviousImage(currentImageID);
            }

            return imageItem;
        }

        public ListImageMetaData.ImageDispItem GetNextImage(uint currentImageID)
        {
            // Starts as the upper bound, so only IDs below 9000 qualify; each closer match then
            // lowers the bound.
            uint nextImageID = 9000;
            ListImageMetaData.ImageDispItem imageItem = null;

            foreach (ListImageMetaData.ImageDispItem item in _itemList)
            {
                // The collection's order does not matter; the scan keeps the smallest ID strictly
                // greater than currentImageID.
                if (item.ImageID < nextImageID && item.ImageID > currentImageID)
                {
                    imageItem = item;
                    nextImageID = item.ImageID;
                }
            }

            return imageItem;
        }

        public ListImageMetaData.ImageDispItem GetPreviousImage(uint currentImageID)
        {
            // Starts at zero, so an item with ID 0 is never chosen; the scan keeps the largest ID
            // strictly below currentImageID.
            uint prevImageID = 0;
            ListImageMetaData.ImageDispItem imageItem = null;

            foreach (ListImageMetaData.ImageDispItem item in _itemList)
            {
                if (item.ImageID > prevImageID && item.ImageID < currentImageID)
                {
                    imageItem = item;
                    prevImageID = item.ImageID;
                }
            }

            return imageItem;
        }
        
        #endregion

        /// <summary>
        /// Clears the merged view as well as both underlying lists.
        /// </summary>
        public void Clear()
        {
            _itemList.Clear();
            _cacheList.Clear();
            _reservedList.Clear();
        }

        public void UpdateThumbnail(uint imageID)
        {
            // Only the cache list is asked to update the thumbnail.
            _cacheList.UpdateThumbnail(imageID);
        }

        /// <summary>
        /// Changing the thumbnail's source to new path doesn't refresh the image controls' view if a new image
        /// subsequently has the old image's path.  Stick a query string or a unique directory on the old path.  Or,
        /// if you are trying to refresh all of the thumbnails in a system, use this method. 
        /// 
        /// Do not use this for live updating, it has a huge penalty in performance, do it after you load all the 
        /// thumbnails that you are expecting.
        /// </summary>
        public void RefreshStillThumbnail()
        {
            Trace.Write("Refresh Still Thumbnails Count = " + _itemList.Count);
            foreach (ListImageMetaData.ImageDispItem item in _itemList)
            {
                item.IsThumbnailUpdated = true;
                item.ThumbnailUrl = item.ThumbnailUrl;
            }
        }

        #region Private methods

        /// <summary>
        /// The cache list finished loading, so the merged collection is rebuilt before subscribers
        /// are notified.
        /// </summary>
        void OnCacheListReady(object sender, EventArgs e)
        {
            try
            {
                UpdateCacheList();

                if (ListReady != null)
                {
                    ListReady(this, EventArgs.Empty);
                }

            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// ListReady fires before ReservedListReady, so subscribers to either event already see the
        /// updated merged collection.
        /// </summary>
        void OnReservedListReady(object sender, EventArgs e)
        {
            try
            {
                UpdateReservedList();

                if (ListReady != null)
                {
                    ListReady(this, EventArgs.Empty);
                }
                if (ReservedListReady != null)
                {
                    ReservedListReady(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }


        void UpdateReservedList()
        {
            // Both casts expect ObservableCollection; any other type gives null, and the Count
            // access below then throws into the caller's logging catch.
            ObservableCollection<ListImageMetaData.ImageDispItem> cachelist = _cacheList.ItemList as ObservableCollection<ListImageMetaData.ImageDispItem>;
            ObservableCollection<ListImageMetaData.ImageDispItem> reservedlist = _reservedList.ItemList as ObservableCollection<ListImageMetaData.ImageDispItem>;

            // Items past the cache count are treated as the old reserved part. With 7 merged items
            // and 3 cache items, index 3 is removed four times, because each removal shifts the
            // next item into that index. A negative count skips the loop.
            int removeCount = _itemList.Count - cachelist.Count;

            for (int i = 0; i < removeCount; i++)
            {
                _itemList.RemoveAt(cachelist.Count);
            }

            // Appends the current reserved items after the cache part.
            foreach (ListImageMetaData.ImageDispItem item in reservedlist)
            {
                _itemList.Add(item);
            }
        }

		void UpdateCacheList()
		{
			ObservableCollection<ListImageMetaData.ImageDispItem> cachelist = _cacheList.ItemList as ObservableCollection<ListImageMetaData.ImageDispItem>;
			ObservableCollection<ListImageMetaData.ImageDispItem> reservedlist = _reservedList.ItemList as ObservableCollection<ListImageMetaData.ImageDispItem>;

			// A non-empty merged list is rebuilt as cache items followed by reserved items. An
			// empty one gets only the cache items, leaving the reserved part to
			// OnReservedListReady.
			if (_itemList.Count != 0)
			{
				_itemList.Clear();

				for (int i = 0; i < cachelist.Count; i++)
				{
					_itemList.Insert(i, cachelist[i]);
				}

				for (int i = 0; i < reservedlist.Count; i++)
				{
					_itemList.Insert(i + cachelist.Count, reservedlist[i]);
				}
			}
			else
			{
				PopulateImages(cachelist);
			}
		}

		void PopulateImages(ObservableCollection<ListImageMetaData.ImageDispItem> imageList)
		{
			foreach (ListImageMetaData.ImageDispItem item in imageList)
			{
				_itemList.Add(item);
			}
		}

		#endregion


		/// <summary>
		/// Exposes the merged collection as object, as IItemList requires.
		/// </summary>
		public object ItemList
		{
			get { return this._itemList; }
		}


		#region IItemList Members

		/// <summary>
		/// Separate try blocks let the reserved list still subscribe when the cache subscription
		/// fails; each failure is logged with the part that failed.
		/// </summary>
		public void Subscribe()
		{
            try
            {
                _cacheList.Subscribe();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException("First part of ListCacheReserved.Subscribe", ex);
            }

            try
            {
                _reservedList.Subscribe();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException("Second part of ListCacheReserved.Subscribe", ex);
            }
        }

		/// <summary>
		/// Unlike Subscribe, an exception from the cache list propagates here and the reserved list
		/// is then not unsubscribed.
		/// </summary>
		public void Unsubscribe()
		{
			_cacheList.Unsubscribe();
			_reservedList.Unsubscribe();
		}

		/// <summary>
		/// Raised after either underlying list becomes ready and the merged collection has been
		/// rebuilt.
		/// </summary>
		public event EventHandler ListReady;

        /// <summary>
        /// Raised only from the reserved list's ready handler, immediately after ListReady.
        /// </summary>
        public event EventHandler ReservedListReady;

        #endregion
    }
}
