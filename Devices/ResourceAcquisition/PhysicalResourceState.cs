/*
 * Keeps the physical-resource states for one list number of the system physical-resource list.
 * Subscription events go straight to a ListUpdateHandler, which calls back into the IListObserver
 * methods here. Those methods clear, add, update or remove items under DataLock, and list
 * completion raises ListReady. ItemList returns the underlying List itself, so a reader
 * enumerating it while updates arrive needs to hold DataLock as well.
 */
using System.Collections.Generic;

using CplClient;

namespace Devices.ResourceAcquisition
{
   public class PhysicalResourceState : CplList.AsynchronousListBase<PhysicalResourceStateListItem>,
                                        CplList.IListObserver<CplClient.PhysicalResourceItem>
   {
      private List<PhysicalResourceStateListItem> items = new List<PhysicalResourceStateListItem>();
      private CplList.ListUpdateHandler<CplClient.PhysicalResourceItem> listHandler = new CplList.ListUpdateHandler<CplClient.PhysicalResourceItem>();

      public PhysicalResourceState(ushort listNumber)
         : base( E_LID.PHYSICALRESOURCE, E_DID.SYSTEM, listNumber, E_SubscribeFlags.Mask_NameReg )
      {
         // Registers this object as the observer before hooking the event, so early updates have a
         // target.
         this.listHandler.SetObserver(this);
         this.listSub.ReceivePhysicalResourceEvent += new CplClient.CPLListSubscription.ReceivePhysicalResourceEventHandler(this.OnReceivePhysicalResourceEvent);
      }

      void OnReceivePhysicalResourceEvent(object sender, CplClient.PhysicalResourceItemEventArgs e)
      {
         // The handler decides from the status which observer method to call.
         this.listHandler.ProcessUpdate(e.Status, e.Item);
      }

      #region IListObserver<PhysicalResourceItem> Members

      void CplList.IListObserver<CplClient.PhysicalResourceItem>.ProcessClearListEvent(CplClient.PhysicalResourceItem value)
      {
         Clear();
      }

      void CplList.IListObserver<CplClient.PhysicalResourceItem>.ProcessNewItemEvent(CplClient.PhysicalResourceItem value)
      {
         using (DataLock.AcquireLock())
         {
            var item = new PhysicalResourceStateListItem();
            item.AssignFrom(value);
            this.items.Add(item);
         }
      }

      void CplList.IListObserver<CplClient.PhysicalResourceItem>.ProcessModifyItemEvent(CplClient.PhysicalResourceItem value)
      {
         using( DataLock.AcquireLock() )
         {
            // Updates every item with the same handle, not just the first. An unknown handle
            // changes nothing.
            var items = this.items.FindAll(i => i.ItemHandle == value.ItemHandle);
            items.ForEach(i => i.AssignFrom(value));
         }
      }

      void CplList.IListObserver<CplClient.PhysicalResourceItem>.ProcessDeleteItemEvent(CplClient.PhysicalResourceItem value)
      {
         using( DataLock.AcquireLock())
         {
            // Removes all items with the handle, so duplicates cannot survive a delete.
            this.items.RemoveAll(i => i.ItemHandle == value.ItemHandle);
         }
      }

      void CplList.IListObserver<CplClient.PhysicalResourceItem>.ProcessListCompleteEvent(CplClient.PhysicalResourceItem value)
      {
         OnListReady();
      }

      #endregion

      protected override void Clear()
      {
         // Takes the same lock as the item updates. This path is also used by Unsubscribe.
         using (DataLock.AcquireLock())
         {
            this.items.Clear();
         }
      }

      public override IEnumerable<PhysicalResourceStateListItem> ItemList
      {
         get { return this.items; }
      }
   }
}
