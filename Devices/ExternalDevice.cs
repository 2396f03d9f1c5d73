using System;
using CplClient;
using System.Windows;
using LogNut;
using System.ComponentModel;
using Devices.CplParameters;
using Devices.Shared;
using SwitcherMenuShared;
namespace Devices
{
    public class ExternalDevice : DeviceBase, IPortDevice, IPortNumDevice, IBaudParityDevice
    {
        private ExternalDeviceInfo extra;
        private int myID;

        /// <summary>
        /// Each external device id steps the DID by 0x10 from the external-device domain base. For
        /// example, id 1 gives kDIDExtDevDomainMsg + 0x10.
        /// </summary>
        public ExternalDevice(string Name, int id)
            : base(Name, E_DID.kDIDExtDevDomainMsg + (id * 0x10), true)
        {
            try
            {
                myID = id;

                // The info sub-device is built from the same id, so its DID lines up with this
                // device's 0x10-spaced slot.
                extra = new ExternalDeviceInfo(String.Format("ExternalDeviceInfo {0}", id), id);

                // The as-cast yields null if WhatSuiteAmI is not a DeviceProperty. The next line
                // would then throw, and the catch would only log it.
                DeviceProperty suite = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                suite.PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }


        /// Section 1.1.7, External Device Information, holds important dynamic information for external check-in controls
        public ExternalDeviceInfo Extra
        {
            get { return extra; }
        }

        /// Specifies whether this is the first external gadget (id = 0) or second external gadget (id = 1)
        public int ID
        {
            get { return myID; }
        }


        #region External Device Properties/Controls

        /// Section 1.1.1, General External Device Controls. For controls requiring numeric indexing, who's count matches the number of external devices. For example, total number of connected ports vs. clip name index. All these controls work in tandem with available external devices, and external devices are in command of the control element switcher.

        /// Not in CPL spec 5.26. Breakdown the Logical Device Name string AAAAAAAABBBB000C into AAAAAAAA as base and last 8 bits as numeric index
        public IProperty DeviceName { get { return State[E_PID.kDeviceName]; } }

        /// Control Element that turns external devices on/off
        public IProperty MachineControl { get { return State[E_PID.kMachineControlPID]; } }

        /// Provides a way for the OI to assign the VTR Editor Protocol to a Serial Port.
        public IProperty VtrIfProtocol { get { return State[E_PID.kVTRIfProtocolPID]; } }

        /// Control Element used to set the serial port number used by the external device. Serial port attribute has no polarity, range is 1-6 requires conversion since CPL spec's enum specifies value pairs ie. Serial1 = 1
        public IProperty SerialPortNum { get { return State[E_PID.kSerialPortNumberPID]; } }

        /// Control Element used to set the IP address used by the external device
        public IProperty OmnibusDeviceIPAddress { get { return State[E_PID.kRemoteSetupIPAddressPID]; } }

        /// Control Element Used to set the Parity for the rs242 port used for the external device
        public IProperty SerialPortParity { get { return State[E_PID.kSerialParityPID]; } }

        /// Control Element Used to set the Baud-Rate for the rs242 port used for the external device
        public IProperty SerialPortBaudrate { get { return State[E_PID.kSerialBaudRatePID]; } }

        // Control To turn on/off the LTC TimeCode Embedding over serial. Used only for the external device connected over serial port.			
        public IProperty SerialPortTimecodeMode { get { return State[E_PID.kSerialPortTimecodeMode]; } }

        #endregion

        #region External Device Protocol Info

        /// Section 1.1.2.1, Enables a media server protocol
        public IProperty Enabled { get { return State[E_PID.kEnabledPID]; } }

        /// Section 1.1.2.1, This can be used to configure a specific media server protocol if it has multiple modes of operation
        public IProperty VtrIfProtocolAttribute { get { return State[E_PID.kVtrIfProtocolAttributePID]; } }

        /// Section 1.1.2.1, Provides a way to configure the media server interface type.
        public IProperty VtrIfServerType { get { return State[E_PID.kVtrIfServerTypePID]; } }
        #endregion
    }
}
