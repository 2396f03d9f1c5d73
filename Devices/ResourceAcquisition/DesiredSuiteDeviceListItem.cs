/*
 * Snapshot of one desired-device entry; AssignFrom copies the handle, stores IsDesired as ID and
 * casts the logical DID to E_DID.
 */
using CplClient;

namespace Devices.ResourceAcquisition
{
    public class DesiredSuiteDeviceListItem
    {
        public uint ItemHandle { get; private set; }
        public uint ID { get; private set; }
        public E_DID LogicalDID { get; private set; }

        internal void AssignFrom(SuiteDesiredDevItem value)
        {
            this.ItemHandle = value.ItemHandle;
            this.ID = value.IsDesired;
            this.LogicalDID = (E_DID)value.LogicalDID;
        }
    }
}
