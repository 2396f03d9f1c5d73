/*
 * Exposes a device's serial-port parity and baud-rate settings through IBaudParityDevice, looking
 * each one up in the state inherited from DeviceBase by its parameter id.
 */
using Devices.CplParameters;

namespace Devices
{
    public class PBus2PortParams : DeviceBase, IBaudParityDevice
    {
        #region constructors

        public PBus2PortParams(string Name, CplClient.E_DID DID)
            : base(Name, DID)
        {
        }
        #endregion constructors

        #region IBaudParityDevice Members

        public IProperty SerialPortParity
        {
            get { return this.State[CplClient.E_PID.CXPID_SYS_SERIAL_PORT_PARITY]; }
        }

        public IProperty SerialPortBaudrate
        {
            get { return this.State[CplClient.E_PID.CXPID_SYS_SERIAL_PORT_BAUDRATE]; }
        }
        #endregion IBaudParityDevice Members
    }
}
