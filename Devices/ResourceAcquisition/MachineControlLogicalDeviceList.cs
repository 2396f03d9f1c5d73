/*
 * Desired-device list for the machine device ID ORed with DID_ACQUIRE, whose IsDesired groups 1, 2
 * and 3 are exposed as external, clip store and image store device lists.
 */
using System.Collections.Generic;
using CplClient;

namespace Devices.ResourceAcquisition
{
    public class MachineControlLogicalDeviceList : DesiredSuiteDeviceList
    {
        private const uint EXTDEVS = 1;
        private const uint CLIPSTORE = 2;
        private const uint IMAGESTORE = 3;

        public MachineControlLogicalDeviceList()
            : base(CPLHelper.EncodeDIDMachineID() | E_DID.DID_ACQUIRE)
        {

        }

        /// <summary>
        /// Each returns the live group list, creating an empty one on first access.
        /// </summary>
        public IList<DesiredSuiteDeviceListItem> ExternalDevices { get { return GetItemsByID(EXTDEVS); } }
        public IList<DesiredSuiteDeviceListItem> ClipStoreDevices { get { return GetItemsByID(CLIPSTORE); } }
        public IList<DesiredSuiteDeviceListItem> ImageStoreDevices { get { return GetItemsByID(IMAGESTORE); } }
    }
}
