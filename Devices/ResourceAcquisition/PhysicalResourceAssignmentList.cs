/*
 * Mirrors the suite physical-to-logical device list for one device ID and list number as a flat
 * list in arrival order. Subscription events go through a ListUpdateHandler that calls the
 * IListObserver methods. New, modify, delete and clear lock DataLock, and list completion calls
 * OnListReady.
 */
using System.Collections.Generic;
using Devices.CplList;
using CplClient;

namespace Devices.ResourceAcquisition
{
    public abstract class PhysicalResourceAssignmentList : AsynchronousListBase<PhysicalResourceAssignmentListItem>, IListObserver<SuitePhysItem>
    {
        /// <summary>
        /// Handles are not checked for duplicates on add; modify and delete act on every entry with
        /// a matching handle.
        /// </summary>
        private List<PhysicalResourceAssignmentListItem> items = new List<PhysicalResourceAssignmentListItem>();
        private ListUpdateHandler<SuitePhysItem> listHandler = new ListUpdateHandler<SuitePhysItem>();

        public PhysicalResourceAssignmentList(E_DID did, ushort listNumber)
            : base(E_LID.DL_SUITE_PHYS_TO_LOGICAL_DIDS, did, listNumber, E_SubscribeFlags.SUBFLG_ASIO)
        {
            // The observer is set before subscribing, so the first forwarded update has a target.
            listHandler.SetObserver(this);
            listSub.ReceiveSuitePhysEvent += OnReceiveSuitePhysEvent;
        }

        void OnReceiveSuitePhysEvent(object sender, SuitePhysItemEventArgs e)
        {
            listHandler.ProcessUpdate(e.Status, e.Item);
        }

        void IListObserver<SuitePhysItem>.ProcessClearListEvent(SuitePhysItem value)
        {
            // Clear takes DataLock itself, so no lock is taken here.
            Clear();
        }

        void IListObserver<SuitePhysItem>.ProcessNewItemEvent(SuitePhysItem value)
        {
            using (DataLock.AcquireLock())
            {
                PhysicalResourceAssignmentListItem item = new PhysicalResourceAssignmentListItem();
                item.AssignFrom(value);
                items.Add(item);
            }
        }

        void IListObserver<SuitePhysItem>.ProcessModifyItemEvent(SuitePhysItem value)
        {
            using (DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> affectedItems = items.FindAll((i) => { return i.ItemHandle == value.ItemHandle; });
                // Matches are updated in place, keeping their positions in the list.
                affectedItems.ForEach((i) => { i.AssignFrom(value); });
            }
        }

        void IListObserver<SuitePhysItem>.ProcessDeleteItemEvent(SuitePhysItem value)
        {
            using (DataLock.AcquireLock())
            {
                items.RemoveAll((i) => { return i.ItemHandle == value.ItemHandle; });
            }
        }

        void IListObserver<SuitePhysItem>.ProcessListCompleteEvent(SuitePhysItem value)
        {
            OnListReady();
        }

        /// <summary>
        /// Like add, modify and delete, this clear runs under DataLock.
        /// </summary>
        protected override void Clear()
        {
            using (DataLock.AcquireLock())
            {
                items.Clear();
            }
        }


        /// <summary>
        /// Returns the live list itself, so later events show through it.
        /// </summary>
        public override IEnumerable<PhysicalResourceAssignmentListItem> ItemList
        {
            get { return items; }
        }
    }
}
