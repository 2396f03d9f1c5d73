/*
 * Desired-device list for DID_PBUS ORed with DID_ACQUIRE.
 */
using CplClient;

namespace Devices.ResourceAcquisition
{
    public class PBusLogicalDeviceList : DesiredSuiteDeviceList
    {
        public PBusLogicalDeviceList()
            : base(E_DID.DID_PBUS | E_DID.DID_ACQUIRE)
        {

        }
    }
}
