using System;

using CplClient;
using Devices.CplParameters;


namespace Devices
{
    /// <summary>
    /// GPIO Trigger Object. Includes all contructors, properties, and methods as defined by the Command Protocol Leg and Suite Description Language configuration files. Do not change anything unless you need to that these can be regenerated
    /// </summary>
    public class GPIOutSysConfig : DeviceBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        public GPIOutSysConfig(string Name, CplClient.E_DID DID) : base (Name, DID) 
        { 
        }

        public IProperty TriggerName
        {
            get { return State[E_PID.kPIDGPITriggerName]; }
        }

        public IProperty Duration
        {
            get { return State[E_PID.kPIDGPITriggerDuration]; }
        }

        public IProperty Enable
        {
            get { return State[E_PID.kPIDGPITriggerEnable]; }
        }

        public void Run()
        {
            SendEvent(E_EID.kEID_GPITrigger_Trigger);
        }
        
    }//GPIOutSysConfig
}
