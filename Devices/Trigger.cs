/*
 * Exposes a trigger device's name, target device name and target device address as entries of its
 * DeviceBase state, read from the state on each access.
 */
using System.Windows.Automation;

using Devices.CplParameters;
using CplClient;

namespace Devices
{
    public class Trigger : CplParameters.DeviceBase
    {
        public Trigger(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        public IProperty TriggerName
        {
            get { return State[E_PID.TriggerName]; }
        }

        public IProperty DeviceName
        {
            get { return State[E_PID.TriggerDeviceName]; }
        }

        public IProperty DeviceAddress
        {
            get { return State[E_PID.TriggerDeviceAddress]; }
        }
    }
}
