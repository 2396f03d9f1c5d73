/*
 * Mirrors a CPL resource-allocation list into RsrcAllocateItem records for display. The
 * subscription's resource-allocate events go to RsrcAllocateList_ReceiveEvent. That handler resets
 * a staging list at begin-list, adds, replaces or removes library items by item handle in between,
 * and calls ProcessItem at end-list. ProcessItem clears the inherited itemList, converts each
 * staged item into a new RsrcAllocateItem, turns byte flags into booleans, and then raises
 * OnListReady. Only Allocation and IsAssigned raise PropertyChanged, so bindings see later changes
 * to those two properties only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;


using Devices.CPLClientDotNet;
using LogNut;
using Devices.CplList;
using CplClient;
using CPLListSubscription = CplClient.CPLListSubscription;
using ResourceAllocateItem = CplClient.ResourceAllocateItem;
using ResourceAllocateItemEventArgs = CplClient.ResourceAllocateItemEventArgs;



namespace Devices
{
    public class ListResourceAllocation : ObservableListBase<ListResourceAllocation.RsrcAllocateItem>
    {
        public class RsrcAllocateItem : INotifyPropertyChanged
        {
            #region Record
            private long itemHandle;

            public long ItemHandle
            {
                get { return itemHandle; }
                set { itemHandle = value; }
            }

            private long nextItemHandle;

            public long NewDataHandle
            {
                get { return nextItemHandle; }
                set { nextItemHandle = value; }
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

            private int meID;

            public int MEID
            {
                // Only the getter applies the 3 and 4 swap, so a value read back is the swapped
                // value. The stored field holds the value that was set: setting 3 stores
                // 3, and reading returns 4.
                get 
                {
                    // Swap ME 2 and ME 3.  This fixes an error with the grouping
                    // engineer that displays them in a different order.
                    if (meID == 3) 
                        return 4;
                    // Any other value, such as 1, 2 or 5, is returned exactly as stored.
                    if (meID == 4) 
                        return 3;

                    return meID; 
                }
                set 
                {
                    if (value == 3) 
                    {
                        meID = value; 
                        return;
                    }
                    if (value == 4) 
                    {
                        meID = value; 
                        return;
                    }

                    meID = value;
                }
            }

            private int part;

            public int Part
            {
                get { return part; }
                set { part = value; }
            }

            private int allocation;

            public int Allocation
            {
                get { return allocation; }
                set 
                {
                    allocation = value;
                    OnPropertyChanged("Allocation");
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string name)
            {
                // The delegate is copied to a local first, so a handler removed on another thread
                // between the null check and the call cannot cause a NullReferenceException.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }



            private bool isAssigned;

            public bool IsAssigned
            {
                get { return isAssigned; }
                set 
                { 
                    isAssigned = value;
                    OnPropertyChanged("IsAssigned");
                }
            }

            private bool isME50;

            public bool IsME50
            {
                get { return isME50; }
                set { isME50 = value; }
            }

            /// <summary>
            /// Holds six keyer flags, one per slot. The constructor creates the array once per
            /// record, and ProcessItem fills it by position from the library item's bytes.
            /// </summary>
            private bool[] isKeyersAssigned;

            public bool[] IsKeyersAssigned
            {
                get { return isKeyersAssigned; }
                set { isKeyersAssigned = value; }
            }
            #endregion

            public RsrcAllocateItem()
            {
                isKeyersAssigned = new bool[6];
            }
        }

        /// <summary>
        /// Staging list of library items. It is null until the first begin-list event, so any item
        /// event before that throws NullReferenceException inside the handler, where it is caught
        /// and logged.
        /// </summary>
        List<ResourceAllocateItem> rsrcAllocationItemList;

        /// <summary>
        /// No list number is passed here, so the three-argument base constructor is used.
        /// </summary>
        public ListResourceAllocation(E_LID lid, E_DID did, E_SubscribeFlags flag)
            : base(lid, did, flag)
        {
            if (listSub != null)
                listSub.ReceiveResourceAllocateEvent += new CPLListSubscription.ReceiveResourceAllocateEventHandler(RsrcAllocateList_ReceiveEvent);
        }

        private void RsrcAllocateList_ReceiveEvent(object sender, ResourceAllocateItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        if (rsrcAllocationItemList != null)
                            rsrcAllocationItemList.Clear();
                        else
                            rsrcAllocationItemList = new List<ResourceAllocateItem>();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        ProcessItem();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        rsrcAllocationItemList.Add(e.Item);
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // Replacement keeps the entry's index. Every entry with a matching handle
                        // is replaced, and an unknown handle leaves the list unchanged.
                        for (int i = 0; i < rsrcAllocationItemList.Count; i++)
                        {
                            if (rsrcAllocationItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                rsrcAllocationItemList.RemoveAt(i);
                                rsrcAllocationItemList.Insert(i, e.Item);
                            }
                        }
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        for (int i = 0; i < rsrcAllocationItemList.Count; i++)
                        {
                            if (rsrcAllocationItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                rsrcAllocationItemList.RemoveAt(i);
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
                // The displayed list is rebuilt from scratch, so at each end-list event the
                // earlier RsrcAllocateItem objects leave itemList and new ones take their place.
                itemList.Clear();

                foreach (ResourceAllocateItem rai in rsrcAllocationItemList)
                {
                    RsrcAllocateItem ra = new RsrcAllocateItem();

                    ra.ItemHandle = rai.ItemHandle;
                    ra.NewDataHandle = rai.NewDataHandle;
                    ra.ItemSize = rai.ItemSize;
                    ra.ItemStatus = rai.ItemStatus;
                    // Swapping ME 2 and 3 here.
                    ra.MEID = rai.MeId;
                    ra.Part = rai.Part;
                    ra.Allocation = rai.Allocation;
                    ra.IsAssigned = Convert.ToBoolean(rai.Assigned);
                    ra.IsME50 = Convert.ToBoolean(rai.IsME50);

                    // i walks the six-slot IsKeyersAssigned array in step with the library bytes.
                    // A byte array longer than six throws IndexOutOfRangeException, which the
                    // catch below logs, leaving itemList partly built and OnListReady not raised.
                    // A shorter array leaves the remaining slots false.
                    int i = 0;
                    foreach (byte Val in rai.KeyerIsAssigned)
                    {
                        // Convert.ToBoolean on a byte gives false for 0 and true for any other
                        // value, so bytes 0, 1 and 2 become false, true and true.
                        ra.IsKeyersAssigned[i] = Convert.ToBoolean(Val);
                        i++;
                    }

                    itemList.Add(ra);
                }

                // This is reached only when every item has converted, so listeners of the ready
                // notification see the complete list.
                OnListReady();
            }
            catch (Exception ex) { LogManager.LogException(ex); }
        }
    }
}
