/*
 * Builds key chain display elements from key chain items streamed by the list subscription. Each
 * status notice edits keyChainItemList: BEGINLIST empties or creates it, NEW appends, MODIFY and
 * DELETE match on ItemHandle, and ENDLIST calls OnListReady. The ListReady handler hooked in the
 * constructor rebuilds itemList with one KeyChainDispElement per stored item, copying its chain id
 * and keyer states. Exceptions in these handlers are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using CplClient;
using Devices.CplList;
using System.ComponentModel;
using LogNut;

namespace Devices
{
    public class ListKeyChain : ObservableListBase<ListKeyChain.KeyChainDispElement>
    {
        /// <summary>
        /// Display form of one key chain; raises PropertyChanged so bound views refresh when its
        /// chain id or keyer states change.
        /// </summary>
        public class KeyChainDispElement : INotifyPropertyChanged
        {
            ushort chainID;
            public uint Handle { get; set; }
            /// <summary>
            /// Fixed at five entries; the setter copies into this array instead of replacing it.
            /// </summary>
            ushort[] meKeyerState = new ushort[5];
            public ushort[] MEKeyerState
            {
                get { return meKeyerState; }
                set
                {
                    // Copies exactly five values, so a source shorter than five throws
                    // ArgumentException; the notice is raised on every set, even when the values
                    // are unchanged.
                    Array.Copy(value, meKeyerState, 5);
                    OnPropertyChanged("MEKeyerState");
                }
            }

            public ushort ChainID
            {
                get { return chainID; }
                set
                {
                    // Unlike MEKeyerState, this notifies only when the value actually differs.
                    if (chainID != value)
                    {
                        chainID = value;
                        OnPropertyChanged("ChainID");
                    }
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged(string prop)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
                }
            }
        }

        List<KeyChainItem> keyChainItemList;

        public ListKeyChain(E_LID lid, E_DID did, E_SubscribeFlags flag) : base(lid, did, flag)
        {
            try
            {
                // With no subscription, no handlers are attached and the display list stays empty.
                if (listSub != null)
                {
                    listSub.ReceivedKeyChainEvent += new CPLListSubscription.ReceivedKeyChainEventHandler(listSub_ReceivedKeyChainEvent);
                    ListReady += new EventHandler(ListKeyChain_ListReadyEvent);
                }
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
        }

        void listSub_ReceivedKeyChainEvent(object sender, KeyChainEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // BEGINLIST must arrive first, since it is where keyChainItemList is
                        // created; the other cases use the list as it is.
                        if (this.keyChainItemList != null)
                        {
                            this.keyChainItemList.Clear();
                        }
                        else
                        {
                            this.keyChainItemList = new List<KeyChainItem>();
                        }
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        this.OnListReady();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        this.keyChainItemList.Add(e.Item);
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // Replaces every item whose handle matches, keeping its position in the
                        // list.
                        for (int i = 0; i < keyChainItemList.Count; i++)
                        {
                            if (keyChainItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                keyChainItemList.RemoveAt(i);
                                keyChainItemList.Insert(i, e.Item);
                            }
                        }
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        for (int i = 0; i < keyChainItemList.Count; i++)
                        {
                            if (keyChainItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                keyChainItemList.RemoveAt(i);
                            }
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void ListKeyChain_ListReadyEvent(object sender, EventArgs e)
        {
            try
            {
                ProcessKeyChainItem();
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        void ProcessKeyChainItem()
        {
            try
            {
                // Rebuilt from scratch on each list ready, so the display holds exactly the
                // current items.
                this.itemList.Clear();

                foreach (KeyChainItem mkci in this.keyChainItemList)
                {
                    KeyChainDispElement k = new KeyChainDispElement();
                    k.ChainID = mkci.ChainID;
                    // The setter copies values, so the display element does not share the item's
                    // array; for example, a later change to mkci.MEKeyerState[0] is not seen
                    // through k.
                    k.MEKeyerState = mkci.MEKeyerState;
                    this.itemList.Add(k);
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        } 
    }
}
