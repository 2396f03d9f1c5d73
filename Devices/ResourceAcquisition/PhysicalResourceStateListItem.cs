/*
 * Snapshot of one physical-resource entry. Its setters are private, so only the internal
 * AssignFrom fills it, copying the handle, device, resource ID and state. The raw state is cast to
 * E_PhysicalResourceState.
 */
using System;
using CplClient;

namespace Devices.ResourceAcquisition
{
   public class PhysicalResourceStateListItem
   {
      public UInt32 ItemHandle { get; private set; }
      public UInt32 DeviceID { get; private set; }
      public UInt16 ResourceID { get; private set; }
      public E_PhysicalResourceState ResourceState { get; private set; }

      internal void AssignFrom(CplClient.PhysicalResourceItem item)
      {
         this.ItemHandle = item.ItemHandle;
         this.DeviceID = item.DeviceID;
         this.ResourceID = item.ResourceID;
         this.ResourceState = (E_PhysicalResourceState)item.ResourceState;
      }
   }
}
