/*
 * Keeps a client-side copy of a CPL list of 32-bit values and exposes it as display items. Raw
 * items arrive at OnReceiveUInt32 and are held in UInt32List. A begin marker empties it, new items
 * append, and modify or delete events patch it and rebuild the display list at once. After the end
 * marker, the ListReady handler rebuilds the display list from the full raw list, and ModifyItem
 * sends a changed value back through the same subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;


using CplClient;
using LogNut;
using Devices.CplList;

/**************************************
 * Description : use to emulate the array of uint32 presents on the router hardware side
 *               
 * ************************************/

namespace Devices
{
    public class ListUInt32 : ObservableListBase<ListUInt32.UInt32DispItem>
    {        
        /// <summary>
        /// This class is used for binding in stack panel
        /// </summary>
        public class UInt32DispItem
        {
            #region Properties
            UInt32 uint32Value;
            public UInt32 Value
            {
                get { return uint32Value; }
                set { uint32Value = value; }
            }

            Int32 entryID;
            public Int32 EntryID
            {
                get { return entryID; }
                set { entryID = value; }
            }
            #endregion Properties            
        }

        /// <summary>
        /// Created on first access through UInt32List, so callers never see null; every display
        /// rebuild reads from it.
        /// </summary>
        List<UInt32Item> uint32List;   // hold the complete uint32 list
        public List<UInt32Item> UInt32List
        {
            get 
            {
                if (uint32List == null)
                   uint32List = new List<UInt32Item>();
                return uint32List; 
            }
        }

        #region Constructors
        public ListUInt32(E_LID lid,
                          E_DID did,
                          ushort listNumber,
                          E_SubscribeFlags flag)
            : base(lid, did, listNumber, flag)
        {            
            listSub.ReceiveUInt32ItemEvent += new CPLListSubscription.ReceiveUInt32ItemHandler(OnReceiveUInt32);
            ListReady += new EventHandler(OnUInt32ListReady);
        }
        #endregion Constructors


        #region handler

        /// <summary>
        /// the uint32 list is ready to be consumed.
        /// we convert the items into display items.
        /// </summary>        
        void OnUInt32ListReady(object sender, EventArgs e)
        {
            try
            {
                ProcessUInt32Item();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// New items are only buffered until the end marker, while modify and delete rebuild the
        /// display list immediately.
        /// </summary>
        void OnReceiveUInt32(object sender, UInt32ItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        {
                            UInt32List.Clear();
                            break;
                        }
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        {
                             OnListReady();
                            break;
                        }
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        {
                            UInt32List.Add(e.Item);
                            break;
                        }
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        {
                            // Every entry with a matching handle is replaced at its own position,
                            // so order is kept; an unknown handle changes nothing but still
                            // triggers a rebuild.
                            for (int i = 0; i < UInt32List.Count; i++)
                            {
                                if (UInt32List[i].ItemHandle == e.Item.ItemHandle)
                                {
                                    UInt32List.RemoveAt(i);
                                    UInt32List.Insert(i, e.Item);
                                }
                            }
                            ProcessUInt32Item();
                            break;
                        }
                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        {
                            // Only the first entry with a matching handle is removed.
                            for (int i = 0; i < UInt32List.Count; i++)
                            {
                                if (UInt32List[i].ItemHandle == e.Item.ItemHandle)
                                {
                                    UInt32List.RemoveAt(i);
                                    break;
                                }
                            }
                            ProcessUInt32Item();
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion handler

        #region CONVERT CPL INTERNAL ITEM TO DISPLAY ITEM private method
       
        /// <summary>
        /// Recreates all display items from UInt32List in order; EntryID is the item handle cast to
        /// int, which is the key ModifyItem expects.
        /// </summary>
        private void ProcessUInt32Item()
        {
            UInt32DispItem listItem;
            itemList.Clear();
                 
            foreach (UInt32Item item in UInt32List)
            {
                listItem = new UInt32DispItem();
                listItem.Value = item.Value;
                listItem.EntryID = (int)item.ItemHandle;
                itemList.Add(listItem);
            }         
            return;
        }
        #endregion CONVERT CPL INTERNAL ITEM TO DISPLAY ITEM private method

        #region modify the status of an item
        /// <summary>
        /// Changes the local raw item before sending it, so UInt32List holds the new value while
        /// the display item keeps the old one until the next rebuild. The int is cast unchecked, so
        /// -1 is sent as 4294967295, and an unknown entry ID sends nothing.
        /// </summary>
        public void ModifyItem(int entryID, int value)
        {
            UInt32Item item = GetItem(entryID);
            if (item != null)
            {
                item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                item.Value = (UInt32)value;
                listSub.SetUInt32Item(DID, LID, ListNumber, item);
            }
        }
        #endregion modify the status of an item

        private UInt32Item GetItem(int entryID)
        {
            foreach (UInt32Item item in UInt32List)
            {
                // entryID is cut to 16 bits before comparing, so 65537 matches handle 1; the first
                // match wins.
                if (item.ItemHandle == (UInt16)entryID)
                    return item;
            }
            return null;
        }


    }

 

}
