/*
 * Exposes the State value keyed by PID_GPI_EACH_DEVICE_CONFIGS_LENGTH as PhysicalCount for one
 * device.
 */
using Devices;
using Devices.CplParameters;
using CplClient;

namespace Devices
{
    public class GPIOutPhysicalManager : DeviceBase
    {
        public GPIOutPhysicalManager(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        public IProperty PhysicalCount
        {
            get { return State[E_PID.PID_GPI_EACH_DEVICE_CONFIGS_LENGTH]; }
        }
    }

}
