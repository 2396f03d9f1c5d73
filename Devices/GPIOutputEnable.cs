/*
 * Wraps one device and exposes its PID_GPI_SINGLE_DEVICE_ENABLE State value as GpiOutEnable.
 */
using Devices;
using Devices.CplParameters;
using CplClient;

namespace Devices
{
    public class GPIOutputEnable : DeviceBase
    {
        public GPIOutputEnable(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        public IProperty GpiOutEnable
        {
            get { return State[E_PID.PID_GPI_SINGLE_DEVICE_ENABLE]; }
        }

    }

}
