/*
 * Source machine pool device exposing only ClipStoreOnlineStatus, read from State under a
 * SystemSrcMachinePoolProperties key.
 */
using System;
using CplClient;
using Devices.CplParameters;


namespace Devices
{
    public class SystemSourceMachinePool : DeviceBase
    {
        public SystemSourceMachinePool(String Name, E_DID DID) : base(Name, DID) { }

        public IProperty ClipStoreOnlineStatus { get { return State[SystemSrcMachinePoolProperties.ClipStoreOnlineStatus]; } }
    }
}
