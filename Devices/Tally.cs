/*
 * Tally device exposing serial port number, parity and baud rate from State, implementing
 * IPortDevice, IPortNumDevice and IBaudParityDevice through those three properties.
 */
using System;

using Devices.CplParameters;
using CplClient;

namespace Devices
{
    public class Tally : DeviceBase, IPortDevice, IPortNumDevice, IBaudParityDevice 
    {
        public Tally(String Name, E_DID DID) : base(Name, DID) { }

        public IProperty SerialPortNum { get { return State[TallyProperties.SerialPortNum]; } }
        public IProperty SerialPortParity { get { return State[TallyProperties.SerialPortParity]; } }
        public IProperty SerialPortBaudrate { get { return State[TallyProperties.SerialPortBaudrate]; } }
    }
}
