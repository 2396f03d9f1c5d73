/*
 * Keeps a local copy of the acquire-ME list as MEAcquireResourceItem objects. Each
 * ReceiveAcquireSourceEvent from the base subscription goes to listHandler. Its observer callbacks
 * here clear the list, or add, update or remove entries by ItemHandle under DataLock. OnListReady
 * is called when the list is reported complete.
 */
using System.Collections.Generic;
using CplClient;
using Devices.CPLClientDotNet;
using CPLListSubscription = CplClient.CPLListSubscription;
using AcquireMEEventArgs = CplClient.AcquireMEEventArgs;

namespace Devices
{
    public class AcquireMEList : Devices.CplList.AsynchronousListBase<MEAcquireResourceItem>, Devices.CplList.IListObserver<CplClient.AcquireMEItem>
    {
        private List<MEAcquireResourceItem> items = new List<MEAcquireResourceItem>();
        /// <summary>
        /// Receives the status and item of each event; the constructor makes this object its
        /// observer, so the IListObserver methods below are its callbacks.
        /// </summary>
        private Devices.CplList.ListUpdateHandler<CplClient.AcquireMEItem> listHandler = new Devices.CplList.ListUpdateHandler<CplClient.AcquireMEItem>();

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

        void Devices.CplList.IListObserver<CplClient.AcquireMEItem>.ProcessClearListEvent(CplClient.AcquireMEItem value)
        {
            Clear();
        }

        void Devices.CplList.IListObserver<CplClient.AcquireMEItem>.ProcessNewItemEvent(CplClient.AcquireMEItem value)
        {
            using (DataLock.AcquireLock())
            {
                MEAcquireResourceItem item = new MEAcquireResourceItem();
                // Copies the fields into a new object; an item whose handle is already stored is
                // added again, not merged.
                item.AssignFrom(value);
                items.Add(item);
            }
        }

        void Devices.CplList.IListObserver<CplClient.AcquireMEItem>.ProcessModifyItemEvent(CplClient.AcquireMEItem value)
        {
            using (DataLock.AcquireLock())
            {
                // Every stored entry with this ItemHandle is updated; if none matches, nothing
                // changes.
                List<MEAcquireResourceItem> modifyItems = items.FindAll(i => i.ItemHandle == value.ItemHandle);
                modifyItems.ForEach(i => i.AssignFrom(value));
            }
        }

        void Devices.CplList.IListObserver<CplClient.AcquireMEItem>.ProcessDeleteItemEvent(CplClient.AcquireMEItem value)
        {
            using (DataLock.AcquireLock())
            {
                // Removes every entry sharing the handle, including duplicates added by the
                // new-item path.
                items.RemoveAll(i => i.ItemHandle == value.ItemHandle);
            }
        }

        void Devices.CplList.IListObserver<CplClient.AcquireMEItem>.ProcessListCompleteEvent(CplClient.AcquireMEItem value)
        {
            OnListReady();
        }

        /// <summary>
        /// Takes the data lock, like the add, modify and delete paths.
        /// </summary>
        protected override void Clear()
        {
            using (DataLock.AcquireLock())
            {
                items.Clear();
            }
        }

        public override IEnumerable<MEAcquireResourceItem> ItemList
        {
            // Returns the internal list itself, not a copy, and takes no lock, so callers see
            // later changes.
            get { return items; }
        }
    }
}
