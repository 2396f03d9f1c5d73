/*
 * Mirrors a subscribed list of suite desired-device entries and turns it into display rows. List
 * events arrive in OnReceiveSuiteDesiredDev: BEGINLIST starts a fresh raw list, NEW appends, and
 * MODIFY and DELETE patch the raw list by item handle and rebuild the rows at once. ENDLIST calls
 * OnListReady, and the ListReady handler added in the constructor rebuilds the rows. AddItem,
 * RemoveItem and ModifyItem only send items with the wanted status through listSub; the local
 * lists change only when list events are received. Each row carries the item handle as EntryID,
 * which is the key the edit methods take.
 */
using System;
using System.Collections.Generic;
using CplClient;

namespace Devices
{
    public class ListSuiteDesiredDev
        : CplList.ObservableListBase<ListSuiteDesiredDev.SuiteDesiredDevDispItem>
    {
        /// <summary>
        /// Raw items in arrival order. This stays null until the first BEGINLIST event, and each
        /// BEGINLIST replaces it with a new empty list.
        /// </summary>
        private List<SuiteDesiredDevItem> suiteDesiredDevList;

        /// <summary>
        /// listSub and ListReady belong to the base class, whose constructor runs before these two
        /// subscriptions are made.
        /// </summary>
        public ListSuiteDesiredDev(E_LID lid, E_DID did, ushort listNumber, E_SubscribeFlags flag)
            : base(lid, did, listNumber, flag)
        {
            // Subscribe to this list for suiteDesiredDevItem events
            listSub.ReceiveSuiteDesiredDevItemEvent +=
                OnReceiveSuiteDesiredDev;

            // Subscribe to get the ItemListReady event
            ListReady += OnSuiteDesiredDevListReady;
        }

        /// <summary>
        /// Rebuilds every display row once the whole list has arrived; any exception is logged and
        /// not passed back to the event source.
        /// </summary>
        void OnSuiteDesiredDevListReady(object sender, EventArgs e)
        {
            try
            {
                ProcessSuiteDesiredDevItem();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        void OnReceiveSuiteDesiredDev(object sender, SuiteDesiredDevItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // Each BEGINLIST throws away what was held, so a list that is sent again
                        // never doubles up its entries.
                        if (suiteDesiredDevList != null)
                            suiteDesiredDevList.Clear();
                        suiteDesiredDevList = new List<SuiteDesiredDevItem>();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        OnListReady();
                        break;
                    // NEW only appends; rows are not rebuilt until ENDLIST, so a list arriving
                    // item by item is converted once.
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        suiteDesiredDevList.Add(e.Item);
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // Puts the received item at the same index so row order stays stable; the
                        // loop does not stop at a match, so every entry with that handle is
                        // replaced.
                        for (int i = 0; i < suiteDesiredDevList.Count; i++)
                        {
                            if (suiteDesiredDevList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                suiteDesiredDevList.RemoveAt(i);
                                suiteDesiredDevList.Insert(i, e.Item);
                            }
                        }
                        // Unlike NEW, a single change made after the list is complete is shown at
                        // once.
                        ProcessSuiteDesiredDevItem();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        // Removes only the first entry with a matching handle; if none matches,
                        // the raw list is unchanged but the rows are still rebuilt.
                        for (int i = 0; i < suiteDesiredDevList.Count; i++)
                        {
                            if (suiteDesiredDevList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                suiteDesiredDevList.RemoveAt(i);
                                break;
                            }
                        }
                        ProcessSuiteDesiredDevItem();
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        private void ProcessSuiteDesiredDevItem()
        {
            // itemList is the base class's row collection; it is emptied and rebuilt from scratch
            // on every call, so the rows match the raw list in count and order.
            itemList.Clear();
            SuiteDesiredDevDispItem item;
            foreach (SuiteDesiredDevItem temp in suiteDesiredDevList)
            {
                item = new SuiteDesiredDevDispItem();
                // For the system-configuration suite DID, or one other fixed DID value, the pair
                // goes into Value1 and Value2 instead of LogicalDID and IsDesired; the unused pair
                // stays 0.
                if (DID == CPLHelper.EncodeDIDSystemConfigSuite(CPLClientDotNet.SuiteIDType.NA) 
                    || ((int)DID == 452984832))
                {
                    item.Value1 = temp.LogicalDID;
                    item.Value2 = temp.IsDesired;
                }
                else
                {
                    item.LogicalDID = temp.LogicalDID;
                    item.IsDesired = temp.IsDesired;
                }
                // EntryID is the item handle cast to int, e.g. handle 7 gives EntryID 7, which
                // GetItem later matches for RemoveItem and ModifyItem.
                item.EntryID = (int)temp.ItemHandle;
                itemList.Add(item);
            }
        }

        /// <summary>
        /// Builds a NEW request with handle, size and data handle all 0 and sends it; nothing is
        /// added to suiteDesiredDevList here.
        /// </summary>
        public void AddItem(uint extLogDID, uint extIsDesired)
        {
            SuiteDesiredDevItem item = new SuiteDesiredDevItem();
            item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_NEW;
            item.ItemHandle = 0;
            item.ItemSize = 0;
            item.NewDataHandle = 0;
            item.LogicalDID = extLogDID;
            item.IsDesired = extIsDesired;
            listSub.SetSuiteDesiredDevItem(DID, LID, ListNumber, item);
        }

        /// <summary>
        /// remove existing item
        /// </summary>
        /// <param name="entryID"></param>
        public void RemoveItem(int entryID)
        {
            SuiteDesiredDevItem item = GetItem(entryID);
            if (item == null)
                return;
            // The DELETE status is written onto the cached object itself before it is sent; an
            // unknown entryID has already returned without sending.
            item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;
            listSub.SetSuiteDesiredDevItem(DID, LID, ListNumber, item);
        }

        /// <summary>
        /// modify existing item
        /// </summary>
        /// <param name="extLogDID"></param>
        /// <param name="extIsDesired"></param>
        /// <param name="entryID"></param>
        public void ModifyItem(int entryID, uint extLogDID, uint extIsDesired)
        {
            // Builds a separate item so the cached entry keeps its old values; handle, size and
            // data handle are copied from it so the request names the existing entry.
            SuiteDesiredDevItem item = new SuiteDesiredDevItem();
            SuiteDesiredDevItem temp = GetItem(entryID);
            // An entryID that matches no cached item sends nothing.
            if (temp != null)
            {
                item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                item.ItemHandle = temp.ItemHandle;
                item.ItemSize = temp.ItemSize;
                item.NewDataHandle = temp.NewDataHandle;
                item.LogicalDID = extLogDID;
                item.IsDesired = extIsDesired;
                listSub.SetSuiteDesiredDevItem(DID, LID, ListNumber, item);
            }
        }

        /// <summary>
        /// Linear search comparing each handle cast to int; returns the first match or null.
        /// </summary>
        private SuiteDesiredDevItem GetItem(int entryID)
        {
            foreach (SuiteDesiredDevItem temp in suiteDesiredDevList)
            {
                if ((int)temp.ItemHandle == entryID)
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Display row; which pair of values gets filled depends on the list's DID, as chosen in
        /// ProcessSuiteDesiredDevItem.
        /// </summary>
        public class SuiteDesiredDevDispItem
        {
            private uint logicalDID;
            private uint isDesired;
            private uint value1;
            private uint value2;
            private int entryID;	

            public uint LogicalDID
            {
                get { return logicalDID; }
                set { logicalDID = value; }
            }

            public uint IsDesired
            {
                get { return isDesired; }
                set { isDesired = value; }
            }

            public uint Value1
            {
                get { return value1; }
                set { value1 = value; }
            }

            public uint Value2
            {
                get { return value2; }
                set { value2 = value; }
            }

            public int EntryID
            {
                get { return entryID; }
                set { entryID = value; }
            }
        }
    }
}
