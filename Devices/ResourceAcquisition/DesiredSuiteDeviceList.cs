/*
 * Mirrors the suite desired-device list for one device ID, grouping items by their IsDesired
 * value. Subscription events go to a ListUpdateHandler, which calls back the IListObserver
 * methods. New, modify, delete and clear take DataLock, and list completion calls OnListReady.
 * Subclasses expose single groups through GetItemsByID.
 */
using System.Collections.Generic;
using Devices.CplList;
using CplClient;

namespace Devices.ResourceAcquisition
{
    public abstract class DesiredSuiteDeviceList : AsynchronousListBase<DesiredSuiteDeviceListItem>, IListObserver<SuiteDesiredDevItem>
    {
        private Dictionary<uint, List<DesiredSuiteDeviceListItem>> items = new Dictionary<uint, List<DesiredSuiteDeviceListItem>>();
        private ListUpdateHandler<SuiteDesiredDevItem> listHandler = new ListUpdateHandler<SuiteDesiredDevItem>();

        public DesiredSuiteDeviceList(E_DID did)
            : base(E_LID.DL_SUITE_DESIRED_DEV, did, 1, E_SubscribeFlags.SUBFLG_ASIO)
        {
            // The observer is set before the event handler is attached, so the first update
            // forwarded already has a target.
            listHandler.SetObserver(this);
            listSub.ReceiveSuiteDesiredDevItemEvent += OnReceiveSuiteDesiredDevItemEvent;
        }

        void OnReceiveSuiteDesiredDevItemEvent(object sender, SuiteDesiredDevItemEventArgs e)
        {
            listHandler.ProcessUpdate(e.Status, e.Item);
        }

        protected override void Clear()
        {
            using (DataLock.AcquireLock())
            {
                items.Clear();
            }
        }

        public override IEnumerable<DesiredSuiteDeviceListItem> ItemList
        {
            get 
            {
                foreach (var kvItem in items)
                {
                    foreach (var item in kvItem.Value)
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Creates and stores an empty group on first request and returns the live list, not a
        /// copy: asking for ID 3 before any item has IsDesired 3 adds key 3 with an empty list.
        /// </summary>
        protected List<DesiredSuiteDeviceListItem> GetItemsByID(uint id)
        {
            List<DesiredSuiteDeviceListItem> getItems;
            if (!items.TryGetValue(id, out getItems))
            {
                getItems = new List<DesiredSuiteDeviceListItem>();
                items.Add(id, getItems);
            }

            return getItems;
        }

        void IListObserver<SuiteDesiredDevItem>.ProcessClearListEvent(SuiteDesiredDevItem value)
        {
            Clear();
        }

        /// <summary>
        /// The item is built outside the lock; a second new event with an existing handle adds a
        /// second entry.
        /// </summary>
        void IListObserver<SuiteDesiredDevItem>.ProcessNewItemEvent(SuiteDesiredDevItem value)
        {
            DesiredSuiteDeviceListItem item = new DesiredSuiteDeviceListItem();
            item.AssignFrom(value);

            List<DesiredSuiteDeviceListItem> getItems;
            using (DataLock.AcquireLock())
            {
                getItems = GetItemsByID(value.IsDesired);
                getItems.Add(item);
            }
        }

        void IListObserver<SuiteDesiredDevItem>.ProcessModifyItemEvent(SuiteDesiredDevItem value)
        {
            using (DataLock.AcquireLock())
            {
                // Searches every group and moves matching items into the group keyed by the new
                // IsDesired value.
                List<DesiredSuiteDeviceListItem> getItems = GetItemsByID(value.IsDesired);
                // The target group is fetched, and created if new, before this loop, since adding
                // a dictionary key during enumeration would throw. For example, handle 7 in group
                // 0, modified to IsDesired 1, is updated, removed from group 0 and appended to
                // group 1.
                foreach (var kvItem in items)
                {
                    List<DesiredSuiteDeviceListItem> affectItems = kvItem.Value.FindAll((i) => { return i.ItemHandle == value.ItemHandle; });
                    affectItems.ForEach((i) => { i.AssignFrom(value); });
                    if (kvItem.Value != getItems)
                    {
                        kvItem.Value.RemoveAll((i) => { return i.ItemHandle == value.ItemHandle; });
                        getItems.AddRange(affectItems);
                    }
                }
            }
        }

        void IListObserver<SuiteDesiredDevItem>.ProcessDeleteItemEvent(SuiteDesiredDevItem value)
        {
            using (DataLock.AcquireLock())
            {
                List<DesiredSuiteDeviceListItem> getItems = GetItemsByID(value.IsDesired);
                // Only the group named by the event's IsDesired is searched; a matching handle
                // filed under another value stays.
                getItems.RemoveAll((i) => { return i.ItemHandle == value.ItemHandle; });
            }
        }

        void IListObserver<SuiteDesiredDevItem>.ProcessListCompleteEvent(SuiteDesiredDevItem value)
        {
            OnListReady();
        }
    }
}
