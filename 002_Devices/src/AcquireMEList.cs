using System.Collections.Generic;
using CplClient;
using Devices.CPLClientDotNet;

namespace Devices
{
    /// <summary>
    /// Mirrors the device's acquired-ME list for every logical ME. Updates arrive through the list
    /// handler, which calls back into the observer methods below.
    /// </summary>
    public class AcquireMEList : Devices.CplList.AsynchronousListBase<MEAcquireResourceItem>, Devices.CplList.IListObserver<CplClient.AcqMEItem>
    {
        private List<MEAcquireResourceItem> items = new List<MEAcquireResourceItem>();
        private Devices.CplList.ListUpdateHandler<CplClient.AcqMEItem> listHandler = new Devices.CplList.ListUpdateHandler<CplClient.AcqMEItem>();

        public AcquireMEList()
            : base(CplClient.E_LID.kLIDListAcquireME, CPLHelper.EncodeDIDME(eLogicalMEId.kLogicalME0) | CplClient.E_DID.EVERY, 1, CplClient.E_SubscribeFlags.receive_all_list_items_eflag)
        {
            listHandler.SetObserver(this);
            listSub.ReceiveAcquireSourceEvent += new CPLListSubscription.ReceiveAcquireSourceEventHandler(OnReceiveAcquireSourceEvent);
        }

        private void OnReceiveAcquireSourceEvent(object sender, AcquireMEEventArgs e)
        {
            listHandler.ProcessUpdate(e.Status, e.Item);
        }

        void Devices.CplList.IListObserver<CplClient.AcqMEItem>.ProcessClearListEvent(CplClient.AcqMEItem value)
        {
            Clear();
        }

        void Devices.CplList.IListObserver<CplClient.AcqMEItem>.ProcessNewItemEvent(CplClient.AcqMEItem value)
        {
            // The shared data lock keeps readers of ItemList from seeing the list while it
            // changes.
            using (DataLock.AcquireLock())
            {
                MEAcquireResourceItem item = new MEAcquireResourceItem();
                item.AssignFrom(value);
                items.Add(item);
            }
        }

        void Devices.CplList.IListObserver<CplClient.AcqMEItem>.ProcessModifyItemEvent(CplClient.AcqMEItem value)
        {
            using (DataLock.AcquireLock())
            {
                // Every entry with the handle is updated, so duplicate handles stay in step; an
                // unknown handle changes nothing.
                List<MEAcquireResourceItem> modifyItems = items.FindAll(i => i.ItemHandle == value.ItemHandle);
                modifyItems.ForEach(i => i.AssignFrom(value));
            }
        }

        void Devices.CplList.IListObserver<CplClient.AcqMEItem>.ProcessDeleteItemEvent(CplClient.AcqMEItem value)
        {
            using (DataLock.AcquireLock())
            {
                items.RemoveAll(i => i.ItemHandle == value.ItemHandle);
            }
        }

        void Devices.CplList.IListObserver<CplClient.AcqMEItem>.ProcessListCompleteEvent(CplClient.AcqMEItem value)
        {
            OnListReady();
        }

        /// <summary>
        /// Runs without taking the data lock, unlike the add, modify and delete paths.
        /// </summary>
        protected override void Clear()
        {
            items.Clear();
        }

        public override IEnumerable<MEAcquireResourceItem> ItemList
        {
            // Returns the live list, not a copy, so callers should enumerate it under the data
            // lock.
            get { return items; }
        }
    }
}
