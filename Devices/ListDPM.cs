/*
 * Keeps a device's DPM list in step with list subscription events and rebuilds a display list of
 * DPMDispItem from it. BEGINLIST clears the raw DPMList, NEW items append to it, and ENDLIST
 * raises ListReady, whose handler builds itemList. After that, each MODIFY or DELETE edits DPMList
 * by item handle and rebuilds the whole display list at once.
 */
using System;
using System.Collections.Generic;

namespace Devices
{
    public class ListDPM : CplList.ObservableListBase<ListDPM.DPMDispItem>
    {
        private List<CplClient.DPMItem> dpmList;
        /// <summary>
        /// Created on first use, so the handlers can clear or add to it before any list has
        /// arrived.
        /// </summary>
        public List<CplClient.DPMItem> DPMList
        {
            get
            {
                if (dpmList == null)
                {
                    dpmList = new List<CplClient.DPMItem>();
                }
                return dpmList;
            }
        }

        public ListDPM(CplClient.E_LID lid, CplClient.E_DID did, ushort listNumber, CplClient.E_SubscribeFlags flag)
            : base(lid, did, listNumber, flag)
        {
            // Raw item events feed DPMList; ListReady, raised on ENDLIST, triggers the first full
            // rebuild.
            this.listSub.ReceiveDPMItemEvent += new CplClient.CPLListSubscription.ReceiveDPMItemHandler(OnReceiveDPM);
            this.ListReady += new EventHandler(OnDPMListReady);
        }

        #region EventHandlers
        private void OnDPMListReady(object sender, EventArgs e)
        {
            try
            {
                ProcessDPMItem();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        private void OnReceiveDPM(object sender, CplClient.DPMItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_BEGINLIST:

                        // A new list drops every item from the previous one; the display list
                        // keeps its rows until ENDLIST rebuilds it.
                        this.DPMList.Clear();
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        this.OnListReady();
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_NEW:

                        this.DPMList.Add(e.Item);
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY:

                        for (int i = 0; i < this.DPMList.Count; i++)
                        {
                            // An item with the same handle is replaced at its index, so order is
                            // kept.
                            if (this.DPMList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                this.DPMList.RemoveAt(i);
                                this.DPMList.Insert(i, e.Item);
                            }
                        }

                        ProcessDPMItem();

                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_DELETE:
                        for (int i = 0; i < this.DPMList.Count; i++)
                        {
                            if (this.DPMList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                this.DPMList.RemoveAt(i);
                                // Only the first item with this handle is removed.
                                break;
                            }
                        }

                        ProcessDPMItem();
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
        private void ProcessDPMItem()
        {
            // The display list is rebuilt from scratch each time rather than patched; with an
            // empty DPMList it ends up empty.
            this.itemList.Clear();
            DPMDispItem dpmDispItem;

            foreach (CplClient.DPMItem item in this.DPMList)
            {
                dpmDispItem = new DPMDispItem();
                dpmDispItem.DpmID = item.DpmID;
                // For a numeric flag, Convert.ToBoolean gives false for 0 and true for any other
                // value.
                dpmDispItem.IsInstalled = Convert.ToBoolean(item.IsInstalled);
                dpmDispItem.IsInUsed = Convert.ToBoolean(item.IsInUsed);

                this.itemList.Add(dpmDispItem);
            }
        }

        #endregion

        /// <summary>
        /// A display copy of one DPM slot: its id and whether it is installed and in use, with no
        /// change notification.
        /// </summary>
        public class DPMDispItem
        {
            #region dpmID
            private int dpmID;
            public int DpmID
            {
                get { return dpmID; }
                set { dpmID = value; }
            }
            #endregion

            #region isInstalled
            private bool isInstalled;
            public bool IsInstalled
            {
                get { return isInstalled; }
                set { isInstalled = value; }
            }
            #endregion

            #region isInUsed
            private bool isInUsed;
            public bool IsInUsed
            {
                get { return isInUsed; }
                set { isInUsed = value; }
            }
            #endregion
        }
}
    }
