/*
 * Desired-device list for DID_ME_Wild ORed with DID_ACQUIRE.
 */
using CplClient;

namespace Devices.ResourceAcquisition
{
    public class MixEffectLogicalDeviceList : DesiredSuiteDeviceList
    {
        public MixEffectLogicalDeviceList()
            : base(E_DID.DID_ME_Wild | E_DID.DID_ACQUIRE)
        {

        }
    }
}
