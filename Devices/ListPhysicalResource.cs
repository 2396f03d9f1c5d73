/*
 * Keeps a client-side list of physical resources in step with a CPL list subscription and exposes
 * it as plain records. Status events from the subscription arrive at PhyRsrcList_ReceiveEvent. A
 * begin-list event resets a staging list of library items, and new, modify and delete events then
 * edit that staging list by item handle. An end-list event calls ProcessItem, which rebuilds the
 * inherited itemList by copying each staged item into a PhyRsrcItem and then raises OnListReady.
 * Changes made between two end-list events stay in the staging list and reach itemList only at the
 * next end-list event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

using CplClient;
using Devices.CPLClientDotNet;
using CPLListSubscription = CplClient.CPLListSubscription;
using PhysicalResourceItem = CplClient.PhysicalResourceItem;
using PhysicalResourceItemEventArgs = CplClient.PhysicalResourceItemEventArgs;
using LogNut;
using Devices.CplList;



namespace Devices
{
    public class ListPhysicalResource : ObservableListBase<ListPhysicalResource.PhyRsrcItem>
    {
        /// <summary>
        /// Mutable copy of one library item's fields. ProcessItem fills every property. Nothing
        /// here raises change notifications, so later edits to an instance are not announced to
        /// bindings.
        /// </summary>
        public class PhyRsrcItem
        {
            #region Record
            private long itemHandle;
            public long ItemHandle
            {
                get { return itemHandle; }
                set { itemHandle = value; }
            }

            private long newDataHandle;
            public long NewDataHandle
            {
                get { return newDataHandle; }
                set { newDataHandle = value; }
            }

            private int itemStatus;
            public int ItemStatus
            {
                get { return itemStatus; }
                set { itemStatus = value; }
            }

            private int itemSize;
            public int ItemSize
            {
                get { return itemSize; }
                set { itemSize = value; }
            }

            private int resourceID;
            public int ResourceID
            {
                get { return resourceID; }
                set { resourceID = value; }
            }

            private int resourceState;
            public int ResourceState
            {
                get { return resourceState; }
                set { resourceState = value; }
            }

            private long deviceID;
            public long DeviceID
            {
                get { return deviceID; }
                set { deviceID = value; }
            }

            private string resourceName;
            public string ResourceName
            {
                get { return resourceName; }
                set { resourceName = value; }
            }
            #endregion
        }

        /// <summary>
        /// Staging list of library items. It is created at the first begin-list event and only
        /// cleared after that. Until then it is null, so an item event that arrives first throws
        /// NullReferenceException, which the handler catches and logs.
        /// </summary>
        List<PhysicalResourceItem> phyRsrcItemList;

        public ListPhysicalResource(E_LID lid, E_DID did, ushort listNumber, E_SubscribeFlags flag)
            : base(lid, did, listNumber, flag)
        {
            // If the base class left listSub null, no handler is attached and this handler is
            // never called.
            if (listSub != null)
                listSub.ReceivePhysicalResourceEvent += new CPLListSubscription.ReceivePhysicalResourceEventHandler(PhyRsrcList_ReceiveEvent);
        }

        private void PhyRsrcList_ReceiveEvent(object sender, PhysicalResourceItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        if (phyRsrcItemList != null)
                            phyRsrcItemList.Clear();
                        else
                            phyRsrcItemList = new List<PhysicalResourceItem>();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        ProcessItem();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        phyRsrcItemList.Add(e.Item);
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // Every entry whose handle matches is replaced at the same index, so the
                        // staging list keeps its order. An unknown handle changes nothing.
                        for (int i = 0; i < phyRsrcItemList.Count; i++)
                        {
                            if (phyRsrcItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                phyRsrcItemList.RemoveAt(i);
                                phyRsrcItemList.Insert(i, e.Item);
                            }
                        }
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        for (int i = 0; i < phyRsrcItemList.Count; i++)
                        {
                            if (phyRsrcItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                phyRsrcItemList.RemoveAt(i);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        void ProcessItem()
        {
            try
            {
                // itemList is rebuilt in full at each end-list event. Records from the previous
                // list are dropped, and new PhyRsrcItem objects are created for every entry,
                // including unchanged ones.
                itemList.Clear();

                foreach (PhysicalResourceItem pri in phyRsrcItemList)
                {
                    PhyRsrcItem pr = new PhyRsrcItem();

                    pr.ItemHandle = pri.ItemHandle;
                    pr.NewDataHandle = pri.NewDataHandle;
                    pr.ItemSize = pri.ItemSize;
                    pr.ItemStatus = pri.ItemStatus;
                    pr.ResourceID = pri.ResourceID;
                    pr.ResourceState = pri.ResourceState;
                    pr.DeviceID = pri.DeviceID;
                    pr.ResourceName = pri.ResourceName;

                    itemList.Add(pr);
                }

                // This is raised only after the whole rebuild succeeds. An exception while copying
                // is logged, leaves itemList partly filled and raises no ready notification.
                OnListReady();
            }
            catch (Exception ex) { 
                LogManager.LogException(ex); 
            }
        }
    }
}
