using System;
using CplClient;
using System.ComponentModel;
using Devices.CplParameters;
using LogNut;
namespace Devices
{
    /// Per 1.1.7.1, data model for the slot-id of ext. dev that's being controlled defined as its device address.
    /// An external device can direct the operator interface to acquire another device when it detects a local physical media
    /// Pipe leg can be used, but the format is quite arbitrary
    public class ExternalDeviceAcquiredDeviceInfo : DeviceBase
    {
        /// <summary>
        /// The third base argument is the same true flag that the other external device classes
        /// pass. The suite-change hook is attached as in ExternalDevice.
        /// </summary>
        public ExternalDeviceAcquiredDeviceInfo(string Name, E_DID DID)
            : base(Name, DID, true)
        {
            try
            {
                ((INotifyPropertyChanged)Frame.Instance.Surface_Global.WhatSuiteAmI).PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public IProperty VtrIfProtocol { get { return State[E_PID.kVTRIfProtocolPID]; } }

        public IProperty OmnibusDeviceIPAddress { get { return State[E_PID.kRemoteSetupIPAddressPID]; } }

        public IProperty SerialPortNum { get { return State[E_PID.kSerialPortNumberPID]; } }
    }
}
