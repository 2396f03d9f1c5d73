/*
 * Desired-device list for the auxiliary background generator device ID, grouped by the base class.
 */
using CplClient;
using Devices.CplList;

namespace Devices.ResourceAcquisition
{
    public class BackgroundGeneratorLogicalDeviceList : DesiredSuiteDeviceList
    {
        public BackgroundGeneratorLogicalDeviceList()
            : base(E_DID.DID_AUX_BACKGROUND_GEN)
        {

        }
    }
}
