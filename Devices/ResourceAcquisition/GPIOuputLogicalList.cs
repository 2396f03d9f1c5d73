/*
 * Desired-device list keyed by the GPI output map device ID from CPLHelper.
 */
using CplClient;
using Devices.CplList;

namespace Devices.ResourceAcquisition
{
    public class GPIOuputLogicalList : DesiredSuiteDeviceList
    {
        public GPIOuputLogicalList()
            : base(CPLHelper.EncodeDIDGPIOutputMap())
        {

        }
    }
}
