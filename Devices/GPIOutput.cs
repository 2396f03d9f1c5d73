using System;
using System.ComponentModel;

using CplClient;
using Devices.CplParameters;
using LogNut;


namespace Devices
{
    /// <summary>
    /// GPIO Trigger Object. Includes all contructors, properties, and methods as defined by the Command Protocol Leg and Suite Description Language configuration files. Do not change anything unless you need to that these can be regenerated
    /// </summary>
    public class GPIOutput : DeviceBase
    {
        /// <summary>
        /// The suite defaults to kST_3G_HD_SD_A until it is set.
        /// </summary>
        protected DeviceProperty suiteProperty = new DeviceProperty("Suite", E_SuiteIDType.kST_3G_HD_SD_A);
        protected DeviceProperty physicalDIDProperty = new DeviceProperty("PhysicalDID", null);
           
        //constructor
        public GPIOutput(string Name, CplClient.E_DID DID) : base (Name, DID, true) 
        {
            try
            {
                //subscribe, get, and request the lists
                SubscribeToGPIOutputAcquireList();
                // This local hides the suiteProperty field, so the handler is attached to the
                // global suite selector and not to this device's Suite property.
                DeviceProperty suiteProperty = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                suiteProperty.PropertyChanged += OnWhatSuiteAmIPropertyChanged;
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        public IProperty IsEnabled
        {
            get { return isEnabledProperty; }
        }

        public IProperty Suite
        {
            get { return suiteProperty; }
        }

        public IProperty PhysicalDID
        {
            get { return physicalDIDProperty; }
        }

        public IProperty TriggerPoint
        {
            get { return State[E_PID.kPIDGPITriggerPoint]; }
        }

        public IProperty PhysicalGPINumber
        {
            get { return State[E_PID.kPIDPhysicalGpiNumber]; }
        }

        public IProperty EMemLevel
        {
            get { return State[E_PID.kPIDEMemLevel]; }
        }

        public void Run()
        {
            SendEvent(E_EID.kEID_GPITrigger_Trigger);
        }

        /// <summary>
        /// The override only calls the base handler; it gives subclasses a hook without changing
        /// behaviour.
        /// </summary>
        protected override void OnWhatSuiteAmIPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnWhatSuiteAmIPropertyChanged(sender, e);
        }
    }//GPIOutput
}
