/*
 * Models one PBusII device and, while it is built, sixteen child Trigger devices whose device ids
 * are encoded from this device's ID and each trigger's index. The constructor sets ID first, then
 * subscribes to PropertyChanged on the global WhatSuiteAmI property, then creates the trigger
 * collection before filling it, because CreateTriggers both reads ID and adds to that collection.
 * Every other property reads one entry from the inherited State, keyed by parameter id, at the
 * moment it is called.
 */
using System.Collections.ObjectModel;

using Devices.CplParameters;
using Devices.CPLClientDotNet;

using LogNut;

namespace Devices
{
    public class PBusII : DeviceBase, IPortNumDevice
    {
        ObservableCollection<Trigger> triggers;

        public PBusII(string name, int id, CplClient.E_DID did)
            : base(name, did, true)
        {
            ID = id;

            System.ComponentModel.PropertyChangedEventHandler onWhatSuiteAmIChanged =
                new System.ComponentModel.PropertyChangedEventHandler( OnWhatSuiteAmIPropertyChanged );

            // If WhatSuiteAmI is not a DeviceProperty, devProp is null and the next line throws a
            // NullReferenceException.
            DeviceProperty devProp = 
                Frame.Instance.Surface_Global.WhatSuiteAmI as Devices.CplParameters.DeviceProperty;

            // Event subscription makes the global property hold a reference to this instance for
            // as long as the handler stays attached.
            devProp.PropertyChanged += onWhatSuiteAmIChanged; 

            triggers = new ObservableCollection<Trigger>();

            CreateTriggers(16);
        }

        public ObservableCollection<Trigger> Triggers
        {
            get { return triggers; }
        }

        void CreateTriggers(int numTriggers)
        {
            for (int i = 1; i <= numTriggers; i++)
            {
                // Trigger numbers are one-based in the name, so ID 2 and i 3 give "PBus2Trigger3".
                string triggerName = string.Format("PBus{0}Trigger{1}", ID, i);

                // The encoder takes zero-based values, so ID 2 and trigger 3 pass 1 and 2; an ID
                // of 0 becomes -1, which C# casts to the enum without a check.
                CplClient.E_DID triggerDevId = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(
                        (ePBus2DeviceConfigNumberType)(ID - 1),
                        (ePBus2Trigger)(i - 1),
                        eEMemLevel.kEMemLevelMasterPattern);

                Trigger t = new Trigger(triggerName, triggerDevId);

                triggers.Add(t);
            }

        }

        #region IDeviceProperties

        /// <summary>
        /// ID gives access to surface specific functionality
        /// </summary>
        public int ID { get; private set; }

        public IProperty DeviceName
        {
            get { return State[CplClient.E_PID.CXPID_PBUS2_NAME]; }
        }

        public IProperty TriggerName
        {
            get { return State[CplClient.E_PID.CXPID_PBUS2_TRIG_NAME]; }
        }

        public IProperty TriggerPoint
        {
            get { return State[CplClient.E_PID.CXPID_PBUS2_TRIG_HOST_REQUEST]; }
        }

        public IProperty DeviceAddress
        {
            get { return State[CplClient.E_PID.CXPID_PBUS2_ADDRESS]; }
        }

        public IProperty RemDestinationType
        {
            get { return State[CplClient.E_PID.CXPID_RCP_REM_DEST_TYPE]; }
        }

        public IProperty CtrlSurfaceNumber
        {
            get { return State[CplClient.E_PID.CXPID_RCP_CTRL_SURF_NUM]; }
        }

        public IProperty SerialPortNum
        {
            get { return State[CplClient.E_PID.CXPID_SYS_SERIAL_PORT_NUMBER_INDEX]; }
        }

        #endregion IDeviceProperties
    }
}
