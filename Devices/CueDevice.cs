/*
 * Exposes a cue device's configuration parameters, such as machine control, protocol, serial port
 * number, parity, baud rate and timecode mode, as IProperty objects read through the State
 * indexer. It also owns a Cues object, which is built with its own fixed device ID rather than
 * this device's DID. The constructor also hooks the global WhatSuiteAmI property's change event to
 * the base class handler.
 */
using CplClient;
using LogNut;

namespace Devices
{
    public class CueDevice : Devices.CplParameters.DeviceBase, IPortDevice, IPortNumDevice, IBaudParityDevice
    {
        private Cues extra; //EXTRA job name
        public CueDevice(string Name, E_DID DID) : base(Name, DID, true)
		{
            try
            {
                // If constructing Cues throws, extra stays null and Extra returns null.
                extra = new Cues(string.Format("Cues"));

                // If WhatSuiteAmI is not a DeviceProperty, the cast yields null, the next line
                // throws, and the catch logs it, so the handler is never attached.
                var suite = Frame.Instance.Surface_Global.WhatSuiteAmI as Devices.CplParameters.DeviceProperty;
                suite.PropertyChanged += OnWhatSuiteAmIPropertyChanged;
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
		}

        #region Properties

        public Cues Extra
        {
            get { return extra; }
        }

        public IProperty DeviceName
		{
			get{return State[E_PID.PIDCpl2_CD_DeviceName];}
		}
		public IProperty MachineControl
		{
			get{return State[E_PID.PIDCpl2_CD_Machine_Control];}
		}	
        public IProperty VtrIfProtocol
		{
			get{return State[E_PID.PIDCpl2_CD_Vtr_If_Protocol];}
		}
		public IProperty SerialPortNum
		{
			get{return State[E_PID.PIDCpl2_CD_SerialPortNum];}
		}	
        public IProperty OmnibusDeviceIPAddress
		{
			get{return State[E_PID.PIDCpl2_CD_OmnibusDeviceIPAddress];}
		}
		public IProperty SerialPortParity
		{
			get{return State[E_PID.PIDCpl2_CD_SerialPortParity];}
		}	
        public IProperty SerialPortBaudrate
		{
			get{return State[E_PID.PIDCpl2_CD_SerialPortBaudrate];}
		}
		public IProperty SerialPortTimecodeMode
		{
			get{return State[E_PID.PIDCpl2_CD_SerialPortTimecodeMode];}
		}
		public IProperty Enabled
		{
			get{return State[E_PID.PIDCpl2_CD_Enable];}
		}

        #endregion
	}
}
