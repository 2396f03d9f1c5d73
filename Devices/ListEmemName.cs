/*
 * Keeps a device's EMEM name list, shows it as EmemNameItem rows, and sends name and comment
 * changes back to the device. List subscription events build a raw item list between BEGINLIST and
 * ENDLIST; ENDLIST raises ListReady, which copies the raw list into itemList. A change of the
 * WhatSuiteAmI property unsubscribes and subscribes again on the dispatcher thread. SetName and
 * SetComment edit a copy of a stored item found by register id and send it with MODIFY status,
 * leaving the local list to change through a later MODIFY event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Devices
{
    public class ListEmemName : CplList.DispatcherListBase<ListEmemName.EmemNameItem>
    {
        /// <summary>
        /// Raw items as received; null until the first BEGINLIST, which replaces it with a new
        /// list.
        /// </summary>
        private List<CplClient.EMEMNamesItem> ememNameItemList;

        /// <summary>
        /// Display form of one EMEM register: register id, valid flag, name and comment, with no
        /// change notification.
        /// </summary>
        public class EmemNameItem
        {
            #region Variables
            const int MaxFileName = 80;
            private uint registerID;
            private byte isValid;
            private string eMEMName;
            private string eMEMComment;

            #endregion

            #region VariableProperty
            public uint RegisterID
            {
                get { return registerID; }
                set { registerID = value; }
            }
            public byte IsValid
            {
                get { return isValid; }
                set { isValid = value; }
            }
            public string EMEMName
            {
                get { return eMEMName; }
                set { eMEMName = value; }
            }
            public string EMEMComment
            {
                get { return eMEMComment; }
                set { eMEMComment = value; }
            }
            #endregion
        }

        public ListEmemName(CplClient.E_LID lid, CplClient.E_DID did, CplClient.E_SubscribeFlags flag)
            : base(lid, did, flag)
        {
            try
            {
                // With no subscription object none of the handlers are hooked, so the list neither
                // fills nor resubscribes.
                if (this.listSub != null)
                {
                    this.listSub.ReceivedEMEMNamesEvent += new CplClient.CPLListSubscription.ReceivedEMEMNamesEventHandler(EMEMName_ReceiveEvent);
                    ListReady += new EventHandler(OnEMEMNameItemListReady);
                    // Any change reported by the suite property triggers a full resubscribe,
                    // whatever property name the event carries.
                    Devices.CplParameters.DeviceProperty suite = Frame.Instance.Surface_Global.WhatSuiteAmI as Devices.CplParameters.DeviceProperty;
                    suite.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnWhatSuiteAmIChanged);
                }
            }
            catch (System.Exception e)
            {
                LogNut.LogManager.LogException(e);
            }

        }

        private void OnWhatSuiteAmIChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.ResubscribeList();
        }

        private void ResubscribeList()
        {
            try
            {

                // Called off the dispatcher thread, the method queues itself there at Send
                // priority, the highest, and returns; on that thread, or with no dispatcher, it
                // resubscribes directly.
                if((this.Dispatcher != null) && (!this.Dispatcher.CheckAccess()))
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(ResubscribeList));
                }
                else
                {
                    // Unsubscribe comes first so the old subscription is dropped before the new
                    // one is made.
                    this.Unsubscribe();
                    this.Subscribe();
                }
            }
            catch (Exception e)
            {
                LogNut.LogManager.LogException(e);
            }
        }

        #region EventHandlers
        private void OnEMEMNameItemListReady(object sender, EventArgs e)
        {
            try
            {
                ProcessEMEMNameItem();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        private void EMEMName_ReceiveEvent(object sender, CplClient.EMEMNamesEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        if (this.ememNameItemList != null)
                        {
                            this.ememNameItemList.Clear();
                        }
                        // A fresh list replaces the old one, so items from the previous pass do
                        // not carry over.
                        ememNameItemList = new List<CplClient.EMEMNamesItem>();
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        this.OnListReady();
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_NEW:

                        this.ememNameItemList.Add(e.Item);
                        break;

                    // Items are matched by ItemHandle and replaced at the same index, then the
                    // display list is rebuilt.
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY:

                        for (int i = 0; i < this.ememNameItemList.Count; i++)
                        {
                            if (this.ememNameItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                this.ememNameItemList.RemoveAt(i);
                                this.ememNameItemList.Insert(i, e.Item);
                            }
                        }

                        ProcessEMEMNameItem();

                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_DELETE:
                        for (int i = 0; i < this.ememNameItemList.Count; i++)
                        {
                            if (this.ememNameItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                this.ememNameItemList.RemoveAt(i);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
        #endregion

        #region Methods

        private void ProcessEMEMNameItem()
        {
            // itemList is cleared and refilled from the raw list, one EmemNameItem per raw item in
            // the same order.
            this.itemList.Clear();
            EmemNameItem ememNameItem;

            foreach (CplClient.EMEMNamesItem item in this.ememNameItemList)
            {
                ememNameItem = new EmemNameItem();
                ememNameItem.RegisterID = item.RegisterID;
                ememNameItem.IsValid = item.isValid;
                ememNameItem.EMEMName = item.eMEMName;
                ememNameItem.EMEMComment = item.eMEMComment;

                this.itemList.Add(ememNameItem);
            }
        }
        #endregion

        #region Methods
        public void SetName(uint reg, string name)
        {
            // Nothing is sent when no stored item has this register id.
            CplClient.EMEMNamesItem item = GetEMEMNamesItem(reg);
            if (item != null)
            {
                // Only the copy is marked and changed; the stored item and itemList keep the old
                // name, and a MODIFY event for that handle is what replaces them.
                item.ItemStatus = (ushort)CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY;
                item.eMEMName = name;
                // The list's own DID, LID and list number select where the item is written.
                this.listSub.SetEMEMNamesItem(DID, LID, this.ListNumber, item);
            }
        }


        public void SetComment(uint reg, string comment)
        {
            CplClient.EMEMNamesItem item = GetEMEMNamesItem(reg);
            if (item != null)
            {
                // Same path as SetName, changing only the comment.
                item.ItemStatus = (ushort)CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY;
                item.eMEMComment = comment;
                this.listSub.SetEMEMNamesItem(DID, LID, this.ListNumber, item);
            }
        }

        private CplClient.EMEMNamesItem GetEMEMNamesItem(uint reg)
        {
            // The first item with a matching RegisterID is used.
            foreach (CplClient.EMEMNamesItem item in this.ememNameItemList)
            {
                if (item.RegisterID == reg)
                {
                    // All fields are copied so callers can change the result without touching the
                    // cached item.
                    CplClient.EMEMNamesItem tempItem = new CplClient.EMEMNamesItem()
                    {
                        eMEMComment = item.eMEMComment,
                        eMEMName = item.eMEMName,
                        isValid = item.isValid,
                        ItemHandle = item.ItemHandle,
                        ItemSize = item.ItemSize,
                        ItemStatus = item.ItemStatus,
                        NextItemHandle = item.NextItemHandle,
                        RegisterID = item.RegisterID
                    };
                    return tempItem;

                }

            }
            // null means no item has this register id, including when the list is empty.
            return null;
        }
        #endregion
    }
}
