/*
 * Keeps a general list of ListItem entries in step with list events from the subscription, and
 * reports each change through its own events. The begin-list event empties itemList and raises
 * ItemsCleared, new items are appended, modified items replace entries with the same ItemHandle in
 * place, and deleted items are removed. End-list calls OnListReady. GetItem searches the current
 * entries by Value.
 */
using CplClient;
using System;
using Devices.CplList;
using LogNut;

namespace Devices
{
    public class ListGeneralItem : ObservableListBase<ListItem>
    {
        public delegate void ItemAddedHandler(ListItem item);
        public delegate void ItemChangedHandler(ListItem item);
        public delegate void ItemRemovedHandler(ListItem item);
        public delegate void ItemsClearedHandler();

        public event ItemAddedHandler ItemAdded;
        public event ItemChangedHandler ItemChanged;
        public event ItemRemovedHandler ItemRemoved;
        public event ItemsClearedHandler ItemsCleared;

        /// <summary>
        /// Both constructors subscribe to item events as soon as the base class is built. This one
        /// leaves the list number to the base class.
        /// </summary>
        public ListGeneralItem(E_LID lid, E_DID did, E_SubscribeFlags flag)
            : base(lid, did, flag)
		{
            listSub.ReceiveListItemEvent += OnReceiveRouterListItem;
		}

        public ListGeneralItem(E_LID lid, E_DID did, ushort listnumber, E_SubscribeFlags flag)
            : base(lid, did, listnumber, flag)
        {
            listSub.ReceiveListItemEvent += OnReceiveRouterListItem;
        }

        /// <summary>
        /// Each change to itemList is followed by its matching event, so handlers see the list
        /// already updated. Exceptions are logged and swallowed.
        /// </summary>
        private void OnReceiveRouterListItem(object sender, ListItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {

                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // The null check keeps begin-list from throwing if itemList was never
                        // created. ItemsCleared fires either way.
                        if (itemList != null)
                        {
                            itemList.Clear();
                        }

                        if (ItemsCleared != null)
                        {
                            ItemsCleared();
                        }

                        break;

                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        OnListReady();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        itemList.Add(e.Item);

                        if (ItemAdded != null)
                        {
                            ItemAdded(e.Item);
                        }
        
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // Every entry with the incoming handle is replaced at its own index,
                        // keeping the order. ItemChanged fires once for each replacement.
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (itemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                itemList.RemoveAt(i);
                                itemList.Insert(i, e.Item);

                                if (ItemChanged != null)
                                {
                                    ItemChanged(e.Item);
                                }
                            }
                        }
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        // Removes a matching entry and raises ItemRemoved with the incoming item,
                        // not the stored one.
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (itemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                itemList.RemoveAt(i);

                                if (ItemRemoved != null)
                                {
                                    ItemRemoved(e.Item);
                                }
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

        /// <summary>
        /// Returns the first entry whose Value equals the argument by ordinal string comparison, or
        /// null if none does.
        /// </summary>
        public ListItem GetItem(string value)
        {
            foreach( ListItem i in itemList)
            {
                if(i.Value==value)
                {
                    return i;
                }
            }

            return null;
        }
    }
}
